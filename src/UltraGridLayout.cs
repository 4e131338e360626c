using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

using Infragistics.WebUI.UltraWebGrid.UltraCalc;


namespace Infragistics.WebUI.UltraWebGrid
{
    /// <summary>
    /// Implements IStateManager so the owning control can start tracking, save and load this
    /// layout's state together with all of its child objects. The interface members are implemented
    /// explicitly, so callers must cast to IStateManager to reach them.
    /// </summary>
    public class UltraGridLayout : IStateManager, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
    {

		#region File Names
        /// <summary>
        /// Client script file names: the base name and its suffixed variants are internal
        /// constants, so they can be referenced from anywhere in the assembly by field instead of
        /// by literal.
        /// </summary>
        internal const string JS_FileNameDef            = "ig_WebGrid.js";
		internal const string JS_FileNameDef_dl         = "ig_WebGrid_dl.js";
		internal const string JS_FileNameDef_dom        = "ig_WebGrid_dom.js";
		internal const string JS_FileNameDef_srt        = "ig_WebGrid_srt.js";
		internal const string JS_FileNameDef_nn         = "ig_WebGrid_nn.js";
		internal const string JS_FileNameDef_ie         = "ig_WebGrid_ie.js";
		internal const string JS_FileNameDef_an         = "ig_WebGrid_an.js";
		internal const string JS_FileNameDef_kb         = "ig_WebGrid_kb.js";
		internal const string JS_FileNameDef_ml         = "ig_WebGrid_ml.js";
		internal const string JS_FileNameDef_ie6        = "ig_WebGrid_ie6.js";
		internal const string JS_FileNameDef_gb         = "ig_WebGrid_gb.js";
		internal const string JS_FileNameDef_ft         = "ig_WebGrid_ft.js";
		internal const string JS_FileNameDef_ro         = "ig_WebGrid_ro.js";
		internal const string JS_FileNameDef_ro2        = "ig_WebGrid_ro2.js";
		internal const string JS_FileNameDef_xml        = "ig_WebGrid_xml.js";
		internal const string JS_FileNameDef_cb         = "ig_WebGrid_cb.js";
		#endregion File Names

		
        #region Constants

        /// <summary>
        /// Fallback for GroupByRowDescriptionMaskDefault and the value of its DefaultValue
        /// attribute; the bracketed caption, value and count tokens are kept literally here, and
        /// this class does not expand them.
        /// </summary>
        internal const string groupByRowDescriptionMaskDefault = "[caption] : [value] ([count])";
        /// <summary>
        /// Fallback script paths returned by JavaScriptFileName and JavaScriptFileNameCommon when
        /// their ViewState keys are absent; the same constants feed the DefaultValue attributes, so
        /// the designer treats these exact strings as unchanged values and does not persist them.
        /// </summary>
        internal const string javaScriptFileNameDefault = "/ig_common/20043/scripts/ig_WebGrid.js";
        internal const string javaScriptFileNameCommonDefault = "/ig_common/20043/Scripts/ig_csom.js";
        internal const string nullTextDefault = "";
        /// <summary>
        /// Built-in empty-grid text; the constructor compares the resource value with it and stores
        /// a value only when they differ, so an unchanged message leaves the ViewState key unset
        /// and the NoDataMessage getter falls back to this constant.
        /// </summary>
        internal const string noDataMessage = "No Data To Display";

        #endregion 
        #region Private Members

        private string name;
        /// <summary>
        /// Raised by IStateManager.TrackViewState; every lazily created child and style reads it at
        /// creation time to decide whether to start tracking at once.
        /// </summary>
        private bool isTrackingViewState;
        /// <summary>
        /// Created on first access through the ViewState property; Reset sets it back to null,
        /// which reverts every ViewState-backed setting to its getter default in one step.
        /// </summary>
        private StateBag _viewState;
        /// <summary>
        /// When false, the three Fixed*StyleDefault getters return null instead of creating an
        /// empty style; the other style getters ignore this flag.
        /// </summary>
        internal bool allowStyleCreation = true;
        internal bool trial = false;
        internal int browserLevel = 0;
        internal bool bDesignTime = false;
        internal AllowDelete allowDeleteDefault = AllowDelete.No;
        internal ViewType viewType = Infragistics.WebUI.UltraWebGrid.ViewType.Flat;
        private System.Xml.XmlDocument filterDoc = null;

        #endregion //Private Members
        #region Constructor
        /// <summary>
        /// Links the eagerly created children (the three selection collections, the pager and the
        /// group-by box) back to this layout through their lo fields. addNewBox is still null at
        /// this point, so its link is made later by the AddNewBox getter.
        /// </summary>
        public UltraGridLayout()
        {
            this.selectedCells.lo = this;
            this.selectedRows.lo = this;
            this.selectedColumns.lo = this;
            this.pager.lo = this;
            this.groupByBox.lo = this;
            if (this.addNewBox != null) this.addNewBox.lo = this;

			// set the 'No data to display' message
			String noDataDisplay = SR.GetString("IV_UltraGridLayout_P_NoDataMessage");
  			// NoDataMessage is set before any tracking has started, because the bag is created
  			// untracked here, so the localized message becomes part of the initial state rather
  			// than a tracked change.
  			if(noDataDisplay != UltraGridLayout.noDataMessage)
				this.NoDataMessage = noDataDisplay;


		}
        #endregion

        #region Properties
        #region public properties

		#region Version prop for browser compat tracking
        /// <summary>
        /// Kept only in ViewState under the Version key; the getter returns null when it was never
        /// set. It is hidden from the property grid and from editor completion.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public string Version
        {
            get
            {
                object tmp = this.ViewState[ "Version" ];
				if (tmp != null ) return ((string) (tmp) );
                return null;
            }
            set
            {
                this.ViewState[ "Version" ] = value;
            }

        }
		#endregion Version prop for browser compat tracking
		
        #region internalRows cache
		/// <summary>
		/// Replaces the rows collection as is, without setting its Band; the Rows getter attaches
		/// Bands[0] on the next read if Band is null and a band exists.
		/// </summary>
		internal void setRows(RowsCollection rows)
		{
			this.rows=rows;
		}

		/// <summary>
		/// Backed by the browser field, which starts as IE5; IsMiddleLevelBrowser and IsNetscape
		/// test only this value.
		/// </summary>
		internal BrowserTarget Browser
		{
			set
			{
				this.browser = value;
			}
			get 
			{
				return this.browser; 
			}
		}
		
		/// <summary>
		/// Created eagerly and replaced by setRows, the Rows setter or CopyFrom.
		/// </summary>
		internal RowsCollection rows = new RowsCollection();
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RowsCollection Rows 
        {
            get 
            {
                // The column reference could be lost after the loadviewstate
                if (this.rows.Band == null && this.Bands.Count > 0)
                    this.rows.Band = this.Bands[0];

                // Reading Rows can change state: the first read after the band link is lost
                // attaches the first band, so code that only inspects rows may still modify the
                // collection.
                return this.rows;
            }
            set 
            { 
                this.rows = value;
            }
        }
		
		#endregion internalRows cache

