using System;
using System.Data;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGrid;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The ValueList class provides a way to define a list of items for use with the UltraGridColumn class.
	/// </summary>
	public class ValueList : Infragistics.WebUI.UltraWebGrid.KeyedObjectBase, IStateManager
	{
		bool isTrackingViewState;
		StateBag _viewState;

		/// <summary>
		/// Creates an instance of a ValueList.
		/// </summary>
		public ValueList()
		{
		}

		/// <summary>
		/// Creates an instance of a ValueList with the specified <B>ViewState</B> tracking setting.
		/// <p class="body">Set bTrack to true to enable ViewState tracking for this object.</p>
		/// </summary>
		/// <param name="bTrack">Indicates whether to track ViewState changes or not</param> 
		public ValueList(bool bTrack)
		{
			if (bTrack)  ((IStateManager)this).TrackViewState();
		}

		/// <summary>
		/// Uniquely identifies the valuelist.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_ValueList_P_Key")]
		public override string Key
		{
			set	{	this.ViewState["Key"] = value;	}
			get	
			{
				object o = this.ViewState["Key"];
				return (o==null) ? null : (string)o;
			}
		}

		private string comboid = null;
		private WebControl comboCtl = null;

		/// <summary>
		/// The WebControl object that will be displayed as a combo within the grid.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("")]
		public WebControl WebCombo
		{
			set
			{
				comboid = (value == null) ? null : value.ID;
				comboCtl = value;
				ViewState[ "WebComboId" ] = comboid;
				if ( value != null )
				{
					value.Attributes.Add("ValueList", "1");
				}

				// Hook up to the column
				if ( value != null && Column != null && Column.Band != null )
				{
					Column.Type = ColumnType.Custom;
					Column.EditorControlID = comboid;
					value.Attributes.Add("ParentWebGridId", Column.Band.Layout.Name);
					value.Attributes.Add("ParentBandIndex", Column.Band.Index.ToString());
					value.Attributes.Add("ParentColumnIndex", Column.Index.ToString());
				}
			}
			get
			{
				if (comboCtl != null)
				{
					return comboCtl;
				}

				// This will lazily hook it up from the Editor control field
				if (comboid == null)
				{
					comboid = (string)ViewState[ "WebComboId" ];
				}

				if (comboid == null)
				{
					return null;
				}

				comboCtl = GetWebComboCtl(comboid);

				return comboCtl;
			}
		}

		internal UltraWebGrid GetComboGrid()
		{
			WebControl ctl = WebCombo;
			WebControl ctlGrid = (WebControl)ctl.Controls[0];
			if ( ctlGrid != null && ctlGrid is UltraWebGrid )
			{
				return (UltraWebGrid)ctlGrid;
			}
			return null;
		}

		internal WebControl GetWebComboCtl(string comboid)
		{
			string myid = (string)comboid;
			Control ctl = RenderDHTMLGrid.FindControlNearGrid(column.Band.Layout.Grid, myid);
			if ( ctl is WebControl )
			{
				return (WebControl)ctl;
			}
			return null;
		}

		internal GridItemStyle style = null;

		/// <summary>
		/// Specifies a style to apply to the list value items.
		/// </summary>
		[NotifyParentProperty(true), 
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), 
		PersistenceMode(PersistenceMode.InnerProperty),
		DefaultValue("")]
		public GridItemStyle Style
		{
			get
			{
				if (style == null) style = new GridItemStyle(IsTrackingViewState);
				return style;
			}
			set { style = value; }
		}

		/// <summary>
		/// Indicates whether the value list has a <B>Style</B> property.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasStyle
		{
			get
			{
				return (style!=null && !Style.IsEmpty());
			}
		}

		ValueListItemsCollection valueListItems = null;

		/// <summary>
		/// Collection of value list item objects that represent the list of items.
		/// </summary>
		[NotifyParentProperty(true)]
		public ValueListItemsCollection ValueListItems
		{
			get
			{
				if (valueListItems == null)
				{
					valueListItems = new ValueListItemsCollection();
					valueListItems.ValueList = this;
				}
				return valueListItems;
			}
		}

		internal void setValueListItems(ValueListItemsCollection passInItems)
		{
			valueListItems = passInItems;
		}

		private object dataSource = null;

		/// <summary>
		/// The object used to populate the list of value list items.
		/// </summary>
		[NotifyParentProperty(true), ReadOnly(true)]
		[DefaultValue(null)]
		[LocalizedDescription("LD_ValueList_P_DataSource")]
		public object DataSource
		{
			get { return dataSource; }
			set 
			{	
				dataSource = value;
				WebControl ctl = WebCombo;
				if ( ctl != null)
				{
					UltraWebGrid grid = this.GetComboGrid();
					grid.DataSource = value;
				}
			}
		}

		/// <summary>
		/// The name of the list or table in the data source from which the data is retrieved.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ValueList_P_DataMember")]
		[DefaultValue("")]
		public string DataMember
		{
			set 
			{ 
				this.ViewState[ "DataMember" ] = value;
				WebControl ctl = WebCombo;
				if ( ctl != null)
				{
					UltraWebGrid grid = this.GetComboGrid();
					grid.DataMember = value;
				}
			}
			get
			{
				object o = this.ViewState[ "DataMember" ];
				return  (o==null) ? null : (string)o;		
			}
		}

		/// <summary>
		/// Gets or sets the property of the data source that provides the display text for the list items.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ValueList_P_DisplayMember")]
		[ DefaultValue("")]
		public string DisplayMember
		{
			set 
			{ 
				this.ViewState[ "DisplayMember" ] = value;
				if ( WebCombo != null)
				{
				}
			}
			get
			{
				object o = this.ViewState[ "DisplayMember" ];
				return  (o==null) ? null : (string)o;			
			}
		}

		/// <summary>
		/// Determines how display text is displayed in the display area of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ValueList_P_DisplayStyle")]
		[DefaultValue(ValueListDisplayStyle.DisplayText)]
		public ValueListDisplayStyle DisplayStyle
		{
			set 
			{ 
				this.ViewState[ "DisplayStyle" ] = value;
			}
			get
			{
				object o = this.ViewState[ "DisplayStyle" ];
				return  (o==null) ? ValueListDisplayStyle.DisplayText : (ValueListDisplayStyle)o;			
			}
		}

		/// <summary>
		/// Gets or sets the property of the data source that provides the data value for the items in the list.
		/// </summary>	
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ValueList_P_ValueMember")]
		[ DefaultValue("")]
		public string ValueMember
		{
				set 
			{ 
				this.ViewState[ "ValueMember" ] = value;
				if ( WebCombo != null)
				{
				}
			}
			get
			{
				object o = this.ViewState[ "ValueMember" ];
				return  (o==null) ? null : (string)o;			
			}
		}
		
		private UltraGridColumn column = null;

		/// <summary>
		/// Column that is associated with this value list.
		/// </summary>
		internal UltraGridColumn Column
		{
			set
			{
				column = value;
			}
			get
			{
				return column;
			}
		}

		/// <summary>
		/// Specifies a short hint associated with a valuelist to provide the user with an idea of what sort of data is expected in the Editor control for this cell.
		/// <para class="body">The Prompt appears as short italic text within the editor.  When the editor gets focus, it is displayed in a color that is determined by taking the 50% of the editor's background color and drawing that color over the editor's current background.  If the editor doesn't support italicized text, it will not be applied in that case, but the text will be displayed with that additional color so it should be palpable to most users who are editing a cell.</para>
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_ValueList_P_Prompt")]
		[NotifyParentProperty(true)]
		public string Prompt
		{
			get
			{
				object o = this.ViewState["Prompt"];
				return  (o==null) ? null : (string)o;
			}
			set
			{
				this.ViewState["Prompt"] = value;
			}
		}


		/// <summary>
		/// Copies the property settings of the specified '<i>ValueList</i>' object into the current object and returns a reference to the current object.
		/// </summary>
		/// <param name="passin">The object containing the property settings to be copied into the current object.</param>
		/// <returns>A reference to the current object on which the method is invoked.</returns>
		public ValueList CopyFrom(ValueList passin)
		{
			if (passin == this) return this;
			
			Key = passin.Key;
			DataSource = passin.DataSource;
			DataMember = passin.DataMember;
			DisplayMember = passin.DisplayMember;
			DisplayStyle = passin.DisplayStyle;
			ValueMember = passin.ValueMember;
			Prompt = passin.Prompt;


			if (passin.HasStyle)
			{
				Style.CopyFrom(passin.Style);
			}
			if (passin.ValueListItems.Count > 0)
			{
				ValueListItems.Clear();
				for (int i=0;i<passin.ValueListItems.Count;i++)
				{
					ValueListItem item = new ValueListItem();
					item.CopyFrom(passin.ValueListItems[i]);
					ValueListItems.Add(item);
				}
			}

			return this;
		}

		/// <summary>
		/// Binds the value list items to a valid data source.
		/// </summary>
		public void DataBind()
		{
			WebControl ctl = WebCombo;
			if (ctl == null)
				DataBind(DataSource, DataMember, DisplayMember, ValueMember);
			else
			{
				ctl.DataBind();
			}
		}

		/// <summary>
		/// Binds the value list items to a valid data source.
		/// </summary>
		/// <param name="dataSource">Specifies the data source that populates the value list.</param>
		/// <param name="dataMember">Specifies the member within the data source to be used to populate the valuelist while binding.</param>
		/// <param name="displayMember">Display member of the datasource to be used while binding.</param>
		/// <param name="valueMember">Value member of the datasource to be used while binding.</param>
		public void DataBind(object dataSource, string dataMember, string displayMember, string valueMember)
		{
			WebControl ctl = WebCombo;
			if (ctl != null)
			{
				UltraWebGrid combo = this.GetComboGrid();
				combo.DataSource = dataSource;
				combo.DataMember = dataMember;
				ctl.DataBind();
				return;
			}

			if (dataSource is string)
			{
				string strSource = (string)dataSource;
				if ( dataMember == null || dataMember.Length == 0)
				{
					return;
				}

				ISite site = column.Band.Layout.Grid.Site;
				if (site != null)
				{
					IContainer cont = (IContainer)site.GetService(typeof(IContainer));
					if (cont != null)
					{
						IComponent comp = (IComponent)cont.Components[strSource];
						if (comp is DataSet)
						{
							DataSet ds = (DataSet)comp;
							DataTable dt = ds.Tables[dataMember];
							if (dt == null)	return;
							BindList( dt.DefaultView, displayMember, valueMember );
						}
					}
				}
			}
			else if (dataSource is DataSet)
			{
				if ( dataMember == null || dataMember.Length == 0)
				{
					return;
				}

				DataSet ds = (DataSet)dataSource;
				DataTable dt = ds.Tables[dataMember];

				if (dt == null)
				{
					return;
				}

				BindList( dt.DefaultView, displayMember, valueMember );
			}
			else if (dataSource is DataView)
			{
				BindList( (DataView)dataSource, displayMember, valueMember );
			}
			else if (dataSource is DataTable)
			{
				DataTable dt = (DataTable)dataSource;
				BindList( dt.DefaultView, displayMember, valueMember );
			}
			else if (dataSource is IEnumerable)
			{
				IEnumerable l = (IEnumerable) dataSource;
				BindList(l, displayMember, valueMember);
			}
		}

		private void BindList(IEnumerable datasource, String displayMember, String valueMember)
		{
			if (datasource == null) return;
			IEnumerator list = datasource.GetEnumerator();
			list.Reset();
			bool bContinue = list.MoveNext();
			if (!bContinue)
			{
				return;
			}
			
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(list.Current);
			PropertyDescriptor pdValueMember = null;
			PropertyDescriptor pdDisplayMember = null;
			int propsCount = pdc.Count;
			for (int i = 0; i < propsCount; i++)
			{
				if (pdc[i].Name == displayMember) pdDisplayMember = pdc[i];
				if (pdc[i].Name == valueMember) pdValueMember = pdc[i];

				if (pdDisplayMember != null && pdValueMember != null) 
				{
					break;
				}
			}

			if ((pdDisplayMember == null) && (pdValueMember == null)) return;

			if (pdDisplayMember == null) pdDisplayMember = pdValueMember;
			else if (pdValueMember == null) pdValueMember = pdDisplayMember;

			ValueListItems.Clear();

			foreach (object item in datasource)
			{
				ValueListItem valueListItem = new ValueListItem();
				valueListItem.DisplayText = Convert.ToString(pdDisplayMember.GetValue(item));
				valueListItem.DataValue = pdValueMember.GetValue(item);
				ValueListItems.Add(valueListItem);
			}
		}
		#region Overrides
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return "";
		}
		#endregion Overrides


		#region Methods

		/// <summary>
		/// Resets the value list and all of its settings to defaults.
		/// </summary>
		public void Reset()
		{
			_viewState = null;
			if (HasStyle)
				Style.Reset();
			if (valueListItems != null)
				valueListItems.Clear();
		}
		#endregion Methods


		#region StateManagement


		/// <summary>
		/// Indicates whether the valuelist is tracking ViewState changes.
		/// </summary>
		protected bool IsTrackingViewState
		{
			get { return isTrackingViewState; }
			set { isTrackingViewState = value; }
		}

		/// <summary>
		/// ViewState object for the ValueList.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (_viewState == null)
				{
					_viewState = new StateBag(false);
					if (IsTrackingViewState) 
						((IStateManager)_viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		internal void SetDirty()
		{
			if (_viewState != null)
			{
				ICollection keys = _viewState.Keys;
				foreach (string key in keys)
				{
					_viewState.SetItemDirty(key, true);
				}
			}
		}

		#region IStatemanager Interface

		bool IStateManager.IsTrackingViewState
		{
			get { return IsTrackingViewState; }	
		}

		void IStateManager.LoadViewState(object savedState)
		{
			object [] state = null;
			object viewState = null;
			
			if (savedState != null)
			{
				state = (object [])savedState;
				if (state.Length != 3)
					throw new ArgumentException("Invalid ViewState");
				viewState = state[0];
			}
	
			((IStateManager)ViewState).LoadViewState(viewState);

			if (state == null)
				return;

			if (state[1] != null)
				((IStateManager)Style).LoadViewState(state[1]);

			if (state[2] != null)
				((IStateManager)ValueListItems).LoadViewState(state[2]);
		}

		object IStateManager.SaveViewState()
		{
			// return null if nothing is dirty
			object viewState = null, style = null, valueListItems = null;
			if(_viewState != null)
				viewState = ((IStateManager)_viewState).SaveViewState();

			if(HasStyle)
				style = ((IStateManager)Style).SaveViewState();

			if(this.valueListItems != null)
				valueListItems = ((IStateManager)ValueListItems).SaveViewState();

			// save items to array
			if(viewState != null || style != null || valueListItems != null)
			{
				object [] state = new object[3];
				state[0] = viewState;
				state[1] = style;
				state[2] = valueListItems;
				return state;
			}
			else
				return null;
		}

		void IStateManager.TrackViewState()
		{
			IsTrackingViewState = true;

			if(_viewState != null)
				((IStateManager)_viewState).TrackViewState();

			if(HasStyle)
				((IStateManager)Style).TrackViewState();

			if(ValueListItems!= null)
				((IStateManager)ValueListItems).TrackViewState();
		}

		#endregion IStatemanager Interface
		#endregion StateManagement
	}

	/// <summary>
	/// This class represents an individual item in a ValueList.
	/// </summary>
	public class ValueListItem : KeyedObjectBase, IStateManager
	{
		bool _isTrackingViewState;
		StateBag _viewState;

		/// <summary>
		/// Creates an instance of a ValueListItem.
		/// </summary>
		public ValueListItem()
		{
		}

		/// <summary>
		/// Creates an instance of a ValueListItem with the specified initial DisplayText.
		/// </summary>
		/// <param name="displayText">The text used do display the list item in the user interface.</param>
		public ValueListItem(string displayText)
		{
			DisplayText = displayText;
		}

		/// <summary>
		/// Creates an instance of a ValueListItem with the specified initial DisplayText and DataValue properties.
		/// </summary>
		/// <param name="displayText">The text used do display the list item in the user interface.</param>
		/// <param name="dataValue">The value that is associated with the list item.</param>
		public ValueListItem(string displayText, object dataValue)
		{
			DisplayText = displayText;
			DataValue = dataValue;
		}

		/// <summary>
		/// Uniquely identifies the valuelistitem.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_ValueListItem_P_Key")]
		public override string Key
		{
			set	{	this.ViewState["Key"] = value;	}
			get	
			{
				object o = this.ViewState["Key"];
				return (o==null) ? null : (string)o;
			}
		}

		/// <summary>
		/// Returns the ValueList that this item is contained by.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ValueList ValueList
		{
			get
			{
				ValueListItemsCollection vlic = PrimaryCollection as ValueListItemsCollection;
				if (vlic != null)
				{
					return vlic.ValueList;
				}
				return null;
			}
		}

		/// <summary>
		/// Stores user-specific data about the list item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Tag
		{
			set { this.ViewState["Tag"] = value; }
			get
			{
				object o = this.ViewState["Tag"];
				return (o==null) ? null : o;
			}
		}

		/// <summary>
		/// Gets or sets the text displayed for the ValueListItem.
		/// </summary>
		public string DisplayText
		{
			set	{	this.ViewState["DisplayText"] = value;	}
			get	
			{
				object o = this.ViewState["DisplayText"];
				return (o==null) ? null : (string)o;
			}
		}

		/// <summary>
		/// Gets or sets the value of the ValueListItem.
		/// </summary>
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(TagConverter))]
		[DefaultValue(null)]
		public object DataValue
		{
			set 
			{ 
				this.ViewState[ "DataValue" ] = value;
				if (this.ValueList != null && 
					this.ValueList.Column != null && 
					this.ValueList.Column.Band != null && 
					this.ValueList.Column.Band.Layout != null && 
					this.ValueList.Column.Band.Layout.Grid != null && 
					this.ValueList.Column.Band.Layout.Grid.Site != null	&&
					this.ValueList.Column.Band.Layout.Grid.Site.DesignMode==true)
				{
					this.ValueList.Column.Band.Layout.Grid.RaiseComponentChanged();
				}
			}
			get
			{
				object o = this.ViewState[ "DataValue" ];
				return  (o==null) ? null : o;		
			}
		}

		/// <summary>
		/// Returns whether the designer should serialize the value of the <see cref="DataValue"/> property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDataValue()
		{
			// Need to be able to set the DataValue to Null, so we need a mechanism
			// other than the viewstate to determine whether or not we've got a value
			// that we should serialize. So, this method checks the viewstate and
			// returns false if the item is not present.
            //
			return ( null != ViewState["DataValue"] );		
		}

		#region Overrides
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return (DisplayText == null || DisplayText.Length == 0) ? "ValueListItem" : DisplayText;
		}
		#endregion Overrides

		#region Methods

		/// <summary>
		/// Resets the ValueListItem and all of its settings to default.
		/// </summary>
		public void Reset()
		{
			_viewState = null;
		}

		/// <summary>
		/// Copies the property settings of the specified '<i>ValueListItem</i>' object into the current object and returns a reference to the current object.
		/// </summary>
		/// <param name="passin">The object containing the property settings to be copied into the current object.</param>
		/// <returns>A reference to the current object on which the method is invoked.</returns>
		public ValueListItem CopyFrom(ValueListItem passin)
		{
			if (passin == this) return this;
			
			Key = passin.Key;
			Tag = passin.Tag;
			DisplayText = passin.DisplayText;
			DataValue = passin.DataValue;

			return this;
		}
		#endregion Methods


		#region StateManagement

		/// <summary>
		/// ViewState object for the ValueListItem.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (_viewState == null) 
				{
					_viewState = new StateBag(false);
					if (_isTrackingViewState) ((IStateManager)_viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		#region IStatemanager Interface

		bool  IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }		
		}

		internal void SetDirty()
		{
			if (_viewState != null)
			{
				ICollection keys = _viewState.Keys;
				foreach (string key in keys)
				{
					_viewState.SetItemDirty(key, true);
				}
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)ViewState).LoadViewState(savedState);

		}

		object IStateManager.SaveViewState()
		{
			//Returns null if nothing has been modified.
			return (_viewState != null) ? ((IStateManager)_viewState).SaveViewState() : null;
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;
			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
		}
		#endregion IStatemanager Interface
		#endregion StateManagement
	}

	/// <summary>
	/// Collection of ValueListItem objects that represent the list of items contained within the ValueList object. Accessed through the ValueList.ValueListItems property.
	/// </summary>
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class ValueListItemsCollection : Infragistics.WebUI.UltraWebGrid.KeyedObjectCollectionBase, IStateManager, IEnumerable
	{
		private class ValueListItemEnumerator : IEnumerator
		{
			private ValueListItemsCollection theValueListItems;
			private int location;

			public ValueListItemEnumerator(ValueListItemsCollection theValueListItems)
			{
				this.theValueListItems = theValueListItems;
				location = -1;
			}

			public bool MoveNext()
			{
				location ++;
				if (location >= theValueListItems.Count)
					return false; 
				return true;
			}

			public object Current
			{
				get
				{
					if (location >= theValueListItems.Count)
						return null;
					return theValueListItems[location];
				}
			}

			public void Reset()
			{
				location = -1;
			}
		}

		/// <summary>
		/// Creates an instance of a ValueListItemsCollection
		/// </summary>
		public ValueListItemsCollection()
		{
		}

		/// <summary>
		/// Returns an enumerator for items within the collection.
		/// </summary>
		/// <returns>An IEnumerator object.</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new ValueListItemEnumerator(this);
		}

		/// <summary>
		/// Indicates whether this collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{ get  { return false; } }

		/// <summary>
		/// Provides directly accessible access to any ValueListItem within the collection.
		/// </summary>
		public ValueListItem this[int index]
		{ 
			get  
			{
				if ( index >= Count || index < 0 )
				{
					return null;
				}
				return (ValueListItem)List[index];
			} 
		}

		ValueList valueList = null;
		/// <summary>
		/// The parent ValueList object of this collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ValueList ValueList
		{
			set
			{
				valueList = value;
			}
			get
			{
				return valueList;
			}
		}

		/// <summary>
		/// Adds a list item to the collection.
		/// </summary>
		/// <param name="valueListItem">The specified list item to add.</param>
		/// <returns>Returns the index of the added item</returns>
		public int Add(ValueListItem valueListItem)
		{
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (!((IStateManager)valueListItem).IsTrackingViewState)
				{
					((IStateManager)valueListItem).TrackViewState();
				}
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)Count, 0));
				valueListItem.SetDirty();
			}
			return InternalAdd(valueListItem);
		}

		/// <summary>
		/// Adds a new ValueListItem with the specified dataValue.
		/// </summary>
		/// <param name="dataValue">The data value for the new item.</param>
		/// <returns>The newly added ValueListItem.</returns>
		public ValueListItem Add(object dataValue)
		{	
			ValueListItem valueListItem = new ValueListItem();
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (!((IStateManager)valueListItem).IsTrackingViewState)
				{
					((IStateManager)valueListItem).TrackViewState();
				}
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)Count, 0));
				valueListItem.SetDirty();
			}
			valueListItem.DataValue = dataValue;
			InternalAdd(valueListItem);
			return valueListItem;
		}

		/// <summary>
		/// Adds a new ValueListItem with the specified dataValue and displayText parameters and appends it as the last item in the collection.
		/// </summary>
		/// <param name="dataValue">The data value for the new item.</param>
		/// <param name="displayText">The text to display in the grid cell.</param>
		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem valueListItem = new ValueListItem();
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (!((IStateManager)valueListItem).IsTrackingViewState)
				{
					((IStateManager)valueListItem).TrackViewState();
				}
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)Count, 0));
				valueListItem.SetDirty();
			}
			valueListItem.DataValue = dataValue;
			valueListItem.DisplayText = displayText;
			InternalAdd(valueListItem);
			return valueListItem;
		}

		/// <summary>
		/// Inserts a list item at the specified index.
		/// </summary>
		/// <param name="index">The index where the list item is to be added.</param>
		/// <param name="dataValue">The data value for the new item.</param>
		/// <param name="displayText">The text to display in the grid cell.</param>
		public void Insert(int index, object dataValue, string displayText )
		{
			ValueListItem valueListItem = new ValueListItem();
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (!((IStateManager)valueListItem).IsTrackingViewState)
				{
					((IStateManager)valueListItem).TrackViewState();
				}
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));
				valueListItem.SetDirty();
			}
			valueListItem.DataValue = dataValue;
			valueListItem.DisplayText = displayText;
			InternalInsert(index, valueListItem);
		}
		/// <summary>
		/// Inserts the given ValueListItem at the given position in the collection.
		/// </summary>
		public void Insert( int index , ValueListItem valueListItem )
		{
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (!((IStateManager)valueListItem).IsTrackingViewState)
				{
					((IStateManager)valueListItem).TrackViewState();
				}
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));
				valueListItem.SetDirty();
			}
			InternalInsert(index, valueListItem);
		}

		/// <summary>
		/// Removes the specified list item from the collection.
		/// </summary>
		/// <param name="valueListItem">Specifies the list item to remove.</param> 
		public void Remove(ValueListItem valueListItem)
		{
			if (((IStateManager)this).IsTrackingViewState)
			{
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index(valueListItem), 0));
			}
			InternalRemove(valueListItem);
		}
		/// <summary>
		/// Removes the ValueListItem indicated by the index.
		/// </summary>
		protected void RemoveAt(int index)
		{
			if (((IStateManager)this).IsTrackingViewState)
			{
				changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index, 0));
			}
			InternalRemoveAt(index);
		}

		/// <summary>
		/// Clears the collection. i.e. removes all list items from the collection.
		/// </summary>		
		public void Clear()
		{
			
			foreach(ValueListItem item in this)
			{
				if (((IStateManager)this).IsTrackingViewState)
				{
					changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, 0, 0));
				}
			}
			InternalClear();
		}

		internal int index(ValueListItem valueListItem)
		{
			return InnerList.IndexOf(valueListItem);
		}

		private bool		_isTrackingViewState;
		private ArrayList   changes = new ArrayList();

		#region IStatemanager Interface

		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }		
		}

		void IStateManager.LoadViewState(object savedState)
		{
			if (savedState == null)
			{
				return;
			}

			object[] state = null;
			state = (object[])savedState;

			if (state.Length != 2)
			{
				return;
			}

			if (state[0] != null)
			{
				// Should be an array of index change changes
				ArrayList aChanges = (ArrayList)state [0];
				for ( int i = 0; i < aChanges.Count; i++ )
				{
					ushort op = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet( (ulong)aChanges[i] );
					int index = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet( (ulong)aChanges[i] );
					if ( op == (ushort)ObjectCollectionChangeOperationType.Insert )
					{
						// Add
						if ( index == Count )
						{
							Add( new ValueListItem() );
						}
						else
						{
							// Insert
							Insert( index, new ValueListItem() );
						}
					}
					else if ( op == (ushort)ObjectCollectionChangeOperationType.Remove )
					{
						// Delete
						RemoveAt( index );
					}
				}
			}

			// Now that the changes have been done, restore state for each item
			if (state[1] != null)
			{
				ArrayList list = (ArrayList) state[1];
				for( int i = 0; i < list.Count; i++ )
				{
					if ( list[i] != null )
					{
						ValueListItem item = (ValueListItem) this[i];
						((IStateManager)item).LoadViewState(list[i]);
					}
				}
			}
		}

		void IStateManager.TrackViewState()
		{
			if (!_isTrackingViewState)
			{
				changes.Clear();
			}
			_isTrackingViewState = true;
			foreach (ValueListItem item in InnerList)
			{
				((IStateManager)item).TrackViewState();
			}
		}

		object IStateManager.SaveViewState()
		{
			// See if any changes were made.
			bool dirty = false;
			object [] state = new object[2];

			// If a change was made in the middle of the list, invalidating the change
			// information for the items that follow would leave them with incorrect values.
			// Consequently, save the changes and play them back so the correct state tracking
			// occurs for each item.
			//
			if ( changes.Count > 0 )
			{
				state[0] = changes;
			}

			ArrayList listitems = new ArrayList(Count);
			for (int i=0;i<Count;i++)
			{
				ValueListItem item = (ValueListItem)List[i];
				object objitem = ((IStateManager)item).SaveViewState();
				if (objitem != null)
				{
					dirty = true;
				}
				listitems.Add(objitem);
			}

			if (listitems.Count > 0)
			{
				if ( dirty )
				{
					state[1] = listitems;
				}
			}

			// Make sure we don't return a non-dirty object also, otherwise
			// we'll end up writing these hidden fields inappropriately.
			//
			if ( state[0] == null && state[1] == null )
				return null;

			return state;


		}
		#endregion IStatemanager Interface
	}
}
