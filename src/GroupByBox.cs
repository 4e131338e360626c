using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A GroupByBox object is a special box owned by the <see cref="UltraWebGrid"/> used for grouping and sorting grid
	/// data by one or more columns. Drag a column header to the GroupByBox 
	/// to group the data by that column. Click on the button at the left of the box to reverse the sort order. 
	/// </summary>
	/// <remarks>
	/// The data is automatically grouped in the order in which the header cells are dropped in the box. To 
	/// ungroup a column, drag it from the box back to the header area.
	/// </remarks>
	public class GroupByBox : SpecialBoxBase
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public GroupByBox()
		{
			// The localized prompt is stored only when it differs from the default. An equal value
			// leaves the state entry unset, and the getter then falls back to promptDefault.
			string promptValue = SR.GetString("IV_GroupByBox_P_Prompt");

			if (promptValue != promptDefault) 
			{ 
				this.Prompt     = promptValue; 
			}
		}

		#endregion //Constructors
		
		#region Private Variables

		internal const string promptDefault = "Drag a column header here to group by that column";

		GridItemStyle bandLabelStyle = null;
		GridItemStyle bandLabelStyleMerged = null;
	

		#endregion Private Variables

		#region Public Properties

		/// <summary>
		/// Gets or sets the instruction (prompt) text that is shown when no column is grouped by in the GroupByBox.
		/// </summary>
		/// <remarks>
		/// 	<para class="body"><b>The GroupByArea Prompt Property </b> is used to specify the prompt to appear in the GroupByArea box when no column headings are dragged there. For example, you can use <b>Drag a column header here to group by that column.</b></para>
		/// 	<para class="body">Controlling the appearance of the GroupByBox area and the Prompt text with the <b>GroupByBox</b> and <b>GroupByBox.Prompt</b> properties.</para>
		/// </remarks>
		/// <seealso cref="SpecialBoxBase.Hidden"/>
		/// <seealso cref="Infragistics.WebUI.UltraWebGrid.Band.HeaderLayout"/>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_GroupByBox_P_Prompt")]
		[DefaultValue(GroupByBox.promptDefault)]
		[Localizable(true)]
		public string Prompt
		{
			get
			{
				object promptObject = this.ViewState["Prompt"];
				
				// A missing entry falls back to promptDefault, the same value the DefaultValue
				// attribute declares.
				if (promptObject != null)
				{
					return (string)promptObject ;
				}
				
				return promptDefault;
			}
			set
			{
				this.ViewState["Prompt"] = value;
			}
		}
    

		/// <summary>
		/// Gets or sets the default location of the GroupBy box. 
		/// </summary>
		/// <remarks> 
		/// <p>You can set the following four locations to position the Group By 
		/// area: BoxLocation.None, BoxLocation.Top, BoxLocation.Bottom, and  
		/// BoxLocation.Inline.</p>
		/// 
		/// <P>When using GroupByBox.Location = BoxLocation.None, it prevents grouping because the range of the GroupBy bar is nil. When you use BoxLocation.Top, it places the 
		/// bar above the headers. When BoxLocation.Bottom, it sets the GroupBy above the footers, that appear below the grid.</p>
		/// 
		/// <P>Using the Location property set to GroupByBox.Location = <b>BoxLocation.Inline</b> makes the group-by bar move along with the header when it is scrolled. By default, it is best to set the property to 
		/// BoxLocation.Top or BoxLocation.Bottom because this way the GroupBy box and the header are not the same element and the grid cells 
		/// displayed in each of these elements are bigger.</p> 
		/// </remarks>
		/// <seealso cref="UltraGridLayout.SpecialBoxStyle"/>
		/// <seealso cref="GroupByBox.Hidden"/>
		/// <seealso cref="Infragistics.WebUI.UltraWebGrid.Band.HeaderLayout"/>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_GroupByBox_P_Location")]
		[DefaultValue(BoxLocation.Top)]
		public BoxLocation Location
		{
			get
			{
				// A missing entry falls back to BoxLocation.Top, which matches the DefaultValue
				// attribute.
				object location = this.ViewState["Location"];
				if (location != null)
					return (BoxLocation) location;
				return BoxLocation.Top;
			}
			set
			{
				this.ViewState["Location"] = value;
			}
		}

		/// <summary>
		/// Style object that is applied to all the group by band labels.
		/// </summary>
		/// <remarks>
		/// <P>The GroupByBoxStyle class defines the layout of the Group by box. It determines the appearance of all the defined positions. The GroupByBoxStyle 
		/// class defines all aspects of the GroupBy box behavior.</p>
		/// 
		/// <P>You can use as many GroupByBox styles for the grid as needed to exploit all properties for appearance. 
		/// Each style includes all of the properties of the underlying Style object, such as Font, BackColor, and Padding.</p>
		///
		/// <P>Use the GroupByBox.Prompt property to specify text relevant to your environment such as “Drag a Column here to group by that column...”.</p>
		/// 
		/// <P>The GroupByBoxStyle class allows you to specify templates to display default prompts and the grouped columns in the GroupBy 
		/// bar. The default templates are the following:
		/// <blockquote style="FONT-FAMILY: Courier New; BACKGROUND-COLOR: #cccccc" class="code">
		/// &lt;ASP:TEMPLATE id="GroupByBoxTemplate"&gt;
		///    &lt;TABLE cellpadding="0" cellspacing="0" border="0"&gt;
		///        &lt;TR&gt;
		///            &lt;TD nowrap style="FONT-WEIGHT: bold; FONT-SIZE: 8pt; COLOR: #666666; FONT-FAMILY: Verdana"&gt;DESC&lt;/TD&gt;
		///            &lt;TD width="100%" height="24"&gt;&lt;/TD&gt;
		///        &lt;/TR&gt;
		///    &lt;/TABLE&gt;
		/// &lt;/ASP:TEMPLATE&gt;
		/// </blockquote></P>
		/// <blockquote style="FONT-FAMILY: Courier New; BACKGROUND-COLOR: #cccccc" class="code">
		/// &lt;ASP:TEMPLATE id="GroupByBoxPromptTemplate"&gt;
		///    &lt;Table cellpadding="0" cellspacing="0" border="0"&gt;
		///        &lt;TR&gt;
		///            &lt;TD style="FONT-WEIGHT: bold; FONT-SIZE: 8pt; COLOR: #666666; FONT-FAMILY: Verdana"&gt;Drag a column header here to group by that column&lt;/TD&gt;
		///            &lt;TD width="100%" height="24"&gt;&lt;/TD&gt;
		///        &lt;/TR&gt;
		///    &lt;/TABLE&gt;
		///&lt;/ASP:TEMPLATE&gt;
		/// </blockquote>
		/// </remarks>
		/// <seealso cref="GroupByBox.Prompt"/>
		/// <seealso cref="GroupByBox.Location"/>
		/// <seealso cref="UltraGridLayout.SpecialBoxStyle"/>
		/// <seealso cref="GroupByBox.Hidden"/>
		/// <seealso cref="Infragistics.WebUI.UltraWebGrid.Band.HeaderLayout"/>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_GroupByBox_P_BandLabelStyle")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GridItemStyle BandLabelStyle
		{
			get
			{
				// The style is created with the current tracking state, so a style first touched
				// after TrackViewState still records its changes for SaveViewState.
				if (null == this.bandLabelStyle)
					this.bandLabelStyle = new GridItemStyle(IsTrackingViewState);
				
				return this.bandLabelStyle;
			}
			set 
			{
				this.bandLabelStyle = value;
			}
		}
		
		/// <summary>
		/// The BandLabelStyleMerged property. Used to retrive the merged band label style
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle BandLabelStyleMerged
		{
			get
			{
				// The merged style is built only once and then cached. Later changes to
				// BandLabelStyle or to the header style are not picked up until this property is
				// set to null.
				if (null == this.bandLabelStyleMerged)
				{
					this.bandLabelStyleMerged = new GridItemStyle();
					
					// The box's own style is copied before the header style is merged in.
					// HasBandLabelStyle avoids creating an empty style only to copy it.
					if (this.HasBandLabelStyle)
						this.bandLabelStyleMerged.CopyFrom(this.BandLabelStyle);

					if (this.lo.MergeStyles)
						this.bandLabelStyleMerged.MergeWith(this.lo.HeaderStyleMerged);
				}
				
				return this.bandLabelStyleMerged;
			}
			set
			{
				this.bandLabelStyleMerged = value;
			}
		}

		/// <summary>
		/// Gets whether the band label style has been created.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasBandLabelStyle
		{
			get
			{
				// Reads the field directly, so callers can test for a style without the getter
				// creating one.
				return null != this.bandLabelStyle;
			}
		}
		
		/// <summary>
		/// Gets or sets the way to display band labels in the groupbybox.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>ShowBandLabels</b> property to enable or suppress the display of all column headers in the GroupBy box.
		/// Typically, the UltraWebGrid displays the column header in the GroupByBox when a user groups a column; otherwise, the GroupByBox displays the Prompt text. 
		/// Set the ShowBandLabels property to True to display the column header in the GroupByBox whether or not a user has groups a column.
		/// The column header also appears if the column is specified as the ColumnGroupingOrder. 
		/// You can set the default settings for showing column headers using the  GroupByBox properties. </p> 
		/// <p class="body"> Use the <b>Layout.UseFixedHeaders</b> property to prevent the column header value displayed in the GroupByBox from appearing in 
		/// the grid header, which scrolls with the data column values.</p> 
		/// 
		/// </remarks>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_GroupByBox_P_ShowBandLabels")]
		[DefaultValue(ShowBandLabels.Default)]
		public ShowBandLabels ShowBandLabels
		{
			get
			{
				object showBandLabelsObject = this.ViewState["ShowBandLabels"];
				
				if (showBandLabelsObject != null)
				{
					return (ShowBandLabels)showBandLabelsObject ;
				}
				
				return ShowBandLabels.Default;
			}
			set
			{
				this.ViewState["ShowBandLabels"] = value;
			}
		}


		/// <summary>
		/// When true, GroupByBox is not displayed.
		/// </summary>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_GroupByBox_P_Hidden")]
		[DefaultValue(false)]
		public bool Hidden
		{
			get
			{
				object hiddenObject = this.ViewState["Hidden"];
			
				// A missing entry means false, which matches the DefaultValue attribute.
				return ( hiddenObject != null ) && (bool)hiddenObject;
			}
			set
			{
				this.ViewState["Hidden"] = value;
			}
		}

		#endregion //Public Properties

		#region Public Methods

		/// <summary>
		///         Resets properties to their default values.
		/// </summary>
		///         <seealso cref="SpecialBoxBase.Reset"/>
		/// <seealso cref="Infragistics.WebUI.UltraWebGrid.ViewStyle.Reset"/>
		public override void Reset()
		{
			base.Reset ();
			// Dropping the field makes HasBandLabelStyle false again, so the next getter call
			// starts from a fresh style.
			this.bandLabelStyle = null;
		}

		/// <summary>
		/// Copy properties from GroupByBox object into this object.
		/// </summary>
		public override SpecialBoxBase CopyFrom(SpecialBoxBase source)
		{	
			// A source of any other type, or null, yields null and leaves this object unchanged.
			if (!(source is GroupByBox ) )
				return null;

			// Self-copy returns early; otherwise the Reset below would clear this box's style
			// before it could be copied from itself.
			if ( source == this)
				return this;

			GroupByBox source_groupByBox = (GroupByBox )source ;

			//Copy inherited properties
			base.CopyFrom(source);

			// The existing style is cleared first so values the source does not set do not survive
			// the copy. When the source has no style, this box keeps an emptied style object
			// instead of dropping it.
			if ( this.HasBandLabelStyle )
				this.BandLabelStyle.Reset();
			if ( source_groupByBox.HasBandLabelStyle )
				this.BandLabelStyle.CopyFrom(source_groupByBox.BandLabelStyle);

			this.Prompt              = source_groupByBox.Prompt;
			this.Location            = source_groupByBox.Location;
			this.ShowBandLabels      = source_groupByBox.ShowBandLabels;

			return this;
		}

		/// <summary>
		/// Returns a string that represents the object.
		/// </summary>
		/// <returns>Returns an empty string.</returns>
		public override string ToString()
		{
			return "";
		}


		/// <summary>
		/// Method used to track changes made to a the objects properties.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void TrackViewState()
		{
			base.TrackViewState ();

			// Only a style that already exists is switched to tracking. A style created later gets
			// tracking through the constructor argument in the getter.
			if ( this.HasBandLabelStyle )
				((IStateManager)this.BandLabelStyle).TrackViewState();

		}

		/// <summary>
		/// Method used to load a previously stored viewstate into an instance of this object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void LoadViewState (object savedState)
		{
			object[] state = null;
			object thisState = null;
			
			if (savedState != null)
			{
				state = (object[])savedState;

				// The array must have the two-slot layout written by SaveViewState, with slot 0
				// for the base state and slot 1 for the band label style; any other length is
				// rejected rather than read out of step.
				if ( state.Length != 2 )
					throw new ArgumentException("Invalid ViewState");
				
				thisState = state[0]; 
			}
 
			// The base is called even when savedState is null, so it always receives its own slot
			// or null and never the whole array.
			base.LoadViewState (thisState);
			
			// A saved style state goes through the BandLabelStyle getter, which creates the style
			// if none exists yet, so HasBandLabelStyle becomes true after loading.
			if ( state != null && state[1]!= null )
				((IStateManager)this.BandLabelStyle).LoadViewState(state[1]);
		}


		/// <summary>
		/// Method used to save the viewstate of an instance of a GroupByBox object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override object SaveViewState ()
		{
			object[] state = null;
			object baseState = null;
			object bandLabelStyleState = null;


			baseState = base.SaveViewState (); 

			// HasBandLabelStyle is checked first so that saving never creates an empty style just
			// to serialize it.
			if ( this.HasBandLabelStyle )
				bandLabelStyleState = ((IStateManager)this.BandLabelStyle).SaveViewState ();
			
			// Returns null when neither the base nor the style has anything to save, so an
			// unchanged box adds nothing to the page state.
			if (baseState != null || bandLabelStyleState != null)
			{
				state = new object[2];
				state[0] = baseState; 
				state[1] = bandLabelStyleState; 
			}
			return state; 
		}
	
		/// <summary>
		/// Checks for tracked properties. Returns "true" if the object or a child object has been modified, otherwise returns "false".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool HasChanges
		{
			get
			{
				// The style is checked only when it exists, so reading HasChanges never creates
				// one.
				return ( base.HasChanges || 
					(this.HasBandLabelStyle && this.BandLabelStyle.HasChanges) 
					);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateBackup()
		{
			base.CreateBackup();

			// A style that was never created has no state, so there is nothing to back up.
			if ( this.HasBandLabelStyle )
				this.BandLabelStyle.CreateBackup();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Commit()
		{
			base.Commit();

			// A style that was never created has no state, so there is nothing to commit.
			if ( this.HasBandLabelStyle )
				this.BandLabelStyle.Commit();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Rollback()
		{
			base.Rollback();
			
			this.BandLabelStyle.Rollback();
		}


		#endregion //Public Methods
	}
}