		#region SelectType Properties
         /// <summary>
         /// Read-through to ViewState: a missing key yields SelectType.None, which matches the
         /// DefaultValue attribute, so the designer does not persist an unchanged value. The row
         /// and column variants below follow the same pattern with their own keys.
         /// </summary>
         [LocalizedDescription("LD_UltraGridLayout_P_SelectTypeCellDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(SelectType.None)]
        [NotifyParentProperty(true)]
        public SelectType SelectTypeCellDefault 
        {
            get 
            {
                object tmp = this.ViewState[ "SelectTypeCellDefault" ];

				if ( tmp != null ) 
                    return ((SelectType)(tmp));

                return SelectType.None;
            }

            set 
            {
                this.ViewState[ "SelectTypeCellDefault" ] = value;
            }
        }

         [LocalizedDescription("LD_UltraGridLayout_P_SelectTypeRowDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(SelectType.None)]
        [NotifyParentProperty(true)]
        public SelectType SelectTypeRowDefault 
        {
            get 
            {
                object tmp = this.ViewState[ "SelectTypeRowDefault" ];

					if ( tmp != null ) 
                    return ((SelectType)(tmp));

                return SelectType.None;
            }

            set 
            {
                this.ViewState[ "SelectTypeRowDefault" ] = value;
            }
        }

         [LocalizedDescription("LD_UltraGridLayout_P_SelectTypeColDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(SelectType.None)]
        [NotifyParentProperty(true)]
        public SelectType SelectTypeColDefault 
        {
            get 
            {
                object tmp = this.ViewState[ "SelectTypeColDefault" ];
				if ( tmp != null ) 
                    return ((SelectType)(tmp ));

                return SelectType.None;
            }

            set 
            {
                this.ViewState[ "SelectTypeColDefault" ] = value;
            }
        }

		#endregion SelectType Properties
		
		#region GridItemStyle Properties
        #region FrameStyle Properties
        
        /// <summary>
        /// Unlike the other default styles, the frame style is created eagerly with the no-argument
        /// GridItemStyle constructor, so HasFrameStyle stays true unless the setter assigns null.
        /// </summary>
        internal GridItemStyle frameStyle = new GridItemStyle();

        [LocalizedDescription("LD_UltraGridLayout_P_FrameStyle")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridItemStyle FrameStyle 
        {
            get 
            {
                return this.frameStyle;
            }

            set 
            {
                this.frameStyle = value;
            }
        }

        /// <summary>
        /// Follows the ResetX designer convention: an existing style is cleared in place and keeps
        /// its identity; only when the field is null is a fresh style created with the layout's
        /// current tracking flag.
        /// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetFrameStyle()
        {
			if(this.frameStyle != null)
				this.frameStyle.Reset();
			else
				this.frameStyle = new GridItemStyle(IsTrackingViewState);
        }

        /// <summary>
        /// Follows the ShouldSerializeX convention: the frame style is persisted only when it
        /// exists and GridItemStyle.IsEmpty reports at least one setting.
        /// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeFrameStyle()
        {
            return ( ( this.frameStyle != null) && !this.frameStyle.IsEmpty());
        }

        #endregion //FrameStyle Properties

		#region IndentationDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_IndentationDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(22)]
        [NotifyParentProperty(true)]
        public int IndentationDefault 
        {
            // Returns 22 when nothing is stored, matching DefaultValue(22); the setter does no
            // range check, so any int, including a negative one, is stored as given.
            get 
            {
                
                if ( this.ViewState[ "IndentationDefault" ] != null ) 
                    return (int)(this.ViewState[ "IndentationDefault" ]);
                
                return 22;
            }

            set 
            {
                this.ViewState[ "IndentationDefault" ] = value;
            }
        }

		#endregion IndentationDefault		
		
		#region GroupByRowDescriptionMaskDefault
        [DefaultValue(groupByRowDescriptionMaskDefault)]
        [LocalizedDescription("LD_UltraGridLayout_P_GroupByRowDescriptionMaskDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        public string GroupByRowDescriptionMaskDefault 
        {
            // Stored under the key GroupByRowDescriptionMask rather than the property name, so any
            // code reading ViewState directly must use that shorter key.
            get 
            {

				object tmp = this.ViewState["GroupByRowDescriptionMask"];
				if (tmp != null) 
					return (string)(tmp);
                
                return UltraGridLayout.groupByRowDescriptionMaskDefault;
            }

            set 
            {
                this.ViewState[ "GroupByRowDescriptionMask" ] = value;
            }
        }

		#endregion GroupByRowDescriptionMaskDefault

		#region ImageUrls Property
		
		/// <summary>
		/// Stays null until the ImageUrls getter is first read, so HasImageUrls and
		/// ShouldSerializeImageUrls report whether anything has touched the property.
		/// </summary>
		private ImageUrls imageUrls = null;
		
        [LocalizedDescription("LD_UltraGridLayout_P_ImageUrls")]
        [LocalizedCategory("LC_Images")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ImageUrls ImageUrls 
        {
            // Creates the object on demand, starts tracking at once if the layout already tracks
            // so later edits count as changes, and links it to the grid. The second grid check
            // repairs the link when the object was created or assigned while grid was still null;
            // it stays null if grid is null at read time.
            get
            {
                if (this.imageUrls == null)
                {
                    this.imageUrls = new ImageUrls();
                    if (this.IsTrackingViewState)
                        ((IStateManager)this.imageUrls).TrackViewState();

                    this.imageUrls.grid = this.grid;
                }
				if (this.imageUrls.grid == null) this.imageUrls.grid = this.grid;
                return this.imageUrls;
            }
            set
            {
                this.imageUrls = value;
            }
        }

        /// <summary>
        /// Goes through the getter, so resetting also creates an ImageUrls object when none
        /// existed, after which HasImageUrls and ShouldSerializeImageUrls both return true.
        /// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetImageUrls()
        {
            this.ImageUrls.Reset();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false )]
        public bool HasImageUrls 
        {
			get
			{
				return (null != this.imageUrls);
			}
        }

        /// <summary>
        /// Unlike ShouldSerializeFrameStyle, there is no emptiness test: any ImageUrls object that
        /// has been created is persisted even with no values set.
        /// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeImageUrls()
        {

			return(null != this.imageUrls);
        }

		#endregion ImageUrls Property
		
		#region JavaScriptFileName
        
        [LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileName")]
        [LocalizedCategory("LC_JavaScript")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(UltraGridLayout.javaScriptFileNameDefault)]
        [NotifyParentProperty(true)]
        public string JavaScriptFileName 
        {
            // Returns the stored path when one exists and otherwise javaScriptFileNameDefault; the
            // setter accepts any string, including null, which then reads back as the default
            // because a null value fails the check.
            get 
            {
                				
                if ( this.ViewState[ "JavaScriptFileName" ] != null )
                {
                    return (string)(this.ViewState[ "JavaScriptFileName" ]);
                }

                return UltraGridLayout.javaScriptFileNameDefault;
            }

            set 
            {
                this.ViewState[ "JavaScriptFileName" ] = value;
            }
        }

		#endregion JavaScriptFileName

		#region JavaScriptFileNameCommon
       
        [LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileNameCommon")]
        [LocalizedCategory("LC_JavaScript")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(UltraGridLayout.javaScriptFileNameCommonDefault)]
        [NotifyParentProperty(true)]
        public string JavaScriptFileNameCommon 
        {
            get 
            {
				// Same read-through pattern as JavaScriptFileName, with
				// javaScriptFileNameCommonDefault as the fallback.
				object tmp = this.ViewState[ "JavaScriptFileNameCommon" ];
				if ( tmp != null ) 
                    return (string)(tmp);
                
                return UltraGridLayout.javaScriptFileNameCommonDefault;
            }

            set 
            {
                this.ViewState[ "JavaScriptFileNameCommon" ] = value;
            }
        }

		#endregion JavaScriptFileNameCommon
		
		#region ExpandableDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_ExpandableDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(Expandable.Yes)]
        [NotifyParentProperty(true)]
        public Expandable ExpandableDefault 
        {
            // Returns Expandable.Yes when nothing is stored, matching the DefaultValue attribute.
            get 
            {
                object tmp = this.ViewState[ "ExpandableDefault" ];
                if ( tmp != null ) 
                    return ((Expandable)(tmp));
                
                return Expandable.Yes;
            }

            set 
            {
                this.ViewState[ "ExpandableDefault" ] = value;
            }
        }

		#endregion ExpandableDefault
		
		#region MergeStyles
        
        [LocalizedDescription("LD_UltraGridLayout_P_MergeStyles")]
        [LocalizedCategory("LC_Styles")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool MergeStyles 
        {
            // A missing key and a stored true both read as true; only an explicit false turns
            // merging off. The merged-style getters consult this only while building their cache,
            // so changing it afterwards does not affect merged styles that already exist.
            get 
            {
				object tmp = this.ViewState[ "MergeStyles" ];
                if ( ( tmp == null ) || ( (bool)(tmp) ) )
                    return true;
                
                return false;
            }

            set 
            {
                this.ViewState[ "MergeStyles" ] = value;
            }
        }

		#endregion MergeStyles
		
		#region Name
        [Browsable(false)]
        [LocalizedDescription("LD_UltraGridLayout_P_Name")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string Name 
        {
            // Kept in a plain field, not in ViewState, so it is neither part of saved view state
            // nor cleared by Reset.
            get 
            {
                return this.name;
            }

            set 
            {
                this.name = value;
            }
        }

		#endregion Name
		
		#region AllowSortingDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_AllowSortingDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(AllowSorting.No)]
        [NotifyParentProperty(true)]
        public AllowSorting AllowSortingDefault 
        {
            // Returns AllowSorting.No when nothing is stored.
            get 
            {
                object tmp = this.ViewState[ "AllowSortingDefault" ];
                if ( tmp != null ) 
					return ((AllowSorting)(tmp));
                
                return AllowSorting.No;
            }

            set 
            {
                this.ViewState[ "AllowSortingDefault" ] = value;
            }
        }
		#endregion AllowSortingDefault

		#region RowAlternateStyleDefault
		
        /// <summary>
        /// Null until the public getter is read; the merged getter tests
        /// HasRowAlternateStyleDefault first so that building the merged style does not create an
        /// empty default as a side effect.
        /// </summary>
        internal GridItemStyle rowAlternateStyleDefault = null;
        private GridItemStyle rowAlternateStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_RowAlternateStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle RowAlternateStyleDefault 
        {
            get 
            {
                if (this.rowAlternateStyleDefault == null)
                    this.rowAlternateStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.rowAlternateStyleDefault;
            }

            set 
            {
                this.rowAlternateStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle RowAlternateStyleMerged
        {
            // Built once on first read: the alternate-row default is copied if one exists, then,
            // with MergeStyles on, RowStyleMerged is merged in and MergeWith is called again with
            // the height property name. The result is cached; assigning null through the setter
            // makes the next read rebuild it.
            get 
            {
                if (this.rowAlternateStyleMerged == null)
                {
                    this.rowAlternateStyleMerged = new GridItemStyle();
                    if (this.HasRowAlternateStyleDefault)
                        this.rowAlternateStyleMerged.CopyFrom(this.RowAlternateStyleDefault);
                    if (MergeStyles)
					{
						this.rowAlternateStyleMerged.MergeWith(this.RowStyleMerged);
						this.rowAlternateStyleMerged.MergeWith(this.RowStyleMerged, "height");
					}
                }
                return this.rowAlternateStyleMerged;
            }

            set 
            {
                this.rowAlternateStyleMerged = value;
            }
        }

		#endregion RowAlternateStyleDefault

		#endregion GridItemStyle Properties

		#region CellPaddingDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_CellPaddingDefault")]
        [LocalizedCategory("LC_Appearance")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int CellPaddingDefault 
        {
            // Also consulted by RowSelectorStyleMerged: any nonzero value there makes an empty row
            // selector padding become explicit zeros on all four sides.
            get 
            {
				object tmp = this.ViewState["CellPaddingDefault"];
					if ( tmp != null ) 
						return (int)(tmp);
                
                return 0;
            }

            set 
            {
                this.ViewState[ "CellPaddingDefault" ] = value;
            }
        }

		#endregion CellPaddingDefault

		#region CellSpacingDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_CellSpacingDefault")]
        [LocalizedCategory("LC_Appearance")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int CellSpacingDefault 
        {
            // Returns 0 when nothing is stored; like the padding, the setter performs no range
            // check.
            get 
            {
				object tmp = this.ViewState[ "CellSpacingDefault" ];
					if ( tmp != null ) 
						return (int)(tmp);
                
                return 0;
            }

            set 
            {
                this.ViewState[ "CellSpacingDefault" ] = value;
            }
        }

		#endregion CellSpacingDefault

		#region ClientSideEvents
        /// <summary>
        /// Created only through the getter; HasClientSideEvents reports whether that has happened
        /// without creating it.
        /// </summary>
        private ClientSideEvents clientSideEvents = null;

        [LocalizedDescription("LD_UltraGridLayout_P_ClientSideEvents")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DefaultValue(null)]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientSideEvents ClientSideEvents 
        {
            // Lazily created, and put into tracking mode at once when the layout already tracks,
            // so changes made after creation are saved with the layout.
            get 
            {
                if (this.clientSideEvents == null)
                {
                    this.clientSideEvents = new ClientSideEvents();
                    if (this.IsTrackingViewState)
                        ((IStateManager)this.clientSideEvents).TrackViewState();
                }
                return this.clientSideEvents;
            }

            set 
            {
                this.clientSideEvents = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasClientSideEvents
        {
			// Lets SaveViewState and TrackViewState skip the events object without creating it.
			get { return ( null != this.clientSideEvents); }
        }
		
		#endregion ClientSideEvents

		#region Bands Property
		
		/// <summary>
		/// Created eagerly and exposed read-only through Bands; only setBands and CopyFrom replace
		/// it.
		/// </summary>
		internal BandsCollection bands = new BandsCollection();

		/// <summary>
		/// Swaps in the given collection as is; nothing else on the layout is relinked here.
		/// </summary>
		internal void setBands(BandsCollection passInBands)
		{
			this.bands = passInBands;
		}

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public BandsCollection Bands
        {
            get 
            { 
                return this.bands;
            }
        }

		#endregion Bands Property
		
		#region Pager Property
		
		/// <summary>
		/// Created eagerly and linked through lo in the constructor; setPager swaps in another
		/// instance without relinking it.
		/// </summary>
		internal Pager pager = new Pager();
				
        [LocalizedDescription("LD_UltraGridLayout_P_Pager")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Pager Pager 
        {
            get 
            { 
                return this.pager;
            }
        }

		internal void setPager(Pager passInPager)
		{
			this.pager = passInPager;
		}

		#endregion Pager Property
		
		#region GridItemStyle properties (Cont'd.)
		
        #region EditCellStyleDefault
        
        /// <summary>
        /// Created on first read of EditCellStyleDefault with the current tracking flag;
        /// HasEditCellStyleDefault tests this field without creating it.
        /// </summary>
        internal GridItemStyle editCellStyleDefault = null;

        [LocalizedDescription("LD_UltraGridLayout_P_EditCellStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle EditCellStyleDefault 
        {
            get 
            {
                if (this.editCellStyleDefault == null)
                    this.editCellStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.editCellStyleDefault;
            }

            set 
            {
                this.editCellStyleDefault = value;
            }
        }
        #endregion EditCellStyleDefault

		#region FooterStyleDefault
		
        /// <summary>
        /// Default and cached merged footer style; the merged one is built from the default plus
        /// the header chain.
        /// </summary>
        internal GridItemStyle footerStyleDefault = null;
        private GridItemStyle footerStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_FooterStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty( true )]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle FooterStyleDefault 
        {
            get 
            {
                if (this.footerStyleDefault == null)
                    this.footerStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.footerStyleDefault;
            }

            set 
            {
                this.footerStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle FooterStyleMerged
        {
            // The footer merged style inherits from HeaderStyleMerged, not from the row style
            // directly, so the chain runs frame, row, header, footer. Reading it builds and caches
            // HeaderStyleMerged and RowStyleMerged too if they were not yet built.
            get 
            {
                if (this.footerStyleMerged == null)
                {
                    this.footerStyleMerged = new GridItemStyle();
                    if (this.HasFooterStyleDefault)
                        this.footerStyleMerged.CopyFrom(this.FooterStyleDefault);
                    if (MergeStyles)
					{
						this.footerStyleMerged.MergeWith(this.HeaderStyleMerged);
					}
                }
                return this.footerStyleMerged;
            }

            set 
            {
                this.footerStyleMerged = value;
            }
        }

		#endregion FooterStyleDefault
		
		#region GridLinesDefault
        
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(UltraGridLines), "Both")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_UltraGridLayout_P_GridLinesDefault")]
        public UltraGridLines GridLinesDefault 
        {
            // Returns UltraGridLines.Both when nothing is stored, matching the DefaultValue that
            // names Both.
            get 
            {
				object tmp = this.ViewState[ "GridLinesDefault" ];
					if ( tmp != null ) 
					return ((UltraGridLines)(tmp));
                
                return UltraGridLines.Both;
            }

            set 
            {
                this.ViewState[ "GridLinesDefault" ] = value;
            }
        }

		#endregion GridLinesDefault

		#region HeaderStyleDefault
		
        internal GridItemStyle headerStyleDefault = null;
        private GridItemStyle headerStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_HeaderStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle HeaderStyleDefault 
        {
            get 
            {
                if (this.headerStyleDefault == null)
                    this.headerStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.headerStyleDefault;
            }

            set 
            {
                this.headerStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle HeaderStyleMerged
        {
            // Copies the header default if one exists, then with MergeStyles on merges the full
            // RowStyleMerged into it; the cached result is also the parent for the footer,
            // selected header, group-by row, row selector, row expansion area and fixed header
            // merged styles.
            get 
            {
                if (this.headerStyleMerged == null)
                {
                    this.headerStyleMerged = new GridItemStyle();
                    if (this.HasHeaderStyleDefault)
                        this.headerStyleMerged.CopyFrom(this.HeaderStyleDefault);
                    if (MergeStyles)
					{
						this.headerStyleMerged.MergeWith(this.RowStyleMerged);
					}
                }
                return this.headerStyleMerged;
            }

            set 
            {
                this.headerStyleMerged = value;
            }
        }
        #endregion HeaderStyleDefault
        
        #region RowRange
        [LocalizedDescription("LD_UltraGridLayout_P_RowRange")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(50)]
        [NotifyParentProperty(true)]
        public int RowsRange 
        {
            // Returns 50 when nothing is stored; getRowsRange is the internal accessor that can
            // override this value.
            get 
            {
                object tmp = this.ViewState["RowsRange"];
				if ( tmp != null ) 
					return (int)(tmp);
                
                return 50;
            }

            set 
            {
                this.ViewState[ "RowsRange" ] = value;
            }
        }
        /// <summary>
        /// Returns -1 instead of RowsRange when the first band's first sorted column is a group-by
        /// column. Example: with RowsRange left at 50 and band 0 grouped by a column, the result is
        /// -1; with no bands or no sorted columns it is 50. The conditions are evaluated left to
        /// right, so SortedColumns[0] is only read once the count check has passed.
        /// </summary>
        internal int getRowsRange() {
            if (this.Bands != null && this.Bands.Count > 0 && 
                this.Bands[0].SortedColumns.Count > 0 && 
                this.Bands[0].SortedColumns[0].IsGroupByColumn)
                return -1;
            return this.RowsRange;

        }
        #endregion RowRange

        #region RowSelectorStyleDefault
		
        internal GridItemStyle rowSelectorStyleDefault = null;
        private GridItemStyle rowSelectorStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_RowSelectorStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle RowSelectorStyleDefault 
        {
            get 
            {
                if (this.rowSelectorStyleDefault == null)
                    this.rowSelectorStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.rowSelectorStyleDefault;
            }

            set 
            {
                this.rowSelectorStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle RowSelectorStyleMerged
        {
            // Copies the row selector default, then with MergeStyles on passes MergeWith a
            // semicolon-separated list of background, border, color, cursor, alignment,
            // white-space and text-overflow names taken from HeaderStyleMerged; font and padding
            // are not in that list.
            get 
            {
                if (this.rowSelectorStyleMerged == null)
                {
                    this.rowSelectorStyleMerged = new GridItemStyle();
                    if (this.HasRowSelectorStyleDefault)
                        this.rowSelectorStyleMerged.CopyFrom(this.RowSelectorStyleDefault);
                    if (MergeStyles)
					{
						this.rowSelectorStyleMerged.MergeWith(this.HeaderStyleMerged, "background;border-color;border-left-color;border-top-color;border-right-color;border-bottom-color;border-style;border-width;border-left-width;border-top-width;border-right-width;border-bottom-width;color;cursor;background-image;text-align;vertical-align;white-space;text-overflow;");

						// if cell padding is not 0 and returned padding property is empty 
						// then turn off additional margins with 0, so they do not overlap row selector
						// without this row selector will have twice as much padding around text
						if (CellPaddingDefault != 0 && this.rowSelectorStyleMerged.Padding.IsEmpty())
						{
							// With CellPaddingDefault at 4, for example, an empty selector padding
							// becomes 0px on each side; with CellPaddingDefault at 0 the padding
							// is left empty.
							this.rowSelectorStyleMerged.Padding.Left = new Unit("0px");
							this.rowSelectorStyleMerged.Padding.Top = new Unit("0px");
							this.rowSelectorStyleMerged.Padding.Right = new Unit("0px");
							this.rowSelectorStyleMerged.Padding.Bottom = new Unit("0px");
						}
					}
                }
                return this.rowSelectorStyleMerged;
            }

            set 
            {
                this.rowSelectorStyleMerged = value;
            }
        }
        #endregion RowSelectorStyleDefault

		#region SelectedHeaderStyleDefault
		
        internal GridItemStyle selectedHeaderStyleDefault = null;
        private GridItemStyle selectedHeaderStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_SelectedHeaderStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle SelectedHeaderStyleDefault 
        {
            get 
            {
                if (this.selectedHeaderStyleDefault == null)
                    this.selectedHeaderStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.selectedHeaderStyleDefault;
            }

            set 
            {
                this.selectedHeaderStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle SelectedHeaderStyleMerged
        {
            // Built once like the other merged styles; reading it builds SelectedRowStyleMerged,
            // RowStyleMerged and HeaderStyleMerged as a side effect if they are not cached yet,
            // and the selected row style is applied before the header style.
            get 
            {
                if (this.selectedHeaderStyleMerged == null)
                {
                    this.selectedHeaderStyleMerged = new GridItemStyle();
                    if (this.HasSelectedHeaderStyleDefault)
                        this.selectedHeaderStyleMerged.CopyFrom(this.SelectedHeaderStyleDefault);
                    if (MergeStyles)
					{
                        // the SelectedRowStyleMerged must always be merged
                        // with regular header as well as regular Selected header
						this.selectedHeaderStyleMerged.MergeWith(this.SelectedRowStyleMerged);
						this.selectedHeaderStyleMerged.MergeWith(this.HeaderStyleMerged);
					}
                }
                return this.selectedHeaderStyleMerged;
            }

            set 
            {
                this.selectedHeaderStyleMerged = value;
            }
        }
        #endregion SelectedHeaderStyleDefault

		#region RowStyleDefault
		
        internal GridItemStyle rowStyleDefault = null;
        private GridItemStyle rowStyleMerged = null;

		[LocalizedDescription("LD_UltraGridLayout_P_RowStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle RowStyleDefault 
        {
            get 
            {
                if (this.rowStyleDefault == null)
                    this.rowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.rowStyleDefault;
            }

            set 
            {
                this.rowStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle RowStyleMerged
        {
            // Root of the merge chains: the row default is combined with the frame style by
            // passing MergeWith the names background, font, color, cursor, text-align,
            // vertical-align, white-space and text-overflow. Every other merged style in this
            // class reaches this one, directly or through the header, selected-row or fixed-header
            // merged styles.
            get 
            {
                if (this.rowStyleMerged == null)
                {
                    this.rowStyleMerged = new GridItemStyle();
                    if (this.HasRowStyleDefault)
                        this.rowStyleMerged.CopyFrom(this.RowStyleDefault);
                    if (MergeStyles)
						this.rowStyleMerged.MergeWith(this.FrameStyle, "background;font;color;cursor;text-align;vertical-align;white-space;text-overflow");
                }
                return this.rowStyleMerged;
            }

            set 
            {
                this.rowStyleMerged = value;
            }
        }
        #endregion RowStyleDefault

        #region GroupByRowStyleDefault
		
        internal GridItemStyle groupByRowStyleDefault = null;
        private GridItemStyle groupByRowStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_GroupByRowStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle GroupByRowStyleDefault 
        {
            get 
            {
                if (this.groupByRowStyleDefault == null)
                    this.groupByRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.groupByRowStyleDefault;
            }

            set 
            {
                this.groupByRowStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle GroupByRowStyleMerged
        {
            // After HeaderStyleMerged is merged in, an unset horizontal alignment becomes Left, so
            // group-by rows are left aligned unless the group-by default or the header chain sets
            // an alignment. The Left fallback is applied only when MergeStyles is on.
            get 
            {
                if (this.groupByRowStyleMerged == null)
                {
                    this.groupByRowStyleMerged = new GridItemStyle();
                    if (this.HasGroupByRowStyleDefault)
                        this.groupByRowStyleMerged.CopyFrom(this.GroupByRowStyleDefault);
                    if (MergeStyles)
					{
						this.groupByRowStyleMerged.MergeWith(this.HeaderStyleMerged);
						if (this.groupByRowStyleMerged.HorizontalAlign == HorizontalAlign.NotSet)
						{
							this.groupByRowStyleMerged.HorizontalAlign = HorizontalAlign.Left;
						}
					}
                }
                return this.groupByRowStyleMerged;
            }

            set 
            {
                this.groupByRowStyleMerged = value;
            }
        }
        #endregion GroupByRowStyleDefault

		#region SelectedGroupByRowStyleDefault
		
        internal GridItemStyle selectedGroupByRowStyleDefault = null;
        private GridItemStyle selectedGroupByRowStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_SelectedGroupByRowStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle SelectedGroupByRowStyleDefault 
        {
            get 
            {
                if (this.selectedGroupByRowStyleDefault == null)
                    this.selectedGroupByRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.selectedGroupByRowStyleDefault;
            }

            set 
            {
                this.selectedGroupByRowStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle SelectedGroupByRowStyleMerged
        {
            // Applies SelectedRowStyleMerged first and GroupByRowStyleMerged second; building it
            // can therefore build the row, header and group-by merged styles as well.
            get 
            {
                if (this.selectedGroupByRowStyleMerged == null)
                {
                    this.selectedGroupByRowStyleMerged = new GridItemStyle();
                    if (this.HasSelectedGroupByRowStyleDefault)
                        this.selectedGroupByRowStyleMerged.CopyFrom(this.SelectedGroupByRowStyleDefault);
                    if (MergeStyles)
					{
                    // the SelectedRowStyleMerged must always be merged
                    // with regular group by row as well as regular Selected group by row
						this.selectedGroupByRowStyleMerged.MergeWith(this.SelectedRowStyleMerged);
						this.selectedGroupByRowStyleMerged.MergeWith(this.GroupByRowStyleMerged);
					}
                }
                return this.selectedGroupByRowStyleMerged;
            }

            set 
            {
                this.selectedGroupByRowStyleMerged = value;
            }
        }
        #endregion SelectedGroupByRowStyleDefault

		#region SelectedRowStyleDefault
		
        internal GridItemStyle selectedRowStyleDefault = null;
        private GridItemStyle selectedRowStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_SelectedRowStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle SelectedRowStyleDefault 
        {
            get 
            {
                if (this.selectedRowStyleDefault == null)
                    this.selectedRowStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.selectedRowStyleDefault;
            }

            set 
            {
                this.selectedRowStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle SelectedRowStyleMerged
        {
            // Combines the selected-row default with RowStyleMerged; it is in turn the parent of
            // the selected header and selected group-by merged styles.
            get 
            {
                if (this.selectedRowStyleMerged == null)
                {
                    this.selectedRowStyleMerged = new GridItemStyle();
                    if (this.HasSelectedRowStyleDefault)
                        this.selectedRowStyleMerged.CopyFrom(this.SelectedRowStyleDefault);
                    if (MergeStyles)
                        this.selectedRowStyleMerged.MergeWith(this.RowStyleMerged);
                }
                return this.selectedRowStyleMerged;
            }

            set 
            {
                this.selectedRowStyleMerged = value;
            }
        }

		#endregion SelectedRowStyleDefault

        #endregion GridItemStyle properties (Cont'd.)

		#region ActiveRow/Cell properties

        /// <summary>
        /// Index path of the active row as read back from view state; RestoreActiveRow parses it,
        /// and an empty string means nothing to restore.
        /// </summary>
        private string serActiveRowString = "";
        internal UltraGridRow activeRow = null;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridRow ActiveRow 
        {
            // An active cell wins: its row is returned even when activeRow is also set. The
            // setters keep at most one of activeRow and activeCell non-null, but assigning null to
            // one leaves the other untouched.
            get 
            {
                if ( this.activeCell != null )
                    return this.activeCell.Row;

                return this.activeRow;
            }

            set 
            {
                this.activeRow = value;
				if(this.activeRow != null)
				{
					
					this.activeCell = null;

				}
            }
        }

        /// <summary>
        /// Index path of the active cell, row path plus column index, as read back from view state;
        /// RestoreActiveCell parses it.
        /// </summary>
        private string serActiveCellString = "";
        private UltraGridCell activeCell = null;


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridCell ActiveCell 
        {
            get 
            {

                return this.activeCell;
            }
            // Setting a non-null cell clears activeRow, so ActiveRow then reports this cell's row;
            // setting null clears only the cell.
            set 
            {
                this.activeCell = value;
				if(this.activeCell != null)
				{
                    
					this.activeRow = null;					

				}
            }
        }
		#endregion ActiveRow/Cell properties
		
		#region Behavior Property

		[LocalizedDescription("LD_UltraGridLayout_P_AllowAddNewDefault")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(AllowAddNew.No)]
		[NotifyParentProperty(true)]
		public AllowAddNew AllowAddNewDefault
		{
			get
			{ 
				// Returns AllowAddNew.No when nothing is stored.
				object tmp = this.ViewState["AllowAddNewDefault"];
					if (tmp != null)
					return (AllowAddNew)(tmp);

				return Infragistics.WebUI.UltraWebGrid.AllowAddNew.No;
			}

			set	{ this.ViewState["AllowAddNewDefault"] = value; }
		}


        [LocalizedDescription("LD_UltraGridLayout_P_AllowDeleteDefault")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowDelete.No)]
		[NotifyParentProperty(true)]
        public AllowDelete AllowDeleteDefault 
        {
            get 
            { 
				// Returns AllowDelete.No when nothing is stored; the internal allowDeleteDefault
				// field is not read here.
				object tmp = this.ViewState["AllowDeleteDefault"];
					if (tmp != null)
                    return (AllowDelete)(tmp);

                return Infragistics.WebUI.UltraWebGrid.AllowDelete.No;
            }

            set { this.ViewState["AllowDeleteDefault"] = value; }
        }


        [LocalizedDescription("LD_UltraGridLayout_P_AllowUpdateDefault")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowUpdate.No)]
		[NotifyParentProperty(true)]
        public AllowUpdate AllowUpdateDefault 
        {
            get 
            { 
				object tmp = this.ViewState["AllowUpdateDefault"];
					if (tmp != null)
                    return (AllowUpdate)(tmp);

                return Infragistics.WebUI.UltraWebGrid.AllowUpdate.No;
            }

            // While ReadOnly is anything but NotSet, Yes and RowTemplateOnly are dropped without
            // notice and the stored value is kept; No and the other values still go through.
            // Example: with ReadOnly set, assigning Yes leaves the getter returning its previous
            // value, which is No by default.
            set 
            {
                if (this.ReadOnly == ReadOnly.NotSet ||
                    (value != AllowUpdate.Yes && value != AllowUpdate.RowTemplateOnly ))
                this.ViewState["AllowUpdateDefault"] = value; 
            }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_AllowColSizingDefault")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSizing.Fixed)]
		[NotifyParentProperty(true)]
        public AllowSizing AllowColSizingDefault 
        {
            get 
            { 
				// Returns AllowSizing.Fixed when nothing is stored; RowSizingDefault below uses
				// the same fallback under its own key.
				object tmp = this.ViewState["AllowColSizingDefault"];
					if (tmp != null)
                    return (AllowSizing)(tmp);

                return Infragistics.WebUI.UltraWebGrid.AllowSizing.Fixed;
            }

            set { this.ViewState["AllowColSizingDefault"] = value; }
        }


        [LocalizedDescription("LD_UltraGridLayout_P_RowSizingDefault")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AllowSizing.Fixed)]
		[NotifyParentProperty(true)]
        public AllowSizing RowSizingDefault 
        {
            get 
            { 
				object tmp = this.ViewState["RowSizingDefault"];
					if (tmp != null)
                    return (AllowSizing)(tmp);

                return Infragistics.WebUI.UltraWebGrid.AllowSizing.Fixed;
            }

            set { this.ViewState["RowSizingDefault"] = value; }
        }
		#endregion Behavior Property
		
		#region Appearance Property
		
		
        [LocalizedDescription("LD_UltraGridLayout_P_ColWidthDefault")]
		[LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(Unit),"100px")]
        [NotifyParentProperty(true)]
        public Unit ColWidthDefault 
        {
            get 
            { 
				// new Unit(100) is a pixel unit, matching the 100px DefaultValue string, so the
				// designer treats an unset width as unchanged.
				object tmp = this.ViewState["ColWidthDefault"];
					if (tmp != null)
					return (Unit)(tmp);

                return new Unit(100);
            }

            set { this.ViewState["ColWidthDefault"] = value; }
        }



        #region HasProperty Methods

        /// <summary>
        /// These Has* properties test the backing fields directly, whereas reading the public style
        /// properties would create an empty style. SaveViewState, TrackViewState, Reset, CopyFrom
        /// and the merged-style getters depend on that difference to skip styles nobody has
        /// touched.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false )]
        public bool HasRowAlternateStyleDefault
        {
			get {return (null != this.rowAlternateStyleDefault);}
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSelectedHeaderStyleDefault
        {
			get {return (null != this.selectedHeaderStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRowSelectorStyleDefault
        {
			get {return (null != this.rowSelectorStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasEditCellStyleDefault
        {
			get {return (null != this.editCellStyleDefault);}
        }


        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFrameStyle
        {
			// frameStyle is created eagerly, so this is true unless FrameStyle was explicitly set
			// to null.
			get {return (null != this.frameStyle);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasHeaderStyleDefault
        {
			get {return (null != this.headerStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFooterStyleDefault
        {
			get {return (null != this.footerStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRowStyleDefault
        {
			get {return (null != this.rowStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRowExpAreaStyleDefault
        {
			get {return (null != this.rowExpAreaStyleDefault);}
        }

		
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSelectedRowStyleDefault
        {
			get {return (null != this.selectedRowStyleDefault);}
        }


        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGroupByRowStyleDefault
        {
			get {return (null != this.groupByRowStyleDefault);}
        }


        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSelectedGroupByRowStyleDefault
        {
			get {return (null != this.selectedGroupByRowStyleDefault);}
        }


        #endregion // HasProperty Methods
		
		#region NullTextDefault

        [LocalizedDescription("LD_UltraGridLayout_P_NullTextDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(UltraGridLayout.nullTextDefault)]
        [NotifyParentProperty(true)]
        public string NullTextDefault 
        {
            get 
            {
				// Returns nullTextDefault when nothing is stored.
				object tmp = this.ViewState[ "NullTextDefault" ];
				if ( tmp != null ) 
					return (string)(tmp);
                
                return UltraGridLayout.nullTextDefault;
            }

            set 
            {
                this.ViewState[ "NullTextDefault" ] = value;
            }
        }
		#endregion NullTextDefault

		#region RowHeightDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_RowHeightDefault")]
		[LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(Unit),"")]
        [NotifyParentProperty(true)]
        public Unit RowHeightDefault 
        {
            get 
            { 
				// Returns Unit.Empty when nothing is stored, which matches the empty DefaultValue
				// string for a Unit.
				object tmp = this.ViewState["RowHeightDefault"];
					if (tmp != null)
					return (Unit)(tmp);

                return Unit.Empty;
            }
            set
            {           
                this.ViewState["RowHeightDefault"] = value; 
            }
        }

		#endregion RowHeightDefault

		#region TableLayout Property
        
        
        [LocalizedDescription("LD_UltraGridLayout_P_TableLayout")]
		[LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(TableLayout.Auto)]
        [NotifyParentProperty(true)]
        public TableLayout TableLayout 
        {
            get 
            { 
				object tmp = this.ViewState["TableLayout"];
					if (tmp != null)
					return (TableLayout)(tmp);

                return Infragistics.WebUI.UltraWebGrid.TableLayout.Auto;
            }

            set 
            {
                // A value is stored when neither StationaryMargins nor UseFixedHeaders is active,
                // or when the value is Fixed, so once either is active only Fixed can be set. A
                // refused value is dropped; in design mode a Windows Forms message box reports it.
                if( this.StationaryMargins == StationaryMargins.No & !this.UseFixedHeaders || 
                    value == TableLayout.Fixed )
                this.ViewState["TableLayout"] = value; 
                else if (this.StationaryMargins != StationaryMargins.No || this.UseFixedHeaders)
                {
                    if (this.Grid.Page != null && 
                        this.Grid.Page.Site != null &&
                        this.Grid.Page.Site.DesignMode) 
                        System.Windows.Forms.MessageBox.Show(SR.GetString("TableLayoutFixedHeadersNoAuto"), 
                                SR.GetString("MBUltraWebGrid"), System.Windows.Forms.MessageBoxButtons.OK, 
                                System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        #endregion TableLayout Property
		
		#region Tag
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag 
        {
            get 
            { 
				// Stored in ViewState, so the tag is saved and restored with the layout's state
				// bag.
				object tmp = this.ViewState["Tag"];
					if (tmp != null)
					return tmp;

                return null;
            }

            set { this.ViewState["Tag"] = value; }
        }

		/// <summary>
		/// Dropping _viewState reverts every ViewState-backed setting to its getter default at
		/// once; a new bag is created on next access and tracks only if the layout does. Optional
		/// children are reset in place only when they exist, so nothing new is created, while
		/// GroupByBox and Pager are always reset because they exist from construction. Bands, rows,
		/// selection, Name, Grid and the merged-style caches are not touched.
		/// </summary>
		public void Reset()
		{
			this._viewState = null;
			if (this.HasActivationObject) this.ActivationObject.Reset();
			if (this.HasAddNewBox) this.AddNewBox.Reset();
			if (this.HasEditCellStyleDefault) this.EditCellStyleDefault.Reset();
			if (this.HasFooterStyleDefault) this.FooterStyleDefault.Reset();
			if (this.HasFrameStyle) this.FrameStyle.Reset();
			this.GroupByBox.Reset();
			if (this.HasGroupByRowStyleDefault) this.GroupByRowStyleDefault.Reset();
			if (this.HasHeaderStyleDefault) this.HeaderStyleDefault.Reset();
			if (this.HasImageUrls) this.ImageUrls.Reset();
			this.Pager.Reset();
			if (this.HasRowAlternateStyleDefault) this.RowAlternateStyleDefault.Reset();
			if (this.HasRowSelectorStyleDefault) this.RowSelectorStyleDefault.Reset();
			if (this.HasRowStyleDefault) this.RowStyleDefault.Reset();
			if (this.HasRowExpAreaStyleDefault) this.RowExpAreaStyleDefault.Reset();
			if (this.HasSelectedGroupByRowStyleDefault) this.SelectedGroupByRowStyleDefault.Reset();
			if (this.HasSelectedHeaderStyleDefault) this.SelectedHeaderStyleDefault.Reset();
			if (this.HasSelectedRowStyleDefault) this.SelectedRowStyleDefault.Reset();
			if (this.HasStrings) this.Strings.Reset();
			if (this.HasFixedCellStyleDefault) this.FixedCellStyleDefault.Reset();
            if (this.HasFixedHeaderStyleDefault) this.FixedHeaderStyleDefault.Reset();
			if (this.HasFixedFooterStyleDefault) this.FixedFooterStyleDefault.Reset();
		}

        #endregion Tag

		#region ViewType

        [LocalizedDescription("LD_UltraGridLayout_P_ViewType")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(ViewType.Flat)]
        [NotifyParentProperty(true)]
        public ViewType ViewType 
        {
            get 
            { 
				object tmp = this.ViewState["ViewType"];
					if (tmp != null)
					return (ViewType)(tmp);

                return Infragistics.WebUI.UltraWebGrid.ViewType.Flat;
            }

            // When ReadOnly is set, OutlookGroupBy is refused and the old value kept. Switching
            // away from OutlookGroupBy first clears IsGroupByColumn on the leading sorted columns
            // of every band; the inner loop keeps going until index 0 of SortedColumns is empty or
            // not a group-by column.
            set 
            {
                if (this.ReadOnly == ReadOnly.NotSet ||
                    (value != ViewType.OutlookGroupBy))
                {
					if (this.ViewType == ViewType.OutlookGroupBy && value != ViewType.OutlookGroupBy)
					{
						for (int i = 0; i < this.Bands.Count; i++)
						{
							while (this.Bands[i].SortedColumns.Count > 0 && 
								this.Bands[i].SortedColumns[0].IsGroupByColumn == true)
							this.Bands[i].SortedColumns[0].IsGroupByColumn = false;
						}
					}
                    this.ViewState["ViewType"] = value;
                }
            }
        }

		#endregion //ViewType

		#region RowSelectorsDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_RowSelectorsDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(RowSelectors.Yes)]
        [NotifyParentProperty(true)]
        public RowSelectors RowSelectorsDefault 
        {
            get 
            {
				// Returns RowSelectors.Yes when nothing is stored.
				object tmp = this.ViewState["RowSelectorsDefault"];
					if ( tmp != null ) 
					return ((RowSelectors)(tmp));
                
                return RowSelectors.Yes;
            }

            set 
            {
                this.ViewState[ "RowSelectorsDefault" ] = value;
            }
        }
		#endregion //RowSelectorsDefault

		#region CellClickActionDefault
        
        [LocalizedDescription("LD_UltraGridLayout_P_CellClickActionDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(CellClickAction.CellSelect)]
        [NotifyParentProperty(true)]
        public CellClickAction CellClickActionDefault 
        {
            get 
            {
				// Returns CellClickAction.CellSelect when nothing is stored.
				object tmp = this.ViewState["CellClickActionDefault"];
					if ( tmp != null ) 
					return ((CellClickAction)(tmp));
                
                return CellClickAction.CellSelect;
            }

            set 
            {
                this.ViewState[ "CellClickActionDefault" ] = value;
            }
        }
		#endregion CellClickActionDefault

		#region Grid Property
		
		/// <summary>
		/// Not set by the constructor. ImageUrls, TableLayout, AllowColumnMovingDefault, ReadOnly,
		/// LoadOnDemand and the calc members read it, several of them with a null check, and
		/// CopyFrom copies the reference rather than the grid.
		/// </summary>
		private UltraWebGrid grid = null;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraWebGrid Grid 
        {
            get { return this.grid; }
            set { this.grid = value; }
        }

		#endregion Grid Property

		#region Bottom Properties

		#region COL_FOOTERS_VISIBLE
        
        [LocalizedDescription("LD_UltraGridLayout_P_ColFootersVisibleDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(ShowMarginInfo.No)]
        [NotifyParentProperty(true)]
        public ShowMarginInfo ColFootersVisibleDefault 
        {
            get 
            {
				// Footers are hidden by default (ShowMarginInfo.No), whereas the header getter
				// below defaults to Yes.
				object tmp = this.ViewState["ColFootersVisibleDefault"];
					if ( tmp != null ) 
					return ((ShowMarginInfo)(tmp));
                
                return ShowMarginInfo.No;
            }

            set 
            {
                this.ViewState[ "ColFootersVisibleDefault" ] = value;
            }
        }
		#endregion COL_FOOTERS_VISIBLE
		
		#region COL_HEADERS_VISIBLE
		[LocalizedDescription("LD_UltraGridLayout_P_ColHeadersVisibleDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(ShowMarginInfo.Yes)]
        [NotifyParentProperty(true)]
        public ShowMarginInfo ColHeadersVisibleDefault 
        {
            get 
            {
				object tmp = this.ViewState["ColHeadersVisibleDefault"];
					if ( tmp != null ) 
					return ((ShowMarginInfo)(tmp));
                
                return ShowMarginInfo.Yes;
            }

            set 
            {
                this.ViewState[ "ColHeadersVisibleDefault" ] = value;
            }
        }
		#endregion COL_HEADERS_VISIBLE

		#endregion Bottom Properties
		
		#region Misc Public Properties

		#region Top/Left

		/// <summary>
		/// Plain fields, not kept in ViewState, so they are neither saved with view state nor
		/// cleared by Reset.
		/// </summary>
		private string position  = null;
		private string left  = null;
		private string top   = null;

        // We don't allow the user to modify these
        [Browsable(false)]
        internal string Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        [Browsable(false)]
        internal string Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        [Browsable(false)]
        internal string Top
        {
            get { return this.top; }
            set { this.top = value; }
        }
		#endregion Top/Left

		#region SelectedRows, SelectedCells, SelectedColumns 

		/// <summary>
		/// Created eagerly and linked through lo in the constructor; CopyFrom replaces all three
		/// selection collections with new instances.
		/// </summary>
		internal SelectedRowsCollection selectedRows = new SelectedRowsCollection();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectedRowsCollection SelectedRows 
        {
            get { return this.selectedRows; }
        }

		internal SelectedCellsCollection selectedCells = new SelectedCellsCollection();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectedCellsCollection SelectedCells 
        {
            get { return this.selectedCells; }
        }


		internal SelectedColsCollection selectedColumns = new SelectedColsCollection();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectedColsCollection SelectedColumns 
        {
            get { return this.selectedColumns; }
        }

		#endregion SelectedRows, SelectedCells, SelectedColumns 

		#region GroupByBox Property
		
		/// <summary>
		/// Created eagerly, so SaveViewState and TrackViewState always include it; setGroupByBox
		/// swaps the instance as is.
		/// </summary>
		private GroupByBox groupByBox = new GroupByBox();
						
        [LocalizedDescription("LD_UltraGridLayout_P_GroupByBox")]
		[LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GroupByBox GroupByBox 
        {
            get 
            { 
                return this.groupByBox;
            }
        }

		internal void setGroupByBox(GroupByBox gbb)
		{
			groupByBox = gbb;
		}

		#endregion GroupByBox Property

		#region EnableInternalRowsManagement

        [LocalizedDescription("LD_UltraGridLayout_P_EnableInternalRowsManagement")]
        [LocalizedCategory("LC_Data")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool EnableInternalRowsManagement
        {
            get 
            {
                object enableInternalRows = this.ViewState[ "EnableInternalRowsManagement" ];
                
                // Only a stored true returns true; a missing key gives false.
                return enableInternalRows != null && (bool)enableInternalRows == true;
            }
            set
            {
                this.ViewState["EnableInternalRowsManagement"] = value;
            }
        }

		#endregion //EnableInternalRowsManagement
		
		#region AllowColumnMovingDefault1

        [LocalizedDescription("LD_UltraGridLayout_P_AllowColumnMoveDefault1")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(AllowColumnMoving.None)]
        [NotifyParentProperty(true)]
        public AllowColumnMoving AllowColumnMovingDefault
        {
            get
            {
                object allowColMove = this.ViewState[ "AllowColumnMovingDefault" ];
				
				if(allowColMove != null)
				{
					return ((AllowColumnMoving)(allowColMove));
				}

				return AllowColumnMoving.None;
			}
                
            set
            {   
                // OnClient is ignored when a grid is attached and its Browser is not Xml; with no
                // grid attached it is stored regardless, so this check only applies once Grid has
                // been set.
                if (value == AllowColumnMoving.OnClient && this.Grid != null && 
                        this.Grid.Browser != BrowserLevel.Xml )
                    return;
                this.ViewState[ "AllowColumnMovingDefault" ] = value;
            }
        }
		#endregion //AllowColumnMovingDefault1		

		#region HeaderClickActionDefault

        [LocalizedDescription("LD_UltraGridLayout_P_HeaderClickActionDefault")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(HeaderClickAction), "Select")]
        [NotifyParentProperty(true)]
        public HeaderClickAction HeaderClickActionDefault
        {
            get
            {
                // Returns HeaderClickAction.Select when nothing is stored, matching the
                // DefaultValue that names Select.
                object headerClickAction = this.ViewState[ "HeaderClickActionDefault" ];
				
				if(headerClickAction != null)
				{
					return ((HeaderClickAction)(headerClickAction));
				}

				return HeaderClickAction.Select;
			}
                
            set
            {
                this.ViewState[ "HeaderClickActionDefault" ] = value;
            }
        }
		#endregion //HeaderClickActionDefault		
		
		
		
		
		#region AddNewBox
        
		private AddNewBox addNewBox = null;

        [LocalizedDescription("LD_UltraGridLayout_P_AddNewBox")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public AddNewBox AddNewBox 
        {
            // Created on first read, tracked at once if the layout tracks, and linked back through
            // lo; the ReadOnly setter and CopyFrom read this getter, so both can create the
            // object.
            get
            {
                if (this.addNewBox == null)
                {
                    this.addNewBox = new AddNewBox();
                    if (this.IsTrackingViewState)
                        ((IStateManager)this.addNewBox).TrackViewState();
                    this.addNewBox.lo = this;
                }
                return this.addNewBox;
            }
        }

		/// <summary>
		/// Swaps the instance as is; the getter only links lo for objects it creates itself.
		/// </summary>
		internal void setAddNewBox(AddNewBox anb)
		{
			this.addNewBox = anb;
		}

		#endregion AddNewBox
		
		
		#region ActivationObject
		private ActivationObject activationObject = null;
				
        [LocalizedDescription("LD_UltraGridLayout_P_ActivationObject")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ActivationObject ActivationObject 
        {
            // Created on first read and tracked at once if the layout tracks; CopyFrom always
            // reads this getter, so a copied layout always has one.
            get
            {
                if (this.activationObject == null)
                {
                    this.activationObject = new ActivationObject();
                    if (this.IsTrackingViewState)
                        ((IStateManager)this.activationObject).TrackViewState();
                }
                return this.activationObject;
            }
        }

		internal void setActivationObject(ActivationObject ao)
		{
			this.activationObject = ao;
		}

		#endregion //ActivationObject


		#region HasAddNewBox

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAddNewBox
        {
            get 
            {
				return (null != this.addNewBox);
            }
        }
		#endregion //HasAddNewBox


		#region HasActivationObject

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasActivationObject
        {
            get 
            {
				return (null != this.activationObject);
            }
        }
		#endregion HasActivationObject


		#region CompactRendering
        [LocalizedDescription("LD_UltraGridLayout_P_CompactRendering")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool CompactRendering 
        {
            get 
            {
				// A missing key and a stored true both read as true, so compact rendering is on
				// unless explicitly turned off.
				object tmp = this.ViewState[ "CompactRendering" ];
					if ( ( tmp == null ) || ( (bool)(tmp) ) )
                    return true;
                
                return false;
            }

            set 
            {
                this.ViewState[ "CompactRendering" ] = value;
            }
        }
		#endregion //CompactRendering

		#region DefaultCentury

        [LocalizedDescription("LD_UltraGridLayout_P_DefaultCentury")]
        [Category("Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(1900)]
        [NotifyParentProperty(true)]
        public int DefaultCentury
        {
            get
            {
				object tmp = this.ViewState[ "DefaultCentury" ];
					if ( tmp != null ) 
					return ((int)(tmp));
                
                return 1900;
                }
			set 
			{
				// Only non-negative multiples of 100 are stored; anything else is ignored without
				// notice. Example: 1950 gives 1950/100*100 = 1900, which differs, so it is
				// dropped; 2000 passes and is stored; -100 fails the sign test.
				if(value < 0 || (value/100*100 != value))return;
				this.ViewState[ "DefaultCentury" ] = value;
			}
		}

		#endregion //DefaultCentury

		#region StationaryMargins

        [LocalizedDescription("LD_UltraGridLayout_P_StationaryView")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(StationaryMargins.No)]
        [NotifyParentProperty(true)]
        public StationaryMargins StationaryMargins
        {
            get
            {
                object tmp = this.ViewState[ "StationaryMargins" ];
                if ( tmp != null ) return ( (StationaryMargins)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.StationaryMargins.No;
            }

            set 
            {
                // The value is stored before TableLayout is assigned, so the TableLayout setter
                // already sees the new margins; any value other than No forces TableLayout to
                // Fixed. Setting No afterwards does not restore the earlier TableLayout.
                this.ViewState[ "StationaryMargins" ] = value;
                if( value != StationaryMargins.No )
                    this.TableLayout = TableLayout.Fixed;
            }
        }
		#endregion //StationaryMargins


		#region ReadOnly

        [LocalizedDescription("LD_UltraGridLayout_P_ReadOnly")]
        [LocalizedCategory("LC_Data")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(ReadOnly.NotSet)]
        [NotifyParentProperty(true)]
        public ReadOnly ReadOnly
        {
            get
            {
                object tmp = this.ViewState[ "ReadOnly" ];
                if ( tmp != null ) return ( (ReadOnly)(tmp) );

                return ReadOnly.NotSet;
            }

            // Any value other than NotSet cascades: an Xml grid browser becomes Auto, LoadOnDemand
            // returns to NotSet, OutlookGroupBy turns into Hierarchical, layout updates of Yes or
            // RowTemplateOnly become No, the AddNewBox is hidden, and band and column updates of
            // Yes or RowTemplateOnly become NotSet. The value is stored first, so the guarded
            // setters called here already see ReadOnly as set and accept these downgrades.
            set 
            {
                this.ViewState[ "ReadOnly" ] = value;
                if (value != Infragistics.WebUI.UltraWebGrid.ReadOnly.NotSet) 
		        {
                    // Set browser to auto, if it was set to xml.
                    if (this.Grid != null && this.Grid.Browser == BrowserLevel.Xml)
			        {
                        this.Grid.Browser = BrowserLevel.Auto;
			        }

                    if (this.LoadOnDemand != Infragistics.WebUI.UltraWebGrid.LoadOnDemand.NotSet)
                    {
                        this.LoadOnDemand = Infragistics.WebUI.UltraWebGrid.LoadOnDemand.NotSet;
                    }

                    if (this.ViewType == Infragistics.WebUI.UltraWebGrid.ViewType.OutlookGroupBy)
                    {
                        this.ViewType = Infragistics.WebUI.UltraWebGrid.ViewType.Hierarchical;
                    }

                    if (this.AllowUpdateDefault == AllowUpdate.Yes ||
                        this.AllowUpdateDefault == AllowUpdate.RowTemplateOnly)
                    {
                        this.AllowUpdateDefault = AllowUpdate.No;
                    }
                    
                    // Reading AddNewBox creates it if it did not exist, so setting ReadOnly always
                    // leaves an AddNewBox object behind.
                    if (this.AddNewBox.Hidden != true)
                    {
                        this.AddNewBox.Hidden = true;
                    }

                    // Bands and their columns are reset to NotSet rather than No; only update
                    // settings equal to Yes or RowTemplateOnly are changed.
                    for(int i=0;i<this.Bands.Count;i++)
                    {
                        if (this.Bands[i].AllowUpdate == AllowUpdate.Yes ||
                            this.Bands[i].AllowUpdate == AllowUpdate.RowTemplateOnly)
                        {
                            this.Bands[i].AllowUpdate = AllowUpdate.NotSet;
                        }

                        for(int n=0; n < this.Bands[i].Columns.Count; n++)
                        {
                            if (this.Bands[i].Columns[n].AllowUpdate == AllowUpdate.Yes ||
                                this.Bands[i].Columns[n].AllowUpdate == AllowUpdate.RowTemplateOnly)
                            {
                                this.Bands[i].Columns[n].AllowUpdate = AllowUpdate.NotSet;
                            }
                        }
                    }
                }
            }
        }

		#endregion //ReadOnly

		#region BorderCollapseDefault
        [LocalizedDescription("LD_UltraGridLayout_P_BorderCollapseDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
		[NotifyParentProperty(true)]
        [DefaultValue(BorderCollapse.Collapse)]
        public BorderCollapse BorderCollapseDefault
        {
            get 
            {
                object tmp = this.ViewState[ "BorderCollapseDefault" ];
				if ( tmp != null ) return ( (BorderCollapse)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.BorderCollapse.Collapse;
            }

            set 
            {
                // While UseFixedHeaders is on, Separate is stored whatever value is assigned; only
                // with fixed headers off does the given value go through.
                if(this.UseFixedHeaders)
                    this.ViewState[ "BorderCollapseDefault" ] = BorderCollapse.Separate;
                else
                    this.ViewState[ "BorderCollapseDefault" ] = value;
            }
        }
		#endregion //BorderCollapseDefault

		#region RowExpAreaStyleDefault 
		internal GridItemStyle rowExpAreaStyleDefault = null;
        private GridItemStyle rowExpAreaStyleMerged = null;

        [LocalizedDescription("LD_UltraGridLayout_P_RowExpAreaStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle RowExpAreaStyleDefault 
        {
            get 
            {
                if (this.rowExpAreaStyleDefault == null)
                    this.rowExpAreaStyleDefault = new GridItemStyle(this.IsTrackingViewState);
                    
                return this.rowExpAreaStyleDefault;
            }

            set 
            {
                this.rowExpAreaStyleDefault = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle RowExpAreaStyleMerged
        {
            // Copies the row expansion area default, then with MergeStyles on passes MergeWith the
            // names background and padding from HeaderStyleMerged.
            get 
            {
                if (this.rowExpAreaStyleMerged == null)
                {
                    this.rowExpAreaStyleMerged = new GridItemStyle();
                    if (this.HasRowExpAreaStyleDefault)
                        this.rowExpAreaStyleMerged.CopyFrom(this.RowExpAreaStyleDefault);
                    if (MergeStyles)
						this.rowExpAreaStyleMerged.MergeWith(this.HeaderStyleMerged, "background;padding");
                }
                return this.rowExpAreaStyleMerged;
            }

            set 
            {
                this.rowExpAreaStyleMerged = value;
            }
        }
		#endregion //RowExpAreaStyleDefault 
		
	


		#region AutoGenerateColumns

        [LocalizedDescription("LD_UltraGridLayout_P_AutoGenerateColumns")]
        [LocalizedCategory("LC_Data")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool AutoGenerateColumns 
        {
            get 
            {
                object autoGenerateColumns = this.ViewState[ "AutoGenerateColumns" ];

                // A missing key reads as true, so columns are generated unless this is explicitly
                // set to false.
                if (autoGenerateColumns == null)
                    return true;
                else
                    return (bool)autoGenerateColumns;
            }

            set 
            {
                this.ViewState[ "AutoGenerateColumns" ] = value;
            }
        }

		#endregion //AutoGenerateColumns


		#region LoadOnDemand

        [LocalizedDescription("LD_UltraGridLayout_P_LoadOnDemand")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(Infragistics.WebUI.UltraWebGrid.LoadOnDemand.NotSet)]
        [NotifyParentProperty(true)]
        public LoadOnDemand LoadOnDemand
        {
            get
            {
                object tmp = this.ViewState[ "LoadOnDemand" ];
				if ( tmp != null ) return ( (LoadOnDemand)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.LoadOnDemand.NotSet;
            }

            // With ReadOnly set, only NotSet is accepted. Xml is refused when an attached grid's
            // Browser is not Xml, and accepting Xml turns Pager.AllowPaging off. Example: with
            // ReadOnly NotSet, an Xml grid and paging on, assigning Xml stores Xml and leaves
            // AllowPaging false.
            set 
            {
                if (this.ReadOnly == ReadOnly.NotSet ||
                         (value == LoadOnDemand.NotSet))
                {
                    if (value == LoadOnDemand.Xml && (this.Grid != null) && 
                        this.Grid.Browser != BrowserLevel.Xml)
                    {
                        return;
                    }

                    if (value == LoadOnDemand.Xml && this.Pager != null && this.Pager.AllowPaging == true)
                    {
                        this.Pager.AllowPaging = false;
                    }

                    this.ViewState[ "LoadOnDemand" ] = value;
                }
            }
        }

		#endregion //LoadOnDemand


		#region ScrollBar

        [LocalizedDescription("LD_UltraGridLayout_P_ScrollBar")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(Infragistics.WebUI.UltraWebGrid.ScrollBar.Auto)]
        [NotifyParentProperty(true)]
        public ScrollBar ScrollBar
        {
            get
            {
                // Returns ScrollBar.Auto when nothing is stored.
                object tmp = this.ViewState[ "ScrollBar" ];
				if ( tmp != null ) return ( (ScrollBar)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.ScrollBar.Auto;
            }

            set 
            {
                this.ViewState[ "ScrollBar" ] = value;
            }
        }

		#endregion //ScrollBar


		#region ScrollBarView

        [LocalizedDescription("LD_UltraGridLayout_P_ScrollBarView")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(ScrollBarView.Both)]
        [NotifyParentProperty(true)]
        public ScrollBarView ScrollBarView
        {
            get
            {
                // Returns ScrollBarView.Both when nothing is stored.
                object tmp = this.ViewState[ "ScrollBarView" ];
				if ( tmp != null ) return ( (ScrollBarView)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.ScrollBarView.Both;
            }

            set 
            {
                this.ViewState[ "ScrollBarView" ] = value;
            }
        }

		#endregion //ScrollBarView
		
		
		#region NoDataMessage

        [LocalizedDescription("LD_UltraGridLayout_P_NoDataMessage")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(UltraGridLayout.noDataMessage)]
        [NotifyParentProperty(true)]
        public string NoDataMessage 
        {
            get 
            {

				// Falls back to the noDataMessage constant; the constructor may already have
				// stored a different value from resources.
				object tmp = this.ViewState["NoDataMessage"];
					if ( tmp != null ) 
					return (string)(tmp);
                
                return UltraGridLayout.noDataMessage;
            }

            set 
            {
                this.ViewState[ "NoDataMessage" ] = value;
            }
        }

        #endregion //NoDataMessage


		#region Strings
        private Strings strings = null;

        [LocalizedDescription("LD_UltraGridLayout_P_Strings")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Strings Strings 
        {
            // Created on first read, linked back through lo and tracked at once if the layout
            // tracks; HasStrings lets state handling skip it otherwise.
            get
            {
                if (this.strings == null)
                {
                    this.strings = new Strings();
                    this.strings.lo = this;
                    if (this.IsTrackingViewState)
                        ((IStateManager)this.strings).TrackViewState();
                }
                return this.strings;
            }
            set
            {
                this.strings = value;
            }
        }
        
        
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasStrings 
        {
            get 
            { 
                return ( this.strings != null );
            }
        }
        #endregion //Strings
		
		#region Section508Compliant

        [LocalizedDescription("LD_UltraGridLayout_P_Section508Compliant")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool Section508Compliant
        {
            get
            {
                // Only a stored true returns true; a missing key or false gives false.
                object tmp = this.ViewState[ "Section508Compliant" ];
					if ( (tmp != null) &&
						 ((bool)tmp) )
                    return true;
                
                return false;
            }

            set 
            {
                this.ViewState[ "Section508Compliant" ] = value;
            }
        }
		
		#endregion Section508Compliant

         #region Section508Complaint (Obselete) NAS05v2.3

        /// <summary>
        /// Alias that reads and writes Section508Compliant, so both names share one ViewState key.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(false)]
        public bool Section508Complaint
        {
            get 
            { 
                return this.Section508Compliant;
            }
            set
            {
                this.Section508Compliant = value;
            }
        }

        #endregion //Section508Complaint

		#region TabDirection

        [LocalizedDescription("LD_UltraGridLayout_P_TabDirection")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(Infragistics.WebUI.UltraWebGrid.TabDirection.LeftToRight)]
        [NotifyParentProperty(true)]
        public TabDirection TabDirection
        {
            get
            {
                // Returns TabDirection.LeftToRight when nothing is stored.
                object tmp = this.ViewState[ "TabDirection" ];
				if ( tmp != null ) return ( (TabDirection)(tmp) );

                return Infragistics.WebUI.UltraWebGrid.TabDirection.LeftToRight;
            }

            set 
            {
                this.ViewState[ "TabDirection" ] = value;
            }
        }
		#endregion //TabDirection


		#region StateChanges

        private StateChanges stateChanges = null;
        
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StateChanges StateChanges 
        {
            // Created on first read and not tracked, not saved in view state and not cleared by
            // Reset.
            get 
            {
                if (stateChanges == null)
                    stateChanges = new StateChanges();                
                
                return stateChanges;
            }
        }
		
		#endregion //StateChanges


		#region scrollTop/Left Prop
        /// <summary>
        /// Plain fields outside ViewState, so scroll positions are not saved with the layout's view
        /// state.
        /// </summary>
        internal int scrollLeft = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollLeft
        {
            get { return this.scrollLeft; }
            set { this.scrollLeft = value; }
        }

        internal int scrollTop = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollTop
        {
            get { return this.scrollTop; }
            set { this.scrollTop = value; }
        }

		#endregion scrollTop/Left Prop

        #region FixedColumns Support
        #region UseFixedHeaders
        [LocalizedDescription("LD_UltraGridLayout_P_UseFixedHeaders")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool UseFixedHeaders
        {
            get
            {
                object fixedHeader = this.ViewState[ "UseFixedHeaders" ];
					if ( fixedHeader != null ) 
					return (bool)fixedHeader;
                
                return false;
            }

            // The flag is stored first, then turning it on forces TableLayout to Fixed and
            // BorderCollapseDefault to Separate, and resets any band whose BorderCollapse is
            // Collapse to NotSet. Turning it off changes nothing else; the earlier layout and
            // collapse values are not restored.
            set 
            {
                this.ViewState[ "UseFixedHeaders" ] = value;
                if(value == true)
                {
                    if(this.TableLayout != TableLayout.Fixed)
                        this.TableLayout = TableLayout.Fixed;

                    if (this.BorderCollapseDefault != BorderCollapse.Separate)
						this.BorderCollapseDefault = BorderCollapse.Separate;

					for (int i=0; i < this.Bands.Count; i++ )
					{
						if (this.Bands[i].BorderCollapse == BorderCollapse.Collapse)
							this.Bands[i].BorderCollapse = BorderCollapse.NotSet;
					}
                }
            }
        }
        #endregion UseFixedHeaders

        #region FixedHeaderIndicatorDefault
        [LocalizedDescription("LD_UltraGridLayout_P_FixedHeaderIndicatorDefault")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
		[NotifyParentProperty(true)]
        [DefaultValue(FixedHeaderIndicator.None)]
        public FixedHeaderIndicator FixedHeaderIndicatorDefault
        {
            get 
            {
                object fhitemp = this.ViewState[ "FixedHeaderIndicatorDefault" ];
				// Returns FixedHeaderIndicator.None when nothing is stored.
				if ( fhitemp != null ) return ( (FixedHeaderIndicator)(fhitemp) );

                return Infragistics.WebUI.UltraWebGrid.FixedHeaderIndicator.None
                    ;
            }

            set 
            {
                this.ViewState[ "FixedHeaderIndicatorDefault" ] = value;
            }
        }
        #endregion FixedHeaderIndicatorDefault

        #region FixedCellStyleDefault
        internal GridItemStyle fixedCellStyleDefault = null;

        [LocalizedDescription("LD_UltraGridLayout_P_FixedCellStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [Browsable( true )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [NotifyParentProperty( true )]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [DefaultValue( null )]
        public GridItemStyle FixedCellStyleDefault 
        {
            // Returns null instead of creating a style when the field is null and
            // allowStyleCreation is false, so callers of this getter must handle null in that
            // case.
            get 
            {
                if ( this.fixedCellStyleDefault == null && allowStyleCreation )
                    this.fixedCellStyleDefault = new GridItemStyle( this.IsTrackingViewState );
                    
                return this.fixedCellStyleDefault;
            }

            set 
            {
                this.fixedCellStyleDefault = value;
            }
        }
        private GridItemStyle fixedCellStyleMerged = null;
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle FixedCellStyleMerged
        {
            // Copies the fixed cell default if it exists and, with MergeStyles on, merges
            // RowStyleMerged, so fixed cells inherit from the regular row chain.
            get 
            {
                if ( this.fixedCellStyleMerged == null )
                {
                    this.fixedCellStyleMerged = new GridItemStyle();
                    if ( this.HasFixedCellStyleDefault )
                        this.fixedCellStyleMerged.CopyFrom( this.FixedCellStyleDefault );
                    if ( MergeStyles )
                        this.fixedCellStyleMerged.MergeWith( this.RowStyleMerged );
                }
                return this.fixedCellStyleMerged;
            }
            set 
            {
                this.fixedCellStyleMerged = value;
            }
        }
        #endregion FixedCellStyleDefault
        
        #region FixedHeaderStyleDefault
        internal GridItemStyle fixedHeaderStyleDefault = null;

        [LocalizedDescription("LD_UltraGridLayout_P_FixedHeaderStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [Browsable( true )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [NotifyParentProperty( true )]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [DefaultValue( null )]
        public GridItemStyle FixedHeaderStyleDefault 
        {
            get 
            {
                // Same allowStyleCreation rule as FixedCellStyleDefault: may return null.
                if ( this.fixedHeaderStyleDefault == null && allowStyleCreation )
                    this.fixedHeaderStyleDefault = new GridItemStyle( this.IsTrackingViewState );
                    
                return this.fixedHeaderStyleDefault;
            }

            set 
            {
                this.fixedHeaderStyleDefault = value;
            }
        }

        private GridItemStyle fixedHeaderStyleMerged = null;
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle FixedHeaderStyleMerged
        {
            // Copies the fixed header default and merges HeaderStyleMerged; it is the parent of
            // FixedFooterStyleMerged.
            get 
            {
                if ( this.fixedHeaderStyleMerged == null )
                {
                    this.fixedHeaderStyleMerged = new GridItemStyle();
                    if ( this.HasFixedHeaderStyleDefault )
                        this.fixedHeaderStyleMerged.CopyFrom( this.FixedHeaderStyleDefault );
                    if ( MergeStyles )
                        this.fixedHeaderStyleMerged.MergeWith( this.HeaderStyleMerged );
                }
                return this.fixedHeaderStyleMerged;
            }
            set 
            {
                this.fixedHeaderStyleMerged = value;
            }
        }
        #endregion FixedHeaderStyleDefault
        #region FixedFooterStyleDefault
        internal GridItemStyle fixedFooterStyleDefault = null;

        [LocalizedDescription("LD_UltraGridLayout_P_FixedFooterStyleDefault")]
        [LocalizedCategory("LC_Styles")]
        [Browsable( true )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [NotifyParentProperty( true )]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [DefaultValue( null )]
        public GridItemStyle FixedFooterStyleDefault 
        {
            get 
            {
                // Same allowStyleCreation rule as the other fixed styles: may return null.
                if ( this.fixedFooterStyleDefault == null && allowStyleCreation )
                    this.fixedFooterStyleDefault = new GridItemStyle( this.IsTrackingViewState );
                    
                return this.fixedFooterStyleDefault;
            }

            set 
            {
                this.fixedFooterStyleDefault = value;
            }
        }

        private GridItemStyle fixedFooterStyleMerged = null;
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle FixedFooterStyleMerged
        {
            // Fixed footers inherit from the fixed header merged style rather than from the
            // regular footer, so the chain runs row, header, fixed header, fixed footer.
            get 
            {
                if ( this.fixedFooterStyleMerged == null )
                {
                    this.fixedFooterStyleMerged = new GridItemStyle();
                    if ( this.HasFixedFooterStyleDefault )
                        this.fixedFooterStyleMerged.CopyFrom( this.FixedFooterStyleDefault );
                    if( MergeStyles )
                        this.fixedFooterStyleMerged.MergeWith( this.FixedHeaderStyleMerged );
                }
                return this.fixedFooterStyleMerged;
            }
            set 
            {
                this.fixedFooterStyleMerged = value;
            }
        }
        #endregion FixedFooterStyleDefault

        #region HasFixedStyle Properties
        /// <summary>
        /// These test the fields without going through the getters, which matters here because the
        /// getters may also return null when allowStyleCreation is false.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFixedCellStyleDefault
        {
			get {return (null != this.fixedCellStyleDefault);}
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFixedHeaderStyleDefault
        {
			get {return (null != this.fixedHeaderStyleDefault);}
        }

        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFixedFooterStyleDefault
        {
			get {return (null != this.fixedFooterStyleDefault);}
        }
        #endregion HasFixedStyle Properties
			
        #region FixedColumnScrollType
        [LocalizedDescription("LD_UltraGridLayout_P_FixedColumnScrollType")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(FixedColumnScrollType.Pixel)]
        [NotifyParentProperty(true)]
        public FixedColumnScrollType FixedColumnScrollType
        {
            get
            {
                // Returns FixedColumnScrollType.Pixel when nothing is stored.
                object fixedColumnScrollType = this.ViewState[ "FixedColumnScrollType" ];
					if ( fixedColumnScrollType != null ) 
					return ((FixedColumnScrollType)(fixedColumnScrollType));
                
                return Infragistics.WebUI.UltraWebGrid.FixedColumnScrollType.Pixel;
            }

            set 
            {
                this.ViewState[ "FixedColumnScrollType" ] = value;
            }
        }
        #endregion FixedColumnScrollType
        #endregion FixedColumns Support

		#endregion Misc Public Properties

		#endregion Appearance Property

        #endregion public properties
        #endregion Properties

		#region UltraGridLayout Methods
        /// <summary>
        /// Every LoadLayout overload ends in the XmlTextReader overload; the no-flag forms pass
        /// true for styles, behaviors, columns and data.
        /// </summary>
        public void LoadLayout( string xmlString )
        {
			this.LoadLayout( xmlString, true, true, true, true );
        }

        public void LoadLayout( string xmlString, bool bReadStyles, bool bReadBehaviors, bool bReadColumns, bool bReadData )
        {
            // The string is parsed as XML document content, not as a file name or URL; clearing
            // XmlResolver keeps the reader from fetching external resources the document refers
            // to.
            System.Xml.XmlTextReader xmlReader = new XmlTextReader(xmlString, XmlNodeType.Document, null);
            xmlReader.XmlResolver = null;
            this.LoadLayout( xmlReader, bReadStyles, bReadBehaviors, bReadColumns, bReadData );
            xmlReader.Close();
        }

        public void LoadLayout( System.Xml.XmlTextReader xmlReader )
        {
            this.LoadLayout( xmlReader, true, true, true, true );
        }

        /// <summary>
        /// A new XmlRead does the actual reading into this layout, honoring the four flags.
        /// </summary>
        public void LoadLayout( System.Xml.XmlTextReader xmlReader, bool bReadStyles, bool bReadBehaviors, bool bReadColumns, bool bReadData )
        {
            XmlRead read = new XmlRead();
			read.LoadLayout( this, xmlReader, bReadStyles, bReadBehaviors, bReadColumns, bReadData );
        }

        public void SaveLayout( string filename )
        {
			this.SaveLayout( filename, true, true, true, true );
        }

        /// <summary>
        /// The file at the given path is created or overwritten by XmlTextWriter; a null encoding
        /// makes the writer use UTF-8.
        /// </summary>
        public void SaveLayout( string filename, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
        {
            XmlTextWriter xmlWriter = new XmlTextWriter(filename, null);
            this.SaveLayout( xmlWriter, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);
            xmlWriter.Close();
        }

        public string SaveLayout()
        {
			return this.SaveLayout( true, true, true, true );
        }

        /// <summary>
        /// Builds the XML in memory: the writer chain is flushed so every byte reaches the
        /// MemoryStream, the stream is rewound to the start, and the whole content is read back as
        /// one string. The StreamWriter writes UTF-8 by default, which the StreamReader reads back.
        /// </summary>
        public string SaveLayout( bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
        {
		 	System.IO.Stream strm = null;
			System.IO.StreamWriter stm = null;
			System.IO.StreamReader  sr = null;   
			System.Xml.XmlTextWriter tw = null;
			strm = new System.IO.MemoryStream();
			stm = new System.IO.StreamWriter(strm);

			tw = new System.Xml.XmlTextWriter(stm);

            this.SaveLayout (tw, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);
            ((System.Xml.XmlWriter)(tw)).Flush();

			strm.Seek(0, SeekOrigin.Begin);
	     
			sr = new System.IO.StreamReader(strm);
			String xmlString = sr.ReadToEnd();
			((System.Xml.XmlWriter)(tw)).Close();
			strm.Close();
			return xmlString;
        }

        public void SaveLayout( System.Xml.XmlTextWriter xmlWriter )
        {
			this.SaveLayout( xmlWriter, true, true, true, true );
        }

        /// <summary>
        /// A new XmlWrite does the actual writing of this layout, honoring the four flags.
        /// </summary>
        public void SaveLayout( System.Xml.XmlTextWriter xmlWriter, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
        {
            XmlWrite write = new XmlWrite();
			write.SaveLayout( this, xmlWriter, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData );
        }
		#endregion UltraGridLayout Methods

		#region Object methods

		public override string ToString()
		{
			// Returns an empty string instead of the type name, so property grids and debug output
			// show nothing for the layout.
			return "";
		}

		/// <summary>
		/// Allows you to make a clone of an existing object of this type
		/// </summary>
		/// <returns>a copy of this layout</returns>
		public UltraGridLayout Clone()
		{
			UltraGridLayout ugl = new UltraGridLayout();
			ugl.CopyFrom(this);
			return ugl;
		}


		/// <summary>
		/// Copies the settings, bands, rows, selection and active item
		/// of another layout into this one.
		/// </summary>
		/// <param name="passin">UltraGridLayout to copy</param>
		public UltraGridLayout CopyFrom(UltraGridLayout passin)
		{
			// Copying onto itself is skipped. Otherwise values go through the public setters, so
			// their rules apply to the copy; AllowUpdateDefault and ViewType are assigned before
			// ReadOnly and are therefore checked against this layout's ReadOnly at that moment,
			// after which ReadOnly's own cascade runs.
			if(passin == this) return this;

			// The grid is shared by reference, so both layouts point at the same grid.
			this.Grid = passin.Grid;
			// ActivationObject, ClientSideEvents, ImageUrls and Strings are read through their
			// getters on both sides, so copying creates them in the source and in the target if
			// they are absent.
			this.ActivationObject.CopyFrom(passin.ActivationObject);
			// Optional styles and the AddNewBox follow one pattern: clear this layout's existing
			// object, then copy from the source only when the source has one, so the source's
			// empty getters are never triggered.
			if (this.HasAddNewBox) this.AddNewBox.Reset();
			if (passin.HasAddNewBox) this.AddNewBox.CopyFrom(passin.AddNewBox);
			this.AllowAddNewDefault = passin.AllowAddNewDefault;
			this.AllowColSizingDefault = passin.AllowColSizingDefault;
			this.AllowDeleteDefault = passin.AllowDeleteDefault;
			this.AllowSortingDefault = passin.AllowSortingDefault;
			this.AllowUpdateDefault = passin.AllowUpdateDefault;
			this.CellClickActionDefault = passin.CellClickActionDefault;
			this.CellPaddingDefault = passin.CellPaddingDefault;
			this.CellSpacingDefault = passin.CellSpacingDefault;
			this.ClientSideEvents.CopyFrom(passin.ClientSideEvents);
			this.ColFootersVisibleDefault = passin.ColFootersVisibleDefault;
			this.ColHeadersVisibleDefault = passin.ColHeadersVisibleDefault;
			this.ColWidthDefault = passin.ColWidthDefault;
			if (this.HasEditCellStyleDefault) this.EditCellStyleDefault.Reset();
			if (passin.HasEditCellStyleDefault) this.EditCellStyleDefault.CopyFrom(passin.EditCellStyleDefault);
			this.EnableInternalRowsManagement = passin.EnableInternalRowsManagement;
			this.AllowColumnMovingDefault = passin.AllowColumnMovingDefault;
			this.ExpandableDefault = passin.ExpandableDefault;
			if (this.HasFooterStyleDefault) this.FooterStyleDefault.Reset();
			if (passin.HasFooterStyleDefault) this.FooterStyleDefault.CopyFrom(passin.FooterStyleDefault);
			if (this.HasFrameStyle) this.FrameStyle.Reset();
			if (passin.HasFrameStyle) this.FrameStyle.CopyFrom(passin.FrameStyle);
			this.GridLinesDefault = passin.GridLinesDefault;
			this.GroupByBox.CopyFrom(passin.GroupByBox);
			this.GroupByRowDescriptionMaskDefault = passin.GroupByRowDescriptionMaskDefault;
			if (this.HasGroupByRowStyleDefault) this.GroupByRowStyleDefault.Reset();
			if (passin.HasGroupByRowStyleDefault) this.GroupByRowStyleDefault.CopyFrom(passin.GroupByRowStyleDefault);
			this.HeaderClickActionDefault = passin.HeaderClickActionDefault;
			if (this.HasHeaderStyleDefault) this.HeaderStyleDefault.Reset();
			if (passin.HasHeaderStyleDefault) this.HeaderStyleDefault.CopyFrom(passin.HeaderStyleDefault);
			this.ImageUrls.CopyFrom(passin.ImageUrls);
			this.IndentationDefault = passin.IndentationDefault;
			this.JavaScriptFileName = passin.JavaScriptFileName;
			this.JavaScriptFileNameCommon = passin.JavaScriptFileNameCommon;
			this.MergeStyles = passin.MergeStyles;
			this.NullTextDefault = passin.NullTextDefault;
			this.Pager.CopyFrom(passin.Pager);
			if (this.HasRowAlternateStyleDefault) this.RowAlternateStyleDefault.Reset();
			if (passin.HasRowAlternateStyleDefault) this.RowAlternateStyleDefault.CopyFrom(passin.RowAlternateStyleDefault);
			this.RowHeightDefault = passin.RowHeightDefault;
			this.RowSelectorsDefault = passin.RowSelectorsDefault;
			if (this.HasRowSelectorStyleDefault) this.RowSelectorStyleDefault.Reset();
			if (passin.HasRowSelectorStyleDefault) this.RowSelectorStyleDefault.CopyFrom(passin.RowSelectorStyleDefault);
			this.RowSizingDefault = passin.RowSizingDefault;
			if (this.HasRowStyleDefault) this.RowStyleDefault.Reset();
			if (this.HasRowExpAreaStyleDefault) this.RowExpAreaStyleDefault.Reset();
			if (passin.HasRowStyleDefault) this.RowStyleDefault.CopyFrom(passin.RowStyleDefault);
			if (this.HasSelectedGroupByRowStyleDefault) this.SelectedGroupByRowStyleDefault.Reset();
			if (passin.HasSelectedGroupByRowStyleDefault) this.SelectedGroupByRowStyleDefault.CopyFrom(passin.SelectedGroupByRowStyleDefault);
			if (this.HasSelectedHeaderStyleDefault) this.SelectedHeaderStyleDefault.Reset();
			if (passin.HasSelectedHeaderStyleDefault) this.SelectedHeaderStyleDefault.CopyFrom(passin.SelectedHeaderStyleDefault);
			if (this.HasSelectedRowStyleDefault) this.SelectedRowStyleDefault.Reset();
			if (passin.HasSelectedRowStyleDefault) this.SelectedRowStyleDefault.CopyFrom(passin.SelectedRowStyleDefault);
			this.SelectTypeCellDefault = passin.SelectTypeCellDefault;
			this.SelectTypeColDefault = passin.SelectTypeColDefault;
			this.SelectTypeRowDefault = passin.SelectTypeRowDefault;
			// TableLayout is copied before StationaryMargins and UseFixedHeaders, whose setters
			// force Fixed when active, so the copied value can end up replaced by Fixed.
			this.TableLayout = passin.TableLayout;
			this.ViewType = passin.ViewType;
			this.StationaryMargins = passin.StationaryMargins;
			this.CompactRendering = passin.CompactRendering;
			// The ReadOnly cascade walks this layout's bands as they are before the band copy
			// below.
			this.ReadOnly = passin.ReadOnly;
			this.BorderCollapseDefault = passin.BorderCollapseDefault;
			this.AutoGenerateColumns = passin.AutoGenerateColumns;
			// Assigned after ReadOnly, so when ReadOnly is set only NotSet gets through here.
			this.LoadOnDemand = passin.LoadOnDemand;
			this.ScrollBar = passin.ScrollBar;
			this.ScrollBarView = passin.ScrollBarView;
			this.NoDataMessage = passin.NoDataMessage;
			this.Strings.CopyFrom(passin.Strings);
			if (this.HasFixedCellStyleDefault) this.FixedCellStyleDefault.Reset();
			if (passin.HasFixedCellStyleDefault) this.FixedCellStyleDefault.CopyFrom(passin.FixedCellStyleDefault);
			if (this.HasFixedHeaderStyleDefault) this.FixedHeaderStyleDefault.Reset();
			if (passin.HasFixedHeaderStyleDefault) this.FixedHeaderStyleDefault.CopyFrom(passin.FixedHeaderStyleDefault);
			if (this.HasFixedFooterStyleDefault) this.FixedFooterStyleDefault.Reset();
			if (passin.HasFixedFooterStyleDefault) this.FixedFooterStyleDefault.CopyFrom(passin.FixedFooterStyleDefault);
			this.FixedHeaderIndicatorDefault = passin.FixedHeaderIndicatorDefault;
			this.FixedColumnScrollType = passin.FixedColumnScrollType;
			this.UseFixedHeaders = passin.UseFixedHeaders;
            
			// Bands are rebuilt from scratch, one new band per source band created with the
			// current tracking flag and filled by CopyFrom, so band indexes match the source one
			// to one.
			this.bands = new BandsCollection();
			this.bands.lo = this;
			for (int i = 0, l=passin.Bands.Count; i<l;i++)
			{
				this.Bands.Add (new UltraGridBand (this.IsTrackingViewState));
				this.Bands[i].CopyFrom(passin.Bands[i]);
			}
			// Rows are rebuilt under the first copied band, which requires passin to have at least
			// one band because Bands[0] is read without a check.
			this.rows = new RowsCollection(this.IsTrackingViewState);
			this.rows.Band = this.Bands[0];
			for(int i = 0, l = passin.Rows.Count; i< l; i++) 
			{
				this.Rows.Add(new UltraGridRow (this.IsTrackingViewState), true, false);
				this.Rows[i].CopyFrom(passin.Rows[i]);
			}

			this.selectedCells = new SelectedCellsCollection();
			for(int i = 0, l = passin.SelectedCells.Count; i<l; i++) 
			{
				// First, get the hierarchical information about the row of the cell.
				//
				int levelCount = 1; // the row itself is counted too, so start the counter at 1
				UltraGridCell cell = passin.SelectedCells[i];
				UltraGridRow row = cell.Row;
				while (row.ParentRow != null)
				{
					row = row.ParentRow;
					++levelCount;
				}
				
				// Then get the indexes of each row in that row's hierarchy so we
				// can step through the levels and get the reference to the row
				// through the collections.
				
				int[] levelIndexes = new int[levelCount];

				// The second pass fills levelIndexes from the end backwards, so index 0 ends up as
				// the top-level row. Example: a cell in row Index 3 whose parent is top-level row
				// Index 1 gives levelCount 2 and levelIndexes [1, 3], so the walk reads
				// this.Rows[1], then its Rows[3].
				row = cell.Row;
				levelIndexes[--levelCount] = row.Index;
				while (row.ParentRow != null)
				{
					row = row.ParentRow;
					levelIndexes[--levelCount] = row.Index;
				}

				RowsCollection pRows = this.Rows;
				
				// Now step down through the rows and get the correct reference.
				
				for(int j = 0; j < levelIndexes.Length; j++)
				{
					// This relies on the copied rows having the same nesting and order as the
					// source, which the row copy above provides.
					row = pRows[(int)levelIndexes[j]];
					pRows = row.Rows;
				}
				
				// The cell is taken from the copied row's Cells at the position that
				// passin.SelectedCells.index returns for the source cell.
				this.SelectedCells.Add(row.Cells[passin.SelectedCells.index(cell)]);

			}
			
			this.selectedColumns = new SelectedColsCollection();
			for(int i = 0, l = passin.SelectedColumns.Count; i<l; i++) 
			{
				// Columns are matched by band index and column index, which line up because bands
				// were copied one to one.
				this.SelectedColumns.Add(this.Bands[passin.SelectedColumns[i].Band.Index].Columns[passin.SelectedColumns[i].Index]);
			}
			
			this.selectedRows = new SelectedRowsCollection();
			for(int i = 0, l = passin.SelectedRows.Count; i<l; i++) 
			{
				// we can't use just the index of the row - we need to figure out the level architecture
				int levelCount = 1; // the row itself is counted too, so start the counter at 1

				// Same two-pass path building as for selected cells: count the levels, fill the
				// indexes from the deepest row upward, then walk down through this layout's rows.
				UltraGridRow row = passin.SelectedRows[i];
				while (row.ParentRow != null)
				{
					row = row.ParentRow;
					++levelCount;
				}
				int[] levelIndexes = new int[levelCount];

				row = passin.SelectedRows[i];
				levelIndexes[--levelCount] = row.Index;
				while (row.ParentRow != null)
				{
					row = row.ParentRow;
					levelIndexes[--levelCount] = row.Index;
				}
				
				RowsCollection pRows = this.Rows;
				for (int j = 0; j < levelIndexes.Length; j++)
				{
					row = pRows[(int)levelIndexes[j]];
					pRows = row.Rows;
				}

				this.SelectedRows.Add(row);
			}

            
            // ActiveCell is checked first because passin.ActiveRow would also return the active
            // cell's row; restoring through the ActiveCell setter clears activeRow here as well.
            if (passin.ActiveCell != null)
            {
              // we can't use just the index of the row - we need to figure out the level architecture
                int levelCount = 1; // the row itself is counted too, so start the counter at 1

                UltraGridRow row = passin.ActiveCell.Row;
                while (row.ParentRow != null)
                {
                    row = row.ParentRow;
                    ++levelCount;
                }
                int[] levelIndexes = new int[levelCount];

                row = passin.ActiveCell.Row;
                levelIndexes[--levelCount] = row.Index;
                while (row.ParentRow != null)
                {
                    row = row.ParentRow;
                    levelIndexes[--levelCount] = row.Index;
                }


                RowsCollection pRows = this.Rows;
                for (int j = 0; j < levelIndexes.Length; j++)
                {
                    row = pRows[(int)levelIndexes[j]];
                    pRows = row.Rows;
                }
                // The active cell is matched by its column index within the found row.
                this.ActiveCell = row.Cells[passin.ActiveCell.Column.Index];
            }
            else if (passin.ActiveRow != null)
            {
                // we can't use just the index of the row - we need to figure out the level architecture
                int levelCount = 1; // the row itself is counted too, so start the counter at 1

                UltraGridRow row = passin.ActiveRow;
                while (row.ParentRow != null)
                {
                    row = row.ParentRow;
                    ++levelCount;
                }
                int[] levelIndexes = new int[levelCount];

                row = passin.ActiveRow;
                levelIndexes[--levelCount] = row.Index;
                while (row.ParentRow != null)
                {
                    row = row.ParentRow;
                    levelIndexes[--levelCount] = row.Index;
                }

                RowsCollection pRows = this.Rows;
                for (int j = 0; j < levelIndexes.Length; j++)
                {
                    row = pRows[(int)levelIndexes[j]];
                    pRows = row.Rows;
                }
                // Assigning through the ActiveRow setter clears any active cell on this layout.
                this.ActiveRow = row;
            }
			
			return this;
		}

		/// <summary>
		/// Turns the saved index path back into a row: the first character is dropped, the rest is
		/// split on underscores, and each number indexes one level deeper. Example: a tail of 2_0_5
		/// resolves to Rows[2], then its Rows[0], then that row's Rows[5]. If a row on the way has
		/// no child rows the walk stops and that ancestor becomes active.
		/// </summary>
		internal void RestoreActiveRow()
		{
			if (serActiveRowString.Length > 0)
			{
				string indices = serActiveRowString.Substring(1);
				string[] levels = indices.Split((char) '_');
				UltraGridRow row = this.Rows[int.Parse(levels[0])];
				
				for (int i = 1; i < levels.Length && row != null; i++)
				{
					if (row.HasChildRows == false)
					{
						break;
					}

					row = row.Rows[int.Parse(levels[i])];
				}

				if (row != null)
				{
					this.ActiveRow = row;
				}
			}
		}

		/// <summary>
		/// Same path format, except that the last number is a column index, matching the row path
		/// plus underscore plus column string that SaveViewState writes. Example: a tail of 1_4_2
		/// walks to Rows[1].Rows[4] and activates its Cells[2]; if a row on the way has no
		/// children, the cell is taken from that shallower row.
		/// </summary>
		internal void RestoreActiveCell()
		{
			if (serActiveCellString.Length > 0)
			{
				string indices = serActiveCellString.Substring(1);
				string[] levels = indices.Split((char) '_');
				UltraGridRow row = this.Rows[int.Parse(levels[0])];
				
				for (int i = 1; i < levels.Length - 1 && row != null; i++)
				{
					if (row.HasChildRows == false)
					{
						break;
					}

					row = row.Rows[int.Parse(levels[i])];
					
				}

				if (row != null)
				{
					this.ActiveCell = row.Cells[int.Parse(levels[levels.Length - 1])];
				}
			}
		}
		
		/// <summary>
		/// True for IE5, Net6 and Net7; since browser starts as IE5 this returns true until Browser
		/// is changed.
		/// </summary>
		internal bool IsMiddleLevelBrowser()
		{           
			if (this.Browser == BrowserTarget.IE5 ||
				this.Browser == BrowserTarget.Net6 ||
				this.Browser == BrowserTarget.Net7)
			{
				return true;
			}

			return false;
		}

		internal bool IsNetscapeUpLevelBrowser()
		{
			return false;
		}
		
		/// <summary>
		/// True for Net4, Net6 and Net7 only.
		/// </summary>
		internal bool IsNetscape()
		{
			if(this.Browser == BrowserTarget.Net6 ||
				this.Browser ==	BrowserTarget.Net4 ||
				this.Browser == BrowserTarget.Net7)
			{
				return true;
			}

			return false;

		}



		private BrowserTarget browser = BrowserTarget.IE5;


		#endregion Object methods
		
		#region IStateManager interface
        
        /// <summary>
        /// Internal read-write flag behind the explicit IStateManager.IsTrackingViewState; only
        /// TrackViewState and direct assignment change it.
        /// </summary>
        internal bool IsTrackingViewState
        {
            get 
            {
                return this.isTrackingViewState;
            }
            set 
            {
                this.isTrackingViewState = value;
            }
        }

        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual StateBag ViewState
        {
            // Created on first read with StateBag(false), so keys are case-sensitive; if the
            // layout already tracks, the bag starts tracking at once, so values set afterwards
            // count as changes and are saved.
            get
            {
                if (null == this._viewState)
                {
                    this._viewState = new StateBag(false);

                    if (this.IsTrackingViewState)
                        ((IStateManager)this._viewState).TrackViewState();
                }
                return this._viewState;
            }
        }

        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return this.IsTrackingViewState;
            }
        }

        /// <summary>
        /// Expects the exact 26-slot array that SaveViewState produces; any other length throws
        /// ArgumentException, so a slot added to one method must be added to the other at the same
        /// index. Null slots are skipped, and each non-null slot is loaded through the public
        /// getter, which creates the style or object first if needed.
        /// </summary>
        void IStateManager.LoadViewState( object savedState )
        {
            object[] viewStates = null;

            // A null saved state leaves every current value as it is.
            if ( null == savedState  ) return;

            viewStates = (object[])savedState;

            if (viewStates.Length != 26)
                throw new ArgumentException("Invalid ViewState");

            // Slot 0 is loaded first so the serActiveCellString and serActiveRowString entries
            // read at the end are available.
            if (viewStates[0] != null)
                ((IStateManager)this.ViewState).LoadViewState(viewStates[0]);

            if (viewStates[1] != null)
                ((IStateManager)(this.FrameStyle)).LoadViewState(viewStates[1]);
            if (viewStates[2] != null)
                ((IStateManager)(this.RowAlternateStyleDefault)).LoadViewState(viewStates[2]);
            if (viewStates[3] != null)
                ((IStateManager)(this.EditCellStyleDefault)).LoadViewState(viewStates[3]);
            if (viewStates[4] != null)
                ((IStateManager)(this.FooterStyleDefault)).LoadViewState(viewStates[4]);
            if (viewStates[5] != null)
                ((IStateManager)(this.HeaderStyleDefault)).LoadViewState(viewStates[5]);
            if (viewStates[6] != null)
                ((IStateManager)(this.RowSelectorStyleDefault)).LoadViewState(viewStates[6]);
            if (viewStates[7] != null)
                ((IStateManager)(this.SelectedHeaderStyleDefault)).LoadViewState(viewStates[7]);
            if (viewStates[8] != null)
                ((IStateManager)(this.RowStyleDefault)).LoadViewState(viewStates[8]);
            if (viewStates[9] != null)
                ((IStateManager)(this.GroupByRowStyleDefault)).LoadViewState(viewStates[9]);
            if (viewStates[10] != null)
                ((IStateManager)(this.SelectedGroupByRowStyleDefault)).LoadViewState(viewStates[10]);
            if (viewStates[11] != null)
                ((IStateManager)(this.SelectedRowStyleDefault)).LoadViewState(viewStates[11]);
            if (viewStates[12] != null)
                ((IStateManager)(this.RowExpAreaStyleDefault)).LoadViewState(viewStates[12]);
            if (viewStates[13] != null)
                ((IStateManager)(this.SelectedRows)).LoadViewState(viewStates[13]);
            if (viewStates[14] != null)
                ((IStateManager)(this.SelectedCells)).LoadViewState(viewStates[14]);
            if (viewStates[15] != null)
                ((IStateManager)(this.SelectedColumns)).LoadViewState(viewStates[15]);
            if (viewStates[16] != null)
                ((IStateManager)this.GroupByBox).LoadViewState(viewStates[16]);
            if (viewStates[17] != null)
                ((IStateManager)this.AddNewBox).LoadViewState(viewStates[17]);
            if (viewStates[18] != null)
                ((IStateManager)this.ActivationObject).LoadViewState(viewStates[18]);
            if (viewStates[19] != null)
                ((IStateManager)this.Pager).LoadViewState(viewStates[19]);
            // Bands load before Rows, so the Rows getter used for slot 21 can attach Bands[0] if
            // the rows have no band.
            if (viewStates[20] != null)
                ((IStateManager)(this.Bands)).LoadViewState(viewStates[20]);
            if (viewStates[21] != null)
                ((IStateManager)(this.Rows)).LoadViewState(viewStates[21]);

            if (viewStates[22] != null)
                ((IStateManager)this.ImageUrls).LoadViewState(viewStates[22]);

            if (viewStates[23] != null)
                ((IStateManager)this.ClientSideEvents).LoadViewState(viewStates[23]);
            if (viewStates[24] != null)
                ((IStateManager)this.Strings).LoadViewState(viewStates[24]);
            if (viewStates[25] != null)
                ((IStateManager)(this.FormulaErrorStyleDefault)).LoadViewState(viewStates[25]);


			// Only the path strings are restored here; turning them back into references is left
			// to RestoreActiveRow and RestoreActiveCell, which need the rows to be present.
			if (this.ViewState["serActiveCellString"] != null)
				serActiveCellString = (string)this.ViewState["serActiveCellString"];
			if (this.ViewState["serActiveRowString"] != null)
				serActiveRowString = (string)this.ViewState["serActiveRowString"];
		}

		/// <summary>
		/// Records the active cell and active row as path strings in the bag before slot 0 is
		/// saved, so they travel with the other settings. Optional children are saved only when
		/// they exist or hold items, leaving their slots null otherwise, and the whole result is
		/// null when every slot is null.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			object[] viewState = new object[26];

			if (this.ActiveCell != null && this.ActiveCell.Row != null && this.ActiveCell.Column != null)
			{
				// The cell path is the row path from GetRowLevel(true), an underscore and the
				// column index, the format RestoreActiveCell splits apart.
				this.ViewState["serActiveCellString"] = GridRendererBase.concat(new StringBuilder(), 
						this.ActiveCell.Row.GetRowLevel( true), "_", this.ActiveCell.Column.Index.ToString());
			}
			else
			{
				// Replaces any earlier path with null, which the null check in LoadViewState then
				// skips, so a stale active cell is not restored.
				this.ViewState["serActiveCellString"] = null;
			}

			if (this.ActiveRow != null)
			{
				this.ViewState["serActiveRowString"] = this.ActiveRow.GetRowLevel( true);
			}
			else
			{
				this.ViewState["serActiveRowString"] = null;
			}
			
			if (this._viewState != null)
				viewState[0] = ((IStateManager)this._viewState).SaveViewState();
			if (this.HasFrameStyle)
				viewState[1] = ((IStateManager)this.FrameStyle).SaveViewState();
			if (this.HasRowAlternateStyleDefault)
				viewState[2] = ((IStateManager)this.RowAlternateStyleDefault).SaveViewState();
			if (this.HasEditCellStyleDefault)
				viewState[3] = ((IStateManager)this.EditCellStyleDefault).SaveViewState();
			if (this.HasFooterStyleDefault)
				viewState[4] = ((IStateManager)this.FooterStyleDefault).SaveViewState();
			if (this.HasHeaderStyleDefault)
				viewState[5] = ((IStateManager)this.HeaderStyleDefault).SaveViewState();
			if (this.HasRowSelectorStyleDefault)
				viewState[6] = ((IStateManager)this.RowSelectorStyleDefault).SaveViewState();
			if (this.HasSelectedHeaderStyleDefault)
				viewState[7] = ((IStateManager)this.SelectedHeaderStyleDefault).SaveViewState();
			if (this.HasRowStyleDefault)
				viewState[8] = ((IStateManager)this.RowStyleDefault).SaveViewState();
			if (this.HasGroupByRowStyleDefault)
				viewState[9] = ((IStateManager)this.GroupByRowStyleDefault).SaveViewState();
			if (this.HasSelectedGroupByRowStyleDefault)
				viewState[10] = ((IStateManager)this.SelectedGroupByRowStyleDefault).SaveViewState();
			if (this.HasSelectedRowStyleDefault)
				viewState[11] = ((IStateManager)this.SelectedRowStyleDefault).SaveViewState();
			if (this.HasRowExpAreaStyleDefault)
				viewState[12] = ((IStateManager)this.RowExpAreaStyleDefault).SaveViewState();

			// Selection collections are saved only when they hold items; an empty selection leaves
			// its slot null.
			if (this.SelectedRows.Count > 0)
				viewState[13] = ((IStateManager)this.SelectedRows).SaveViewState();
			if (this.SelectedCells.Count > 0)
				viewState[14] = ((IStateManager)this.SelectedCells).SaveViewState();
			if (this.SelectedColumns.Count > 0)
				viewState[15] = ((IStateManager)this.SelectedColumns).SaveViewState();
			if (this.GroupByBox != null)
				viewState[16] = ((IStateManager)this.GroupByBox).SaveViewState();
			if (this.HasAddNewBox)
				viewState[17] = ((IStateManager)this.AddNewBox).SaveViewState();
			if (this.HasActivationObject)
				viewState[18] = ((IStateManager)this.ActivationObject).SaveViewState();
			if (this.Pager != null)
				viewState[19] = ((IStateManager)this.Pager).SaveViewState();

			if (this.Bands.Count > 0)
				viewState[20] = ((IStateManager)this.Bands).SaveViewState();
            // Rows are left out when LoadOnDemand is Xml or when there are no rows.
            if (this.LoadOnDemand != LoadOnDemand.Xml && this.Rows.Count > 0)
                viewState[21] = ((IStateManager)this.Rows).SaveViewState();
            if (this.HasImageUrls)
                viewState[22] = ((IStateManager)this.ImageUrls).SaveViewState();
			if (this.HasClientSideEvents)
                viewState[23] = ((IStateManager)this.ClientSideEvents).SaveViewState();

            if (this.HasStrings)
                viewState[24] = ((IStateManager)this.Strings).SaveViewState();

            if (this.HasFormulaErrorStyleDefault)
                viewState[25] = ((IStateManager)this.FormulaErrorStyleDefault).SaveViewState();
			
			// Any single non-null slot is enough to return the whole array; otherwise null is
			// returned.
			for (int i = 0; i < viewState.Length; i++)
			{
				if (viewState[i] != null)
					return viewState;
			}

			return null;
		}

		/// <summary>
		/// The flag is raised first so anything created lazily from now on starts tracking at
		/// creation; existing children switch to tracking now. Selection collections, GroupByBox,
		/// Pager, Bands and Rows are included whenever non-null, while optional styles and objects
		/// are tracked only if they already exist.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			this.IsTrackingViewState = true;
            
			if (this._viewState != null)
				((IStateManager)this._viewState).TrackViewState();
            
			if (this.HasFrameStyle)
				((IStateManager)this.FrameStyle).TrackViewState();
			if (this.HasRowAlternateStyleDefault)
				((IStateManager)this.RowAlternateStyleDefault).TrackViewState();
			if (this.HasEditCellStyleDefault)
				((IStateManager)this.EditCellStyleDefault).TrackViewState();
			if (this.HasFooterStyleDefault)
				((IStateManager)this.FooterStyleDefault).TrackViewState();
			if (this.HasHeaderStyleDefault)
				((IStateManager)this.HeaderStyleDefault).TrackViewState();
			if (this.HasRowSelectorStyleDefault)
				((IStateManager)this.RowSelectorStyleDefault).TrackViewState();
			if (this.HasSelectedHeaderStyleDefault)
				((IStateManager)this.SelectedHeaderStyleDefault).TrackViewState();
			if (this.HasRowStyleDefault)
				((IStateManager)this.RowStyleDefault).TrackViewState();
			if (this.HasGroupByRowStyleDefault)
				((IStateManager)this.GroupByRowStyleDefault).TrackViewState();
			if (this.HasSelectedGroupByRowStyleDefault)
				((IStateManager)this.SelectedGroupByRowStyleDefault).TrackViewState();
			if (this.HasSelectedRowStyleDefault)
				((IStateManager)this.SelectedRowStyleDefault).TrackViewState();
			if (this.HasRowExpAreaStyleDefault)
				((IStateManager)this.RowExpAreaStyleDefault).TrackViewState();
			if (this.SelectedRows != null)
				((IStateManager)this.SelectedRows).TrackViewState();
			if (this.SelectedCells != null)
				((IStateManager)this.SelectedCells).TrackViewState();
			if (this.SelectedColumns != null)
				((IStateManager)this.SelectedColumns).TrackViewState();
			if (this.GroupByBox != null)
				((IStateManager)this.GroupByBox).TrackViewState();
			if (this.HasAddNewBox)
				((IStateManager)this.AddNewBox).TrackViewState();
			if (this.HasActivationObject)
				((IStateManager)this.ActivationObject).TrackViewState();
			if (this.Pager != null)
				((IStateManager)this.Pager).TrackViewState();

			if (this.Bands != null)
				((IStateManager)this.Bands).TrackViewState();
            // Reading Rows here can attach Bands[0] as a side effect.
            if (this.Rows != null)
                ((IStateManager)this.Rows).TrackViewState();
            if (this.HasImageUrls)
                ((IStateManager)this.ImageUrls).TrackViewState();
			if (this.HasClientSideEvents)
                ((IStateManager)this.ClientSideEvents).TrackViewState();
            if (this.HasStrings)
                ((IStateManager)this.Strings).TrackViewState();

            if (this.HasFormulaErrorStyleDefault)
                ((IStateManager)this.FormulaErrorStyleDefault).TrackViewState();
		}

		

		#endregion IStateManager interface
		
		#region ISupportPresetSerialization Interface
        System.Xml.XmlDocument Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument
		{
            get 
            {
				return null;
            }
        }

		#endregion ISupportPresetSerialization Interface
		#region ALL


        #region UltraCalc
        #region Property



		[LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyleDefault")]
        [LocalizedCategory("LC_Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public GridItemStyle FormulaErrorStyleDefault
        {
            // Created on first read with the current tracking flag and kept in formulaErrorStyle;
            // its view state uses slot 25.
            get { return this.formulaErrorStyle ?? (this.formulaErrorStyle = new GridItemStyle(this.IsTrackingViewState)); }
            set { this.formulaErrorStyle = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFormulaErrorStyleDefault
        {
            get { return this.formulaErrorStyle != null; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GridItemStyle FormulaErrorStyleDefaultResolved
        {
            // Returns the default style itself, so reading it creates that style just as
            // FormulaErrorStyleDefault does.
            get
            {
				return this.FormulaErrorStyleDefault;
            }
        }

        #endregion Property


        #region GroupByColumnRegistry

        /// <summary>
        /// A SortedList ordered by GroupByColumnComparer, keyed by column with an int reference
        /// count as value. The field is assigned before the pre-population walk, so
        /// RegisterGroupByColumn, which reads this getter, gets the list under construction instead
        /// of starting the walk again.
        /// </summary>
        internal IDictionary GroupByColumnRegistry
        {
            get
            {
				if (this.groupByColumns == null)
				{
					this.groupByColumns = new SortedList(new GroupByColumnComparer());
					//Pre-populate the groupByColumns list with the group-by columns of the Rows collection
					PrePopulateGroupByColumns(this.Rows, 0);
				}

				return this.groupByColumns;
            }
        }

		private SortedList groupByColumns;

        /// <summary>
        /// Orders columns by band index first and, within one band, by their position in that
        /// band's SortedColumns. Example: column A in band 0 against column B in band 1 gives -1,
        /// so A sorts first; two columns of one band at sorted positions 2 and 0 compare as 1.
        /// </summary>
        private class GroupByColumnComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                UltraGridColumn c1 = x as UltraGridColumn;
                UltraGridColumn c2 = y as UltraGridColumn;
                // Reference equality returns 0 first, so the same column never reaches the band
                // lookups.
                if (c1 == c2)
                {
                    return 0;
                }
                UltraGridBand b1 = c1.Band;
                UltraGridBand b2 = c2.Band;
                if (b2 == b1)
                {
                    SortedColsCollection sc = b2.SortedColumns;
                    return sc.IndexOf(c1).CompareTo(sc.IndexOf(c2));
                }
                else
                {
                    return (b2.Index >= b1.Index) ? -1 : 1;
                }
            }
        }

		/// <summary>
		/// Pre-populate the 'groupByColumns' List with result set of a recursive pass on rows...
		/// </summary>
		/// <param name="rows">Rows collection to traverse</param>
		private void PrePopulateGroupByColumns( RowsCollection rows, int i)
		{
			if (i>=rows.Count)
				return;
			
			//If the current row is a group-by row, then register the group-by column...
			if (rows[i] is GroupByRow)
			{
				GroupByRow row = rows[i] as GroupByRow;
				UltraGridColumn col = row.Column;
				if (col != null && ! groupByColumns.Contains(col))
					RegisterGroupByColumn(col);
			}
			
			//Perform similar check on child-rows
			if (rows[i].HasChildRows)
				PrePopulateGroupByColumns(rows[i].Rows, 0);
			
			//Proceed to the next row...
			PrePopulateGroupByColumns(rows, i+1);
		}

        #endregion GroupByColumnRegistry

        #region Multi-Level-GroupBy



        /// <summary>
        /// Returns the column after the given one in registry order, or null at the end. An
        /// unregistered column gives IndexOfKey -1, so i becomes 0 and fails the i &gt;= 1 test. It
        /// reads groupByColumns directly, so the registry must already have been built through
        /// GroupByColumnRegistry.
        /// </summary>
        internal UltraGridColumn NextGroupByColumn(UltraGridColumn currentGroupByColumn)
        {
            int i = groupByColumns.IndexOfKey(currentGroupByColumn) + 1;
            if (i >= 1 && i < groupByColumns.Count)
            {
                return (UltraGridColumn)groupByColumns.GetKeyList()[i];
            }
            return null;
        }

        /// <summary>
        /// Among the band's columns that are registered, returns the one with the lowest registry
        /// position, or null when none is registered. Example: if the band's columns sit at
        /// positions 3 and 1, the one at 1 is returned. Reading GroupByColumnRegistry builds the
        /// registry if needed.
        /// </summary>
        internal UltraGridColumn FirstGroupByColumn(UltraGridBand currentBand)
        {
            UltraGridColumn retval = null;
            int minLoc = int.MaxValue;
            SortedList gadict = this.GroupByColumnRegistry as SortedList;
            
            foreach (UltraGridColumn c in currentBand.Columns)
            {
                int i = gadict.IndexOfKey(c);
                if (-1 != i && i < minLoc)
                {
                    minLoc = i;
                    retval = c;
                }
            }
            return retval;
        }

        /// <summary>
        /// Mirror of FirstGroupByColumn: keeps the highest registry position, starting from
        /// int.MinValue so any registered column replaces the null result.
        /// </summary>
        internal UltraGridColumn LastGroupByColumn(UltraGridBand currentBand)
        {
            UltraGridColumn retval = null;
            int maxLoc = int.MinValue;
            SortedList gadict = this.GroupByColumnRegistry as SortedList;
            foreach (UltraGridColumn c in currentBand.Columns)
            {
                int i = gadict.IndexOfKey(c);
                if (-1 != i && i > maxLoc)
                {
                    maxLoc = i;
                    retval = c;
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the column before the given one, or null. The first column gives -1 and an
        /// unregistered one gives -2, and both fail the i &gt;= 0 test.
        /// </summary>
        internal UltraGridColumn PrevGroupByColumn(UltraGridColumn currentGroupByColumn)
        {
            int i = groupByColumns.IndexOfKey(currentGroupByColumn) - 1;
            if (i >= 0)
            {
                return (UltraGridColumn)groupByColumns.GetKeyList()[i];
            }
            return null;
        }

        /// <summary>
        /// Reads through GroupByColumnRegistry, so the first call builds and pre-populates the
        /// registry.
        /// </summary>
        internal bool IsGroupKnown(UltraGridColumn groupedColumn)
        {
            return GroupByColumnRegistry.Contains(groupedColumn);
        }

        /// <summary>
        /// Keeps a reference count per column: the first registration stores 1 and each further one
        /// adds 1. Example: registering a column twice leaves 2, and UnRegisterGroupByColumn must
        /// then run twice before the column leaves the registry.
        /// </summary>
        internal void RegisterGroupByColumn(UltraGridColumn groupedColumn)
        {
            IDictionary gbcolreg = this.GroupByColumnRegistry;
            
            object oCnt = gbcolreg[groupedColumn];
            gbcolreg[groupedColumn] = (oCnt == null) ? 1 : 1 + (int)oCnt;
        }

        /// <summary>
        /// Decrements the count and removes the entry when it would reach 0; an unregistered column
        /// is ignored. Example: a count of 1 becomes 0, so the column is removed and Next, Prev,
        /// First and Last no longer see it.
        /// </summary>
        internal void UnRegisterGroupByColumn(UltraGridColumn ungroupedColumn)
        {   
            IDictionary gbcolreg = this.GroupByColumnRegistry;
            
            object oCnt = gbcolreg[ungroupedColumn];
            if (oCnt != null)
            {
                int Cnt = (int)oCnt - 1;
				if (Cnt > 0)
				{
                    gbcolreg[ungroupedColumn] = Cnt;
                }
                else
                {
                    gbcolreg.Remove (ungroupedColumn);
                }
            }
        }

        #endregion  Multi-Level-GroupBy

        #region ALL
        /// <summary>
        /// Created on first read and cached; RecreateCalcReference clears it so the next read
        /// builds a new one.
        /// </summary>
        internal Infragistics.WebUI.UltraWebGrid.UltraCalc.GridReference CalcReference
        {
            get
            {
                if ( this.calcReference == null )
                {
                    this.calcReference = new Infragistics.WebUI.UltraWebGrid.UltraCalc.GridReference( this );
                }

                return this.calcReference;
            }
        }

        internal bool HasCalcReference
        {
            get
            {
                return ( null != this.calcReference );
            }
        }

        /// <summary>
        /// Suspends notifications only if they were not already suspended, clears the cached
        /// reference, resets every band's calc reference, and resumes only when this call did the
        /// suspending, so a caller's own suspension stays in effect.
        /// </summary>
        internal void RecreateCalcReference()
        {
            bool suspended = this.CalcManagerNotificationsSuspended;
            if ( ! suspended )
                this.SuspendCalcManagerNotifications();

            this.calcReference = null;


			// We need to recreate all band references.
			//
			foreach (UltraGridBand band in this.Bands)
				band.ResetCalcReference();


			if ( ! suspended )
                this.ResumeCalcManagerNotifications();
        }

        internal Infragistics.WebUI.CalcEngine.IUltraCalcManager CalcManager
        {
            get
            {
                // Null when no grid is attached; otherwise whatever the grid reports as its calc
                // manager.
                if ( null == this.grid )
                    return null;

                return this.grid.CalcManager;
            }
        }
        /// <summary>
        /// Nested calls are counted; only the first one, when the counter goes from 0 to 1,
        /// unregisters the grid from the calc manager.
        /// </summary>
        internal void SuspendCalcManagerNotifications()
        {
            bool wasSuspended = this.CalcManagerNotificationsSuspended;
            this.calcManagerNotificationsSuspended_Counter++;

            if ( ! wasSuspended && null != this.Grid )
                this.Grid.UnRegisterFromCalcManager();
        }
        /// <summary>
        /// Does nothing when not suspended. Each call takes one off the counter, flags
        /// allBandRefsInvalid when a band had a lastKey but now has no Key, and re-registers the
        /// grid only once the counter is back at 0. Example: suspend twice and resume once leaves
        /// the counter at 1 and the grid unregistered; the second resume registers it again.
        /// </summary>
        internal void ResumeCalcManagerNotifications()
        {
            if ( this.CalcManagerNotificationsSuspended )
            {
                this.calcManagerNotificationsSuspended_Counter--;

                if ( null != this.Grid )
                    for( int i = 0, count = this.Grid.Bands.Count; i < count; i++ )
                    {
                        UltraGridBand band = this.grid.Bands[i];
                        if ( band.lastKey != null && band.lastKey.Length > 0 && ( band.Key == null || band.Key.Length == 0 ) )
							this.allBandRefsInvalid = true;
                    }

                if ( ! this.CalcManagerNotificationsSuspended && null != this.Grid )
                    this.grid.RegisterWithCalcManager();
            }
        }
        internal bool CalcManagerNotificationsSuspended
        {
            get
            {
                // True while the suspension counter is above 0.
                return 0 < this.calcManagerNotificationsSuspended_Counter;
            }
        }

        /// <summary>
        /// Raises the counter directly instead of calling SuspendCalcManagerNotifications, so the
        /// grid is neither unregistered here nor re-registered at the end. Each column's formula,
        /// and its footer's formula when present, is re-added to the calc network against
        /// oldCalcManager; the finally block restores the counter even on an early return or an
        /// exception.
        /// </summary>
        internal void RehookWithCalcManager( Infragistics.WebUI.CalcEngine.IUltraCalcManager oldCalcManager )
        {
            this.calcManagerNotificationsSuspended_Counter++;
            try
            { 
                BandsCollection bands = this.bands;
                if ( null == bands )
                    return;
            
                foreach ( UltraGridBand band in bands )
                {
                    if ( null == band )
                        continue;

                    foreach ( UltraGridColumn column in band.Columns )
                    {
                        if ( null == column )
                            continue;

                        column.FormulaHolder.ReAddReferenceToCalcNetwork( oldCalcManager );

                        if ( column.HasFooter )
                        {
                            ColumnFooter footer = column.Footer;
                            footer.FormulaHolder.ReAddReferenceToCalcNetwork( oldCalcManager );
                        }
                    }
                }
            }
            finally
            {
                this.calcManagerNotificationsSuspended_Counter--;
            }
        }



        private Infragistics.WebUI.UltraWebGrid.UltraCalc.GridReference calcReference = null;
        /// <summary>
        /// Nesting depth of suspensions; Suspend, Resume and RehookWithCalcManager change it and
        /// CalcManagerNotificationsSuspended tests it.
        /// </summary>
        private int calcManagerNotificationsSuspended_Counter = 0;

        /// <summary>
        /// Set to true by ResumeCalcManagerNotifications when a band lost its key; no shown code
        /// sets it back to false.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal bool allBandRefsInvalid = false;

        #endregion

        #endregion UltraCalc

        #region FormulaErrorStyleDefault

		/// <summary>
		/// Backing field for FormulaErrorStyleDefault; stays null until that getter is read, which
		/// HasFormulaErrorStyleDefault relies on.
		/// </summary>
		private GridItemStyle formulaErrorStyle = null;
		private GridItemStyle formulaErrorStyleMerged = null;

		#endregion FormulaErrorStyleDefault
		#endregion ALL

    }


}
