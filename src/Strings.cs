/*
 * Holds the grid's user-facing texts in two kinds of property. Seven of them (AddNewPrompt through
 * PagerPrevText) store nothing here and forward to the layout in lo; they return null and drop
 * writes until lo is set. The six DownLevel properties live in a private StateBag and fall back to
 * English constants when the bag has no entry. The constructor puts localized DownLevel text into
 * that bag, and the IStateManager members connect the bag to the page's view state lifecycle.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System.ComponentModel;
    using System.Web.UI;

    public class Strings : IStateManager
    {
        /// <summary>
        ///   Looks up a localized string similar to "Edit Column".
        /// </summary>
        internal const string downLevelEditColumnHeader = "Edit Column";

        /// <summary>
        ///   Looks up a localized string similar to "Delete Column".
        /// </summary>
        internal const string downLevelDeleteColumnHeader = "Delete Column";

        /// <summary>
        ///   Looks up a localized string similar to "Edit".
        /// </summary>
        internal const string downLevelEditPrompt = "Edit";
		
        /// <summary>
        /// Looks up a localized string similar to "Update".
        /// </summary>
        internal const string downLevelUpdatePrompt = "Update";
		
        /// <summary>
        /// Looks up a localized string similar to "Cancel".
        /// </summary>
        internal const string downLevelCancelPrompt = "Cancel";
		
        /// <summary>
        /// Looks up a localized string similar to "Delete".
        /// </summary>
        internal const string downLevelDeletePrompt = "Delete";
				
		/// <summary>
		/// Set by TrackViewState; it decides whether a bag created later starts tracking at once.
		/// </summary>
		bool _isTrackingViewState;
		StateBag _viewState;
		/// <summary>
		/// The layout behind the seven forwarding properties. It is assigned outside this class and
		/// is null in a newly constructed instance, including one made by Clone.
		/// </summary>
		internal UltraGridLayout lo = null;
        public Strings()
        {
        	string temp;
        	// For each DownLevel text, a resource value equal to the built-in constant is not
        	// stored, so the getter's fallback supplies it. Only a differing localized value is
        	// written to the bag, under the property's key. These writes come before
        	// TrackViewState, so the StateBag does not mark them dirty and they are recomputed
        	// here on each construction instead of being saved.
        	temp = SR.GetString("IV_Strings_P_DownlevelCancelPrompt");
			if ( temp != downLevelCancelPrompt )
				DownLevelCancelPrompt = SR.GetString("IV_Strings_P_DownlevelCancelPrompt");
			
            temp = SR.GetString("IV_Strings_P_DownlevelDeleteColumnHeader");
			if ( temp != downLevelDeleteColumnHeader )
				DownLevelDeleteColumnHeader = SR.GetString("IV_Strings_P_DownlevelDeleteColumnHeader");				
			
            temp = SR.GetString("IV_Strings_P_DownlevelDeletePrompt");
			if ( temp != downLevelDeletePrompt )
				DownLevelDeletePrompt = SR.GetString("IV_Strings_P_DownlevelDeletePrompt");
			
            temp = SR.GetString("IV_Strings_P_DownlevelEditColumnHeader");
			if ( temp != downLevelEditColumnHeader )
				DownLevelEditColumnHeader = SR.GetString("IV_Strings_P_DownlevelEditColumnHeader");
			
            temp = SR.GetString("IV_Strings_P_DownlevelEditPropmpt");
			if ( temp != downLevelEditPrompt )
				DownLevelEditPrompt = SR.GetString("IV_Strings_P_DownlevelEditPropmpt");
			
            temp = SR.GetString("IV_Strings_P_DownlevelUpdatePropmpt");
			if ( temp != downLevelUpdatePrompt )
				DownLevelUpdatePrompt = SR.GetString("IV_Strings_P_DownlevelUpdatePropmpt");        		
		}

		/// <summary>
		/// Returns an empty string instead of the type name.
		/// </summary>
		public override string ToString()
		{
			return ("");
		}

        /// <summary>
        /// Looks up a localized string similar to "Add...".
        /// </summary>
		[DefaultValue( "Add...")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_AddNewPrompt")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AddNewPrompt
		{
			get
			{
				// Reads straight through to lo.AddNewBox.Prompt. Without a layout the getter
				// yields null and the setter discards the value, so nothing set before lo is
				// attached is kept; the other layout-backed properties below follow the same
				// pattern.
				if ( this.lo != null )
					return lo.AddNewBox.Prompt;
				return null;
			}
			set
			{
				if ( this.lo != null )
					lo.AddNewBox.Prompt = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Drag a column header here to group by that column".
		/// </summary>
		[DefaultValue( "Drag a column header here to group by that column")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_GroupByBoxPrompt")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string GroupByBoxPrompt
		{
			get
			{
				if ( this.lo != null )
					return lo.GroupByBox.Prompt;
				return null;
			}
			set
			{
				if ( this.lo != null )
					lo.GroupByBox.Prompt = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "[caption] : [value] ([count])".
		/// </summary>
		[DefaultValue( "[caption] : [value] ([count])")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_GroupByRowDescriptionMaskDefault")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string GroupByRowDescriptionMaskDefault
		{
			// Maps to the layout's GroupByRowDescriptionMaskDefault; the bracketed tokens in the
			// default are passed through as written.
			get
			{
				if ( this.lo != null )
					return lo.GroupByRowDescriptionMaskDefault;
				return null;
			}
			set
			{
				if ( this.lo != null )
					lo.GroupByRowDescriptionMaskDefault = value;
			}
		}

		/// <summary>
		/// Text which is displayed when no data is present in the grid or current data source.
		/// </summary>
		[DefaultValue("No Data To Display")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_UltraGridLayout_P_NoDataMessage")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string NoDataMessage
		{
			get
			{
				if ( this.lo != null )
					return this.lo.NoDataMessage;
				return null;
			}
			set
			{
				if ( this.lo != null )
					this.lo.NoDataMessage = value;
			}
		}

		/// <summary>
		/// The designer treats the empty string as this property's default value.
		/// </summary>
		[DefaultValue("")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_NullTextDefault")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string NullTextDefault
		{
			get
			{
				if ( this.lo != null )
					return lo.NullTextDefault;
				return null;
			}
			set
			{
				if ( this.lo != null )
					lo.NullTextDefault = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Next".
		/// </summary>
		[DefaultValue( "Next")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_PagerNextText")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PagerNextText
		{
			get
			{
				if ( this.lo != null )
					return lo.Pager.NextText;
				return null;
			}
			set
			{
				if ( this.lo != null )
					lo.Pager.NextText = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Prev".
		/// </summary>
		[DefaultValue( "Prev")]
		[PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty )]
		[LocalizedDescription("LD_Strings_P_PagerPrevText")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PagerPrevText
		{
			get
			{
				if ( this.lo !=null)
					return lo.Pager.PrevText;
				return null;
			}
			set
			{
				if ( this.lo != null)
					lo.Pager.PrevText = value;
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to "Edit Column".
		/// </summary>
		[DefaultValue( downLevelEditColumnHeader)]
		[LocalizedDescription("LD_Strings_P_DownLevelEditColumnHeader")]
		[NotifyParentProperty(true)]
		public string DownLevelEditColumnHeader
		{
			get
			{
				// The bag holds only overrides. A missing entry, whether never set or cleared by
				// Reset, yields the English constant; the other DownLevel getters work the same
				// way under their own keys.
				object value = this.ViewState["DownLevelEditColumnHeader"];
				if ( value != null )
					return ((string)value);
				return downLevelEditColumnHeader;
			}
			set
			{
				// Once tracking has started, the StateBag marks this write dirty, so it is
				// included in SaveViewState output; the same holds for the other DownLevel
				// setters.
				this.ViewState["DownLevelEditColumnHeader"] = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Delete Column".
		/// </summary>
		[DefaultValue( downLevelDeleteColumnHeader)]
		[LocalizedDescription("LD_Strings_P_DownLevelDeleteColumnHeader")]
		[NotifyParentProperty(true)]
		public string DownLevelDeleteColumnHeader
		{
			get
			{
				object value = this.ViewState["DownLevelDeleteColumnHeader"];
				if ( value != null )
					return ((string)value);
				return downLevelDeleteColumnHeader;
			}
			set
			{
				this.ViewState["DownLevelDeleteColumnHeader"] = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Edit".
		/// </summary>
		[DefaultValue( downLevelEditPrompt )]
		[LocalizedDescription("LD_Strings_P_DownLevelEditPrompt")]
		[NotifyParentProperty(true)]
		public string DownLevelEditPrompt
		{
			get
			{
				object value = this.ViewState["DownLevelEditPrompt"];
				if ( value != null )
					return ((string)value);
				return downLevelEditPrompt;
			}
			set
			{
				this.ViewState["DownLevelEditPrompt"] = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Update".
		/// </summary>
		[DefaultValue( downLevelUpdatePrompt)]
		[LocalizedDescription("LD_Strings_P_DownLevelUpdatePrompt")]
		[NotifyParentProperty(true)]
		public string DownLevelUpdatePrompt
		{
			get
			{
				object value = this.ViewState["DownLevelUpdatePrompt"];
				if ( value != null )
					return ((string)value);
				return downLevelUpdatePrompt;
			}
			set
			{
				this.ViewState["DownLevelUpdatePrompt"] = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to "Cancel".
		/// </summary>
		[DefaultValue( downLevelCancelPrompt)]
		[LocalizedDescription("LD_Strings_P_DownLevelCancelPrompt")]
		[NotifyParentProperty(true)]
		public string DownLevelCancelPrompt
		{
			get
			{
				object value = this.ViewState["DownLevelCancelPrompt"];
				if ( value != null )
					return ((string)value);
				return downLevelCancelPrompt;
			}
			set
			{
				this.ViewState["DownLevelCancelPrompt"] = value;
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to "Delete".
		/// </summary>
		[DefaultValue( downLevelDeletePrompt )]
		[LocalizedDescription("LD_Strings_P_DownLevelDeletePrompt")]
		[NotifyParentProperty(true)]
		public string DownLevelDeletePrompt
		{
			get
			{
				object value = this.ViewState["DownLevelDeletePrompt"];
				if ( value != null )
					return ((string)value);
				return downLevelDeletePrompt;
			}
			set
			{
				this.ViewState["DownLevelDeletePrompt"] = value;
			}
		}

		public void Reset()
		{
            // Dropping the whole bag removes every DownLevel override, including localized texts
            // the constructor stored, so those getters return their constants again.
            this._viewState = null;
			// The layout-backed texts are set to the values named in their DefaultValue
			// attributes; with lo null these assignments are discarded.
			this.AddNewPrompt = "Add...";
            this.GroupByBoxPrompt = "Drag a column header here to group by that column";
            this.GroupByRowDescriptionMaskDefault = "[caption] : [value] ([count])";
            this.NoDataMessage = "No Data To Display";
            this.NullTextDefault = "";
            this.PagerNextText = "Next";
			this.PagerPrevText = "Prev";
		}

		public Strings Clone()
		{
			// The new instance runs the constructor, so it starts with its own localized
			// overrides. It has no layout attached, so of the copied values only the six kept in
			// its bag are held.
			Strings retVal = new Strings();
			retVal.CopyFrom( this );
			return retVal;
		}

		/// <summary>
		/// Copies through the getters, so each DownLevel value is the source's effective text
		/// (override or constant) and is written explicitly, even when it equals the constant. If
		/// passin has no layout, its forwarding getters return null, and that null is what gets
		/// assigned here.
		/// </summary>
		public Strings CopyFrom( Strings passin )
		{
			// Copying onto itself is skipped.
			if ( passin == this )
				return this;

			this.AddNewPrompt = passin.AddNewPrompt;
			this.DownLevelCancelPrompt = passin.DownLevelCancelPrompt;
			this.DownLevelDeleteColumnHeader = passin.DownLevelDeleteColumnHeader;
			this.DownLevelDeletePrompt = passin.DownLevelDeletePrompt;
			this.DownLevelEditColumnHeader = passin.DownLevelEditColumnHeader;
			this.DownLevelEditPrompt = passin.DownLevelEditPrompt;
			this.DownLevelUpdatePrompt = passin.DownLevelUpdatePrompt;
			this.GroupByBoxPrompt = passin.GroupByBoxPrompt;
			this.GroupByRowDescriptionMaskDefault = passin.GroupByRowDescriptionMaskDefault;
			this.NoDataMessage = passin.NoDataMessage;
			this.NullTextDefault = passin.NullTextDefault;
			this.PagerNextText = passin.PagerNextText;
			this.PagerPrevText = passin.PagerPrevText;

			return this;
		}


        /// <summary>
        /// Provides access to the <see cref="StateBag"/> of this UltraWebGridStrings control.  
        /// Provided in case a developer subclasses UltraWebGridStrings.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState 
		{
			get
			{
				// The bag is created on first use with case-sensitive keys. If TrackViewState
				// already ran, tracking starts at once so later writes are marked dirty.
				if ( this._viewState == null ) 
				{
					this._viewState = new System.Web.UI.StateBag( false );
					if (_isTrackingViewState)
						((IStateManager)this._viewState).TrackViewState();
				}
				return this._viewState;
			}
		}
		bool System.Web.UI.IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}



		/// <summary>
		/// Goes through the ViewState getter so the bag exists before it loads the saved data.
		/// </summary>
		void System.Web.UI.IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		object System.Web.UI.IStateManager.SaveViewState()
		{
			// Returns null when the bag was never created, for example when no DownLevel value was
			// set and every localized text matched its constant.
			if (this._viewState != null)
				return ((IStateManager)this._viewState).SaveViewState();
			return null;
		}


		void System.Web.UI.IStateManager.TrackViewState()
		{
			// The flag also covers a bag created later, which picks up tracking in the ViewState
			// getter.
			_isTrackingViewState = true;
			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
		}

    }
}
