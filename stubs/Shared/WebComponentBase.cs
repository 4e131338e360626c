// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): WebComponentBase, the base of
// the grid's sub-objects (Pager, GroupByBox, AddNewBox, ActivationObject, ClientSideEvents, ExpandEffects), written from
// its callers: settings kept in a StateBag, with view-state tracking and backup / commit / rollback.
using System;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A sub-object of a web control whose settings are kept in its own view state.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class WebComponentBase : IStateManager, ISupportRollback
	{
		private StateBag viewState;
		private StateBag backupCopy;
		private bool isTrackingViewState;

		/// <summary>
		/// The settings of the object.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (this.viewState == null)
				{
					this.viewState = new StateBag();
					if (this.isTrackingViewState)
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState;
			}
		}

		/// <summary>
		/// True once changes to the settings are tracked for the view state.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsTrackingViewState
		{
			get { return this.isTrackingViewState; }
		}

		/// <summary>
		/// Clears every setting.
		/// </summary>
		public virtual void Reset()
		{
			ViewState.Clear();
		}

		/// <summary>
		/// Starts tracking changes to the settings, so that they are saved in the view state.
		/// </summary>
		public virtual void TrackViewState()
		{
			this.isTrackingViewState = true;
			if (this.viewState != null)
				((IStateManager)this.viewState).TrackViewState();
		}

		/// <summary>
		/// Restores the settings saved by <see cref="SaveViewState"/>.
		/// </summary>
		public virtual void LoadViewState(object savedState)
		{
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		/// <summary>
		/// Saves the settings changed since tracking began; null if none.
		/// </summary>
		public virtual object SaveViewState()
		{
			return this.viewState == null ? null : ((IStateManager)this.viewState).SaveViewState();
		}

		/// <summary>
		/// True if a setting was changed since tracking began (or since <see cref="CreateBackup"/>).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool HasChanges
		{
			get
			{
				foreach (string key in ViewState.Keys)
					if (ViewState.IsItemDirty(key))
						return true;
				return false;
			}
		}

		/// <summary>
		/// Keeps the current settings aside; the object goes on with a tracked copy of them.
		/// </summary>
		public virtual void CreateBackup()
		{
			StateBag copy = new StateBag();
			foreach (string key in ViewState.Keys)
				copy[key] = ViewState[key];
			this.backupCopy = this.viewState;
			this.viewState = copy;
			((IStateManager)this.viewState).TrackViewState();
		}

		/// <summary>
		/// Takes the changes made since <see cref="CreateBackup"/> into the settings kept aside and goes on with those.
		/// </summary>
		public virtual void Commit()
		{
			if (this.backupCopy == null)
				return;
			StateBag edited = this.viewState;
			this.viewState = this.backupCopy;
			this.backupCopy = null;
			foreach (string key in edited.Keys)
				if (edited.IsItemDirty(key))
					this.viewState[key] = edited[key];
			foreach (string key in new System.Collections.ArrayList(this.viewState.Keys))
				if (edited[key] == null)
					this.viewState.Remove(key);
		}

		/// <summary>
		/// Returns to the settings kept aside by <see cref="CreateBackup"/>.
		/// </summary>
		public virtual void Rollback()
		{
			if (this.backupCopy == null)
				return;
			this.viewState = this.backupCopy;
			this.backupCopy = null;
		}
	}
}
