using System;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
namespace Infragistics.WebUI.UltraWebGrid
{
	internal class ColumnTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
		{
			if (value is string)
				return new ColumnDataType((string)value);

			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(string))
				return true;

			if (destType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertFrom(context, destType);
		}
		public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return value.ToString();

			if (destinationType == typeof(InstanceDescriptor))
			{
				InstanceDescriptor id = null;
				ConstructorInfo ctor = typeof(ColumnDataType).GetConstructor(new Type[] { typeof(string) });
				if (ctor != null)
					id = new InstanceDescriptor(ctor, new object[] { value.ToString() }, false);
				if (id != null)
					return id;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	[TypeConverter(typeof(ColumnTypeConverter))]
	public class ColumnDataType
	{
		System.Type dataType = null;
		internal ColumnDataType() 
		{ 
			this.dataType = ColumnDataType.FromString("System.String");
		}
		public ColumnDataType(string s) 
		{
			this.dataType = ColumnDataType.FromString(s);
		}
		public System.Type DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}

		public static implicit operator ColumnDataType(Type type)
		{
			ColumnDataType cdt = new ColumnDataType();
			cdt.DataType = type;
			return cdt;
		}

		public static implicit operator Type(ColumnDataType columnDataType)
		{
			return columnDataType.DataType;
		}

		public override string ToString()
		{
			if (this.DataType == null)
				return "";
			return this.DataType.ToString();
		}

		public static Type FromString(string stringType)
		{
			Type type = typeof(System.String);
			switch (stringType)
			{
				case "System.SByte":
					type = typeof(System.SByte);
					break;

				case "System.Int16":
					type = typeof(System.Int16);
					break;

				case "System.Int32":
					type = typeof(System.Int32);
					break;

				case "System.Int64":
					type = typeof(System.Int64);
					break;

				case "System.Byte":
					type = typeof(System.Byte);
					break;

				case "System.UInt16":
					type = typeof(System.UInt16);
					break;

				case "System.UInt32":
					type = typeof(System.UInt32);
					break;

				case "System.UInt64":
					type = typeof(System.UInt64);
					break;

				case "System.Single":
					type = typeof(System.Single);
					break;

				case "System.Double":
					type = typeof(System.Double);
					break;

				case "System.Decimal":
					type = typeof(System.Decimal);
					break;

				case "System.Boolean":
					type = typeof(System.Boolean);
					break;

				case "System.Char":
					type = typeof(System.Char);
					break;

				case "System.Object":
					type = typeof(System.Object);
					break;

				case "System.DateTime":
					type = typeof(System.DateTime);
					break;

				case "System.Guid":
					type = typeof(System.Guid);
					break;
			}
			return type;
		}
	}

