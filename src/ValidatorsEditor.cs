/*
 * Keeps the IDs of page validators bound to a grid column and carries them across postbacks in
 * ASP.NET view state. ValidatorItem stores one ID in a lazily created StateBag.
 * ValidatorItemsCollection, an ArrayList of these items, logs each add and delete as a packed
 * triplet while tracking. On load it replays that log to rebuild empty item slots, then hands each
 * slot its saved item state, so order and positions must match between save and load.
 * ValidatorsEditor opens ValidatorsCollectionEditor on a column at design time, and the form's
 * Apply rewrites the column's collection in place between designer change notifications.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace Infragistics.WebUI.UltraWebGrid
{
	#region ValidatorItem
	/// <summary>
	/// highly simplified ValidatorItem.
	/// </summary>
	public class ValidatorItem: IStateManager
	{
        /// <summary>
        /// Set by TrackViewState; the ViewState getter checks it so a bag created after tracking
        /// starts also tracks.
        /// </summary>
        private bool _isTrackingViewState;
        /// <summary>
        /// Created on first access to ViewState, so an item whose Value was never set saves
        /// nothing.
        /// </summary>
        private StateBag _viewState;

		#region constructor

		public ValidatorItem()
		{

		}


        public ValidatorItem(string v)
		{
			Value = v;
		}

		#endregion //constructor


		#region properties

		/// <summary>
		/// Gets/Sets the validator
		/// </summary>
		public string Value
		{
			// Returns null when Value was never set; ToString handles that case so that it never
			// returns null.
			get
			{
				object savedValue = ViewState["Value"];
				if(savedValue != null)
					return (string)savedValue;                    
				return null;
			}
			set
			{
				ViewState["Value"] = value;
			}
		}

		/// <summary>
		/// Used when the item is shown as text; unlike Value it never returns null.
		/// </summary>
		public override string ToString()
		{
			if (ViewState["Value"] == null)
				return "";
			else return (string)ViewState["Value"];
		}
		#endregion //properties


		#region iStateManager_methods

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected StateBag ViewState
        {
            // Created lazily and case-sensitive; if tracking began before the first access, the
            // new bag starts tracking at once so later writes are marked dirty and saved.
            get
            {
                if (_viewState == null)
                {
                    _viewState = new StateBag(false /* ignoreCase */);
                    if (_isTrackingViewState)
                        ((IStateManager)_viewState).TrackViewState();
                }
                return _viewState;
            }
        }


        bool IStateManager.IsTrackingViewState
        {
            get { return _isTrackingViewState; }
        }

        /// <summary>
        /// Expects exactly the one-element array SaveViewState produces: null input is ignored, any
        /// other length throws ArgumentException, and a null element leaves the bag untouched.
        /// </summary>
        protected virtual void LoadViewState(object savedState)
        {

            object[] myState = null;

            if (savedState == null)
                return;

            myState = (object[])savedState;
            if (myState.Length != 1)
                throw new ArgumentException("Invalid ViewState");
            if (myState[0] != null)
                ((IStateManager)ViewState).LoadViewState(myState[0]);
        }
        void IStateManager.LoadViewState(object savedState)
        {
            LoadViewState(savedState);
        }
        /// <summary>
        /// Returns null when there is no bag or nothing in it is dirty, letting the owning
        /// collection keep a null placeholder; otherwise wraps the bag state in a one-element
        /// array.
        /// </summary>
        protected virtual object SaveViewState()
        {

            object viewStateObject = null;
            if (_viewState != null)
                viewStateObject = ((IStateManager)_viewState).SaveViewState();
            if (viewStateObject != null)
            {
                object[] allStates = new Object[1];
                allStates[0] = viewStateObject;
                return allStates;
            }
            return null;
        }
        /// <summary>
        /// Marks every key dirty so the whole bag is saved next time, including values written
        /// before tracking began. The collection calls this after adding a tracked item, because
        /// replay on load creates an empty item that only this saved state can refill.
        /// </summary>
        internal void SetDirty()
        {
            if (_viewState != null)
            {
                ICollection keys = _viewState.Keys;
                foreach(string key in keys)
                {
                    _viewState.SetItemDirty(key, true);
                }
            }
        }
        
        object IStateManager.SaveViewState()
        {
            return SaveViewState();
        }
        /// <summary>
        /// Sets the flag first; if the bag does not exist yet, the ViewState getter starts its
        /// tracking when it is created.
        /// </summary>
        protected virtual void TrackViewState()
        {
            _isTrackingViewState = true;
            if (_viewState != null)
                ((IStateManager)_viewState).TrackViewState();
        }
        void IStateManager.TrackViewState()
        {
            TrackViewState();
        }
        #endregion //iStateManager_methods

	}
	#endregion //ValidatorItem

	#region ValidatorItemsCollection
	/// <summary>
	/// highly simplified ValidatorItems collection.
	/// </summary>
	public class ValidatorItemsCollection : ArrayList, IStateManager
	{
        private bool _isTrackingViewState;
        private StateBag _viewState;
		/// <summary>
		/// Must be set before Add(BaseValidator) runs, which dereferences it to reach the band,
		/// layout and grid.
		/// </summary>
		internal UltraGridColumn column = null;
		#region constructor

		public ValidatorItemsCollection()
		{}


		//
		// This c'tor is used by the UITypeEditor to get a ValidatorItemsCollection
		// that is not tracking under any page. If we allow that
		// view state tracking, the changes in the ValidatorItemsCollection
		// in UITypeEditor will be kept forever since its StateBag 
		// is not under any page and hence will never get saved.
		//
		public ValidatorItemsCollection(bool bTrack)
		{
			if(bTrack)
				TrackViewState();
		}

		#endregion


		#region add/remove/copy/contains/indexof/insert/clear/

		/// <summary>
		/// With checkExisted, an item whose Value equals an existing one is rejected with -1 and
		/// nothing is logged. While tracking, the item is made to track, an ADD is logged at Count
		/// (the position base.Add will give it) and the item is dirtied so its Value is saved.
		/// Logging must come before base.Add or the index would be one too high. With two items,
		/// the triplet records index 2 and the call returns 2.
		/// </summary>
		private int Add(ValidatorItem item, bool checkExisted)
		{
			if (checkExisted)
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (((ValidatorItem)this[i]).Value == item.Value)
						return -1;
				}
			}
            if (((IStateManager)this).IsTrackingViewState)
            {
                if (!((IStateManager)item).IsTrackingViewState)
                    ((IStateManager)item).TrackViewState();
                changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                    (ushort)UltraWebGrid.GridOperations.ADD,
                    (uint)this.Count,
                    0));
                item.SetDirty();
            }
			return base.Add(item);
		}

		/// <summary>
		/// Public adds always check for duplicates, so adding an ID already present returns -1.
		/// </summary>
		public int Add(ValidatorItem item)
		{
			return this.Add(item, true);
		}

		public int Add(BaseValidator bv)
		{
            // An empty ID is built from the layout name, the text vd_, the column index and the
            // current count; a layout named G, column 3 and one existing item give Gvd_3_1.
            if(bv.ID == null || bv.ID.Length == 0)
                bv.ID = column.Band.Layout.Name + "vd_" + column.Index + "_" + this.Count;
            // The validator is pointed at the grid control itself.
            bv.ControlToValidate = column.Band.Layout.Grid.ID;
			int retVal = this.Add(new ValidatorItem(bv.ID));
			// The validator joins the grid parent's controls only when it was accepted and has no
			// parent yet, so a duplicate or already placed validator is not added again.
			if (retVal != -1 && bv.Parent == null)
				column.Band.Layout.Grid.Parent.Controls.Add(bv);
			return retVal;
		}


		/// <summary>
		/// No duplicate check here; while tracking it logs an ADD at the given index so replay
		/// inserts an empty slot at the same position.
		/// </summary>
		public void Insert(int index, ValidatorItem item)
		{
            if (((IStateManager)this).IsTrackingViewState)
            {
                if (!((IStateManager)item).IsTrackingViewState)
                    ((IStateManager)item).TrackViewState();
                changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                    (ushort)UltraWebGrid.GridOperations.ADD,
                    (uint)index,
                    0));
                item.SetDirty();
            }
            base.Insert(index, item);
		}

		/// <summary>
		/// The DELETE index is read before base.Remove, while the item still holds its position.
		/// </summary>
		public void Remove(ValidatorItem item)
		{
            if (((IStateManager)this).IsTrackingViewState)
            {
                changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                    (ushort)UltraWebGrid.GridOperations.DELETE,
                    (uint)this.IndexOf(item),
                    0));
            }
			base.Remove(item);
		}

		/// <summary>
		/// Logs one DELETE at index 0 per item, since removing the first element that many times on
		/// replay empties the list; three items give three DELETE 0 triplets. Being declared new,
		/// it runs only when called through this type; a call through an ArrayList reference
		/// reaches the base Clear and logs nothing.
		/// </summary>
		public new void Clear()
		{
			foreach(object o in this)
			{
				ValidatorItem item = (ValidatorItem) o;
                if (((IStateManager)this).IsTrackingViewState)
                {
                    changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                        (ushort)UltraWebGrid.GridOperations.DELETE,
                        0,
                        0));
                }
			}
			base.Clear();
		}


		public void CopyTo(ValidatorItem[] items, int index)
		{
			base.CopyTo(items, index);
		}
		public bool Contains(ValidatorItem item)
		{
			return base.Contains(item);
		}
		public int IndexOf(ValidatorItem item)
		{
			return base.IndexOf(item);
		}

        /// <summary>
        /// Dirties the collection's own bag and every item, so everything is written at the next
        /// save.
        /// </summary>
        internal void SetDirty()
        {
            if (_viewState != null)
            {
                ICollection keys = _viewState.Keys;
                foreach(string key in keys)
                {
                    _viewState.SetItemDirty(key, true);
                }
            }
            for(int i=0; i<this.Count; i++)
                ((ValidatorItem)this[i]).SetDirty();
        }
		#endregion //add/remove/copy/contains/indexof/insert/clear/


        #region iStateManager_methods

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected StateBag ViewState
        {
            // Same lazy, tracking-aware creation as in ValidatorItem.
            get
            {
                if (_viewState == null)
                {
                    _viewState = new StateBag(false /* ignoreCase */);
                    if (_isTrackingViewState)
                        ((IStateManager)_viewState).TrackViewState();
                }
                return _viewState;
            }
        }


        bool IStateManager.IsTrackingViewState
        {
            get { return _isTrackingViewState; }
        }

        /// <summary>
        /// Expects a two-element array: slot 0 is the change log, slot 1 the per-item states. Null
        /// input and any other length are ignored silently, unlike ValidatorItem, which throws.
        /// </summary>
        protected virtual void LoadViewState(object savedState)
        {
            if (savedState == null)
                return;

            object[] myState = null;

            myState = (object[])savedState;
            if (myState.Length != 2)
                return;

			// Load the changes first;
			if ( myState[0] != null)
			{
				ArrayList triplets = (ArrayList) myState[0];

				for ( int i = 0; i < triplets.Count; i++)
				{
					// Each log entry is a boxed ulong triplet; the grid's helpers unpack its
					// operation type and index.
					ushort opType = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet((ulong)triplets[i]);
					int index = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)triplets[i]);
					switch ( opType )
					{	
						case (ushort)UltraWebGrid.GridOperations.ADD:
							// An ADD at the current end appends without the duplicate check. This
							// matters because every replayed item is empty and shares a null
							// Value, so a checked add would reject the second one.
							if(index == this.Count)
								Add(new ValidatorItem(), false);
							else Insert( index, new ValidatorItem());
							break;

						// DELETE removes whatever sits at the logged index, so the log must be
						// replayed in the order it was written.
						case (ushort)UltraWebGrid.GridOperations.DELETE:
							Remove((ValidatorItem)this[index]);
							break;
					}
				}
			}

			// Item states are matched by position, relying on the replay above having rebuilt the
			// same number of slots in the same order; a null entry means that item has nothing to
			// restore.
			if (myState[1] != null)
            {
                ArrayList listChanges = (ArrayList)myState[1];
                for(int i=0; i<listChanges.Count; i++)
                {
                    if(listChanges[i] != null)
                    {
                        ValidatorItem item = (ValidatorItem)this[i];
                        ((IStateManager)item).LoadViewState(listChanges[i]);
                    }
                }
            }
        }
        void IStateManager.LoadViewState(object savedState)
        {
            LoadViewState(savedState);
        }
        /// <summary>
        /// Returns null when the list is empty and nothing is logged, or when neither the log nor
        /// any item has state.
        /// </summary>
        protected virtual object SaveViewState()
        {
            if (Count == 0 && this.changes.Count == 0)
                return null;
            else
            {
                Object[] allStates = new Object[2];

				//save the collection change logging
                if (this.changes.Count > 0)
                    allStates[0] = changes;

                // Item states keep null placeholders so index i always belongs to item i; if every
                // state is null the whole list is dropped.
                bool anyViewStateDefined = false;
                ArrayList itemStates = new ArrayList(Count);
                for (int i = 0; i < Count; i++)
                {
                    ValidatorItem item = (ValidatorItem)this[i];
                    object itemState = ((IStateManager)item).SaveViewState();
                    if (itemState != null)
                        anyViewStateDefined = true;
                    itemStates.Add(itemState);
                }
                if (itemStates.Count > 0)
                {
                    if (anyViewStateDefined)
                        allStates[1] = itemStates;
                    else
                        allStates[1] = null;
                }

				if ( allStates[0] == null && allStates[1] == null )
					return null;


                return allStates;
            }
        }
        object IStateManager.SaveViewState()
        {
            return SaveViewState();
        }
        /// <summary>
        /// The log is cleared only on the switch from not tracking to tracking, so a repeated call
        /// keeps changes already recorded; every current item is then made to track.
        /// </summary>
        protected virtual void TrackViewState()
        {
            // Reset the change list for a new tracking cycle;
            if (_isTrackingViewState == false)
                this.changes.Clear();

            _isTrackingViewState = true;

            foreach (ValidatorItem item in this)
            {
                ((IStateManager)item).TrackViewState();
            }
        }
        void IStateManager.TrackViewState()
        {
            TrackViewState();
        }
        #endregion //iStateManager_methods
		
		/// <summary>
		/// Ordered list of boxed triplets from UltraWebGrid.CreateCollectionChangeTriplet, each
		/// holding an operation type and an index; saved as is and replayed by LoadViewState.
		/// </summary>
		private ArrayList changes = new ArrayList();
	}
	#endregion //ValidatorItemsCollection

	#region Validator Editor
	/// <summary>
	/// Type editor that opens the validators collection editor for a column.
	/// </summary>
	public class ValidatorsEditor :  UITypeEditor
	{
		public ValidatorsEditor()
		{
			
		}


		/// <summary>
		/// Acts only when the edited instance is an UltraGridColumn. The form gets the column's own
		/// Validators collection and edits it in place, so the value returned is the unchanged
		/// object passed in, and the edit reaches the column through that shared reference. The
		/// dialog is disposed even if showing it throws.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override object EditValue(
			ITypeDescriptorContext context, 
			IServiceProvider provider, 
			object value)
		{
			
			if (context !=null &&
				context.Instance != null &&
				provider != null &&
				context.Instance is UltraGridColumn)
			{
				ValidatorsCollectionEditor dlg = 
					new ValidatorsCollectionEditor();
				dlg.Validators = ((UltraGridColumn)context.Instance).Validators;
				dlg.Context = context;
				try
				{
					IUIService uiService =
						provider.GetService(typeof(IUIService))as IUIService;

					// We need to show the ValidatorsCollectionEditor dialog
					// box in a modal manner. The standard ones such as
					// LinkLabelLinksCollectionEditor get environment
					// (EnvironmentLookup.GetEnvironment() in 
					//		System.Web.UI.Design.UnsafeNativeMethods)
					// and so can display modal dialog box.
					// IUIService.ShowDialog will go to the IDE ( IUIService is
					// a VS.NET service) to get a dialog parented
					// by IDE/VS.NET window. Users MUST use the IUIService here,
					// instead of dlg.Show() or dlg.ShowDialog() which will
					// show a dialog parented to the environment
					//
					if(uiService != null)
						uiService.ShowDialog(dlg);
					else //for VS 2003
						dlg.ShowDialog();
				}
				finally
				{
					if (dlg != null)
						dlg.Dispose(); 
					dlg = null;
				}
			}
			return value;
		}

		/// <summary>
		/// Modal makes the property grid offer a button that calls EditValue; without an instance
		/// the base style is returned.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override UITypeEditorEditStyle GetEditStyle(
			ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}
		

		/// <summary>
		/// No small preview is painted beside the property value.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override bool GetPaintValueSupported(
			ITypeDescriptorContext context)
		{
			return false;
		}


	}
	#endregion //Validator Editor


	#region Validator Form
	/// <summary>
	/// Dialog for choosing the page validators attached to a grid column.
	/// </summary>
	public partial class ValidatorsCollectionEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Context and Validators must both be assigned before the form loads: the Load handler
		/// reads the column from Context, and FindArrayID reads Validators.
		/// </summary>
		private ITypeDescriptorContext context = null;
		private ArrayList validators = null;
		private System.Windows.Forms.Button addone;
		private System.Windows.Forms.Button addall;
		private System.Windows.Forms.Button removeone;
		private System.Windows.Forms.Button removeall;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button apply;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox AvailValsList;
		private System.Windows.Forms.ListBox AddedValsList;
		private System.Windows.Forms.Label availvalslabel;
        private System.Windows.Forms.Label addedvalslabel;
        private System.Windows.Forms.Button MoveDownButton;
        private System.Windows.Forms.Button MoveUpButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


		public ValidatorsCollectionEditor()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if( components != null )
					components.Dispose();
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Splits the page's validators between the two lists: those whose ID is already in
		/// Validators go to Added, the rest to Available. Only BaseValidator instances are listed,
		/// and Added follows the page's validator order. The add-all and remove-all buttons are
		/// only switched on here, never off.
		/// </summary>
		private void ValidatorsCollectionEditor_Load(object sender, 
			System.EventArgs e)
		{
			UltraGridColumn col = (UltraGridColumn)context.Instance;

            UltraWebGrid ug = col.Band.Layout.Grid;
            foreach (IValidator ivd in ug.Page.Validators)
            {
                if (ivd is BaseValidator)
                { 
                    if (FindArrayID(((BaseValidator)ivd).ID))
                        AddedValsList.Items.Add(((BaseValidator)ivd).ID);
                    else AvailValsList.Items.Add(((BaseValidator)ivd).ID);
                }
            }
			if (AvailValsList.Items.Count > 0)
				addall.Enabled = true;
			if (AddedValsList.Items.Count > 0)
				removeall.Enabled = true;
		}


		/// <summary>
		/// Linear search comparing each item's Value with the ID.
		/// </summary>
		private bool FindArrayID(string id)
		{
			for (int i = 0; i < Validators.Count; i++)
			{
				if (((ValidatorItem)Validators[i]).Value == id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Closes without applying; anything Apply already wrote stays.
		/// </summary>
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			apply_Click(sender, e);
			this.Close();
		}
		
		/// <summary>
		/// The change notifications bracket the rewrite so the designer records it. The collection
		/// is emptied and refilled in the Added list's order; Add rejects repeats, so each ID is
		/// stored once. Apply stays disabled until the lists change again.
		/// </summary>
		private void apply_Click(object sender, System.EventArgs e)
		{			
			context.OnComponentChanging();			
			Validators.Clear();
			for (int i = 0; i < AddedValsList.Items.Count; i++)
                Validators.Add(new ValidatorItem(AddedValsList.Items[i].ToString()));
			context.OnComponentChanged();
			apply.Enabled = false;
		}		

		private void AvailValsList_SelectedIndexChanged(object sender, 
			System.EventArgs e)
		{
			if (AvailValsList.SelectedItems.Count > 0)
				addone.Enabled = true;
			else addone.Enabled = false;
		}
		/// <summary>
		/// Move buttons need exactly one selected entry: up unless it is first, down unless it is
		/// last. With three items and the last selected, only up is enabled.
		/// </summary>
		private void AddedValsList_SelectedIndexChanged(object sender, 
			System.EventArgs e)
		{
			if (AddedValsList.SelectedItems.Count == 1)
			{
				if (AddedValsList.Items.IndexOf(AddedValsList.SelectedItems[0]) > 0)
					MoveUpButton.Enabled = true;
				else MoveUpButton.Enabled = false;
				if (AddedValsList.Items.IndexOf(AddedValsList.SelectedItems[0]) < AddedValsList.Items.Count - 1)
					MoveDownButton.Enabled = true;
				else MoveDownButton.Enabled = false;
			}
			else 
			{
				MoveUpButton.Enabled = false;
				MoveDownButton.Enabled = false;
			}
			if (AddedValsList.SelectedItems.Count > 0)
				removeone.Enabled = true;
			else removeone.Enabled = false;
		}

		/// <summary>
		/// Always takes SelectedItems[0], because removing an entry also drops it from the
		/// selection, so the loop ends once none remain; moved entries are appended to the end of
		/// the Added list.
		/// </summary>
		private void addone_Click(object sender, System.EventArgs e)
		{
			while (AvailValsList.SelectedItems.Count > 0)
			{
				object item  = AvailValsList.SelectedItems[0];
				AvailValsList.Items.Remove(item);
				AddedValsList.Items.Add(item);
			}
						
			addall.Enabled = AvailValsList.Items.Count > 0;
				
			removeall.Enabled = AddedValsList.Items.Count > 0;
			apply.Enabled = true;
		}

		/// <summary>
		/// Same draining loop, taking every entry rather than only the selected ones.
		/// </summary>
		private void addall_Click(object sender, System.EventArgs e)
		{		
			while (AvailValsList.Items.Count > 0)
			{
				object item  = AvailValsList.Items[0];
				AvailValsList.Items.Remove(item);
				AddedValsList.Items.Add(item);
			}
						
			addall.Enabled = AvailValsList.Items.Count > 0;
				
			removeall.Enabled = AddedValsList.Items.Count > 0;
			apply.Enabled = true;
		}

		/// <summary>
		/// Same draining loop in the other direction; returned entries are appended to the end of
		/// the Available list.
		/// </summary>
		private void removeone_Click(object sender, System.EventArgs e)
		{
			while (AddedValsList.SelectedItems.Count > 0)
			{
				object item  = AddedValsList.SelectedItems[0];
				AddedValsList.Items.Remove(item);
				AvailValsList.Items.Add(item);
			}
	
			//setup the button states
			addall.Enabled = AvailValsList.Items.Count > 0;				
			removeall.Enabled = AddedValsList.Items.Count > 0;
			apply.Enabled = true;
		}

		private void removeall_Click(object sender, System.EventArgs e)
		{		
			while (AddedValsList.Items.Count > 0)
			{
				object item  = AddedValsList.Items[0];			
				AddedValsList.Items.Remove(item);
				AvailValsList.Items.Add(item);
			}
		
			//setup the button states
			addall.Enabled = AvailValsList.Items.Count > 0;			
			removeall.Enabled = AddedValsList.Items.Count > 0;
			apply.Enabled = true;
		}

		/// <summary>
		/// Relies on the button state set in AddedValsList_SelectedIndexChanged: exactly one entry
		/// is selected and it is not the first. Setting SelectedIndex reselects the moved entry and
		/// raises SelectedIndexChanged, which refreshes the move buttons.
		/// </summary>
		private void MoveUpButton_Click(object sender, System.EventArgs e)
		{
			int i = AddedValsList.Items.IndexOf(AddedValsList.SelectedItems[0]);
			object item  = AddedValsList.SelectedItems[0];
			AddedValsList.Items.Remove(item);
			AddedValsList.Items.Insert(i- 1, item);
			AddedValsList.SelectedIndex = i - 1;
			apply.Enabled = true;
		}

		/// <summary>
		/// After the removal, later entries shift left, so inserting at i + 1 places it one lower:
		/// A, B, C with A selected becomes B, A, C.
		/// </summary>
		private void MoveDownButton_Click(object sender, System.EventArgs e)
		{
			int i = AddedValsList.Items.IndexOf(AddedValsList.SelectedItems[0]);
			object item  = AddedValsList.SelectedItems[0];
			AddedValsList.Items.Remove(item);
			AddedValsList.Items.Insert(i + 1, item);
			AddedValsList.SelectedIndex = i + 1;
			apply.Enabled = true;
		}

		
		public ITypeDescriptorContext Context
		{
			get{ return context;}
			set{ context = value;}
		}

		/// <summary>
		/// Holds the edited collection by reference; Apply changes the same object that EditValue
		/// passed in.
		/// </summary>
		public ArrayList Validators
		{
			get{ return validators;}
			set{ validators = value;}
		}
	}
	#endregion // Validator form
}