	/// <summary>
	/// Common header properties for <see cref="UltraGridColumn"/>s and <see cref="UltraGridBand"/> summary rows.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class HeaderBase : KeyedObjectBase, IStateManager
	{
		#region Private Fields
		
		private bool					_isTrackingViewState = false;
		private StateBag				_viewState;

		private UltraGridColumn column = null;
		private GridItemStyle style = null;
		private GridItemStyle styleMerged = null;
		internal GridItemStyle selectedStyle = null;
		private GridItemStyle selectedStyleMerged = null;

		#endregion // Private Fields
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HeaderBase"/> class.
		/// </summary>
		public HeaderBase() { }

		#endregion // Constructors

		#region Base Class Overrides

		internal UltraGridBand Band
		{
			get
			{
				if (this.column == null)
					return null;
				else
					return this.column.Band;
			}
		}

		/// <summary>
		/// Returns or sets the descriptive text displayed for all <see cref="UltraGridColumn"/>s or band summaries if there is no caption assigned to them.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Caption</b> property provides two functions: It can be used to rename column headers, or it can be used to associate a more descriptive name for a column.</p>
		/// <p class="body">For example, if you have a column called <b>cost</b> you might want to use a caption of <b>Production Cost</b> for column headers.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_Title")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public string Title
		{
			get { return this.ViewState["Title"] as string; }
			set	{ this.ViewState["Title"] = value; }
		}
		
		/// <summary>
		/// Returns or sets the descriptive text displayed for all <see cref="UltraGridColumn"/>s or band summaries if there is no <see cref="UltraGridColumn.Header"/> or band summary <see cref="Title"/> assigned.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Caption</b> property provides two functions: It can be used to rename column headers that are displayed when no <see cref="UltraGridColumn.Header"/>, or it can be used to associate a more descriptive name for a column.</p>
		/// <p class="body">For example, if you have a column called <b>cost</b> you might want to use a caption of <b>Production Cost</b> for column headers.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_Caption")]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public string Caption
		{
			get
			{
				object o = this.ViewState["Caption"];
				if (o != null)
					return (string)o;

				return null;
				
			}
			set	{ this.ViewState["Caption"] = value; }
		}

		/// <summary>
		/// Returns an object reference to <see cref="UltraGridColumn"/>, which provides settings for the UltraWebGrid columns.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridColumn Column
		{
			get	{ return this.column; }
		}

		internal protected virtual void SetColumn(UltraGridColumn column)
		{
			this.column = column;

			if (((IStateManager)column).IsTrackingViewState)
				this.TrackViewState();

		}

		/// <summary>
		/// Indicates whether or not the <see cref="Style"/> property has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasStyle
		{
			get { return this.style != null; }
		}

		/// <summary>
		/// Indicates whether or not the <see cref="SelectedStyle"/> property has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedStyle
		{
			get { return this.selectedStyle != null; }
		}

		/// <summary>
		/// <p class="body">Returns or sets a string that can be used to identify this object.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Key</b> property may either be set in code, or autogenerated from settings in the <see cref="UltraGridColumn"/>, <see cref="UltraGridBand"/>, or <see cref="UltraGridLayout"/> that contains this object.</p>
		/// </remarks>
		public override string Key
		{
			get 
			{
				object obj = this.ViewState["Key"];
				if (null == obj)
				{
					if (null == this.Column)
						return null;
					return this.Column.Key;
				}
				return obj as string;
			}
			set	{ this.ViewState["Key"] = value; }
		}

		/// <summary>
		/// Indicates whether the <see cref="Key"/> needs persisting.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerializeKey()
		{
			string key = this.ViewState["Key"] as string;

			if ( key == null )
				return false;

			if ( key.Length == 0 )
				return false;

			return this.column == null || this.column.Key != key;
		}
		#endregion // Base Class Overrides
		

		#region Properties

		#region Style

		/// <summary>
		/// Returns an object that contains style attributes that define the formatting for all <see cref="UltraGridColumn"/> headers.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="UltraGridColumn"/> headers include the column title, any column level summaries, and the space between and around them.</p>
		/// <p class="body">The values in the <b>Style</b> object override settings established at the <see cref="UltraGridColumn"/> level for various properties.</p>
		/// <p class="body">If the <see cref="GridItemStyle.Height"/> and <see cref="GridItemStyle.Width"/> properties are set at this level, they take precedence over column, band or layout settings, except at the layout level when resizing is enabled, in which case your mouse drag operation becomes the primary interface for setting the height and width a column.</p>
		/// <p class="body">You can set the <see cref="MergeStyles"/> property to <b>False</b> to cause the settings for <b>Style</b> to be applied without considering individual column general style settings.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_Style")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridItemStyle Style
		{
			get
			{
				if (this.style == null)
				{
					this.style = new GridItemStyle(this.IsTrackingViewState);
				}

				return this.style; 
			}
			set { this.style = value; }
		}

		/// <summary>
		/// Returns the merged combined result of <see cref="Style"/> with the either the <see cref="UltraGridColumn.HeaderStyle"/> if it exists or <see cref="UltraGridBand.HeaderStyle"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal virtual GridItemStyle StyleMerged
		{
			get
			{
				if (this.styleMerged == null)
				{
					this.styleMerged = new GridItemStyle();

					if (this.HasStyle)
						this.styleMerged.CopyFrom(this.Style);

					if (this.Column != null
						&& this.Column.Band.Layout.MergeStyles == true)
					{
						this.styleMerged.MergeWith(this.Column.Band.HeaderStyleMerged);

					}
				}

				return this.styleMerged;
			}
			set { this.styleMerged = value; }
		}
		#endregion //Style

		#region SelectedStyle

		/// <summary>
		/// Returns an object that contains style attributes that define the formatting for all <see cref="UltraGridColumn"/>s that are currently selected when they have <see cref="UltraGridColumn.Header"/>s.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="UltraGridColumn"/> headers include the column header, any column level summaries, and the space between and around them.</p>
		/// <p class="body">The values in the <b>SelectedHeaderStyle</b> object override settings established at the <see cref="UltraGridColumn"/> level for various properties.</p>
		/// <p class="body">You can set the <see cref="MergeStyles"/> property to <b>False</b> to cause the settings for <b>SelectedHeaderStyle</b> to be applied without considering individual column general style settings.</p>
		/// </remarks>
		[LocalizedDescription("LD_HeaderBase_P_SelectedStyle")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridItemStyle SelectedStyle
		{
			get
			{
				if (this.selectedStyle == null)
					this.selectedStyle = new GridItemStyle(IsTrackingViewState);

				return this.selectedStyle; 
			}
			set { this.selectedStyle = value; }
		}

		/// <summary>
		/// Returns the merged combined result of <see cref="SelectedStyle"/> with the either the <see cref="UltraGridColumn.SelectedHeaderStyle"/> if it exists or <see cref="UltraGridBand.SelectedHeaderStyle"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedStyleMerged
		{
			get
			{
				if (this.selectedStyleMerged == null)
				{
					this.selectedStyleMerged = new GridItemStyle();

					if (this.HasSelectedStyle)
						this.selectedStyleMerged.CopyFrom(this.SelectedStyle);

					if (this.Column != null
						&& this.Column.Band.Layout.MergeStyles == true)
					{
						this.selectedStyleMerged.MergeWith(this.Column.Band.SelectedHeaderStyleMerged);
					}
				}

				return this.selectedStyleMerged;
			}
			set { this.selectedStyleMerged = value; }
		}
		#endregion // SelectedStyle

		#endregion //Properties

		#region Methods
		
		/// <summary>
		/// Returns a string representation of this UltraGridHeader.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return String.Empty;
		}

		/// <summary>
		/// Resets all properties of this object to their default values.
		/// </summary>
		public virtual void Reset()
		{
			this._viewState = null;
			this.style = null;
			this.selectedStyle = null;
		}

		/// <summary>
		/// Copies the properties settings from <paramref name="source"/> into this <see cref="HeaderBase"/>.
		/// </summary>
		/// <param name="source">The <see cref="HeaderBase"/> that settings are to be copied from.</param>
		public virtual HeaderBase CopyFrom(HeaderBase source)
		{
			if (source == this)
				return this;

			this.Caption = source.Caption;

			if (this.HasStyle)
				this.Style.Reset();

			if (source.HasStyle)
				this.Style.CopyFrom(source.Style);

			if (this.HasSelectedStyle)
				this.SelectedStyle.Reset();

			if (source.HasSelectedStyle)
				this.SelectedStyle.CopyFrom(source.SelectedStyle);

			return this;
		}
		#endregion // Methods
		
		#region Private Methods

		internal void SetDirty()
		{
			if (null != this._viewState)
			{
				ICollection keys = this._viewState.Keys;
				foreach (string key in keys)
					this._viewState.SetItemDirty(key, true);
			}
		}
		#endregion //Private Methods
		
		#region State Management

		#region ViewState

		/// <summary>
		/// Returns the StateBag that holds viewstate info for this object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if ( this._viewState == null )
				{
					this._viewState = new StateBag(false);
					if (this._isTrackingViewState)
						((IStateManager)this._viewState).TrackViewState();
				}

				return this._viewState;
			}
		}
		#endregion // ViewState
	

		#region IsTrackingViewState

		/// <summary>
		/// Indicates whether or not this object is tracking viewstate changes.
		/// </summary>
		protected bool IsTrackingViewState
		{
			get {return this._isTrackingViewState;}
			set {this._isTrackingViewState = value;}
		}

		bool IStateManager.IsTrackingViewState 
		{	
			get { return this.IsTrackingViewState; }
		}
		#endregion IsTrackingViewState

		#region LoadViewState

		/// <summary>
		/// Loads the view state for the object.
		/// </summary>
		protected virtual void LoadViewState(object savedState)
		{
			object[] state = null;
			if (savedState == null)
				return;

			state = (object[])savedState;
			if ( state.Length != 3 )
				throw new System.ArgumentException("Invalid ViewState");

			// viewstate (ordering must match up with SaveViewstate)
			if (state[0] != null)
				((IStateManager)this.ViewState).LoadViewState(state[0]);

			if (state[1] != null)
				((IStateManager)this.Style).LoadViewState(state[1]);
				
			if (state[2] != null)
				((IStateManager)this.SelectedStyle).LoadViewState(state[2]);

		}

		void IStateManager.LoadViewState(object savedState)
		{
			this.LoadViewState(savedState);
		}
		#endregion //LoadViewState

		#region SaveViewState

		/// <summary>
		/// Saves the changes to the view state for this object
		/// </summary>
		protected virtual object SaveViewState()
		{
			object viewStateObject = null;
			object styleObject = null;
			object selectedStyleObject = null;

			if (this._viewState != null)
				viewStateObject = ((IStateManager)this._viewState).SaveViewState();

			if (this.HasStyle)
				styleObject = ((IStateManager)this.Style).SaveViewState();

			if (this.HasSelectedStyle)
				selectedStyleObject = ((IStateManager)this.SelectedStyle).SaveViewState();

			// only check the immediate objects since we assume the called
			// methods will only return non-null objects that indicate changes
			if (viewStateObject != null ||
				styleObject != null ||
				selectedStyleObject != null)
			{
				// viewstate
				object[] state = new object[]
				{
					viewStateObject,
					styleObject,
					selectedStyleObject,
				};

				return state;
			}

			return null;
		}

		object IStateManager.SaveViewState()
		{
			return this.SaveViewState();
		}
		#endregion // SaveViewState

		#region TrackViewState

		/// <summary>
		/// Tells the object to track view state changes.
		/// </summary>
		protected virtual void TrackViewState()
		{
			this._isTrackingViewState = true;

			if (this._viewState != null)
				((IStateManager)this._viewState).TrackViewState();

			if (this.HasStyle)
				((IStateManager)this.Style).TrackViewState();

			if (this.HasSelectedStyle)
				((IStateManager)this.SelectedStyle).TrackViewState();
		}

		void IStateManager.TrackViewState()
		{
			this.TrackViewState();
		}
		#endregion //TrackViewState

		#endregion // State Management
	}
}
