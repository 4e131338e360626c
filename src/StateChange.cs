namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
	using System.ComponentModel;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// Used to track changes passed to StateContainer.SaveValue
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Browsable(false)]
	public class StateChange
	{
		/// <summary>
		/// These are plain storage. Nothing in this class validates or combines the values, so any
		/// key built from Type and Level is made elsewhere.
		/// </summary>
		private string type = null;
		private string level = null;
		private string value = null;
		
		/// <summary>
		/// The new value is held as a string, while the previous value keeps its own object type.
		/// </summary>
		private object oldValue = null;

		/// <summary>
		/// Stays false until the code applying the change sets it.
		/// </summary>
		private bool applied = false;
		/// <summary>
		/// Starts true, so the action goes ahead unless a handler clears it.
		/// </summary>
		private bool fireEvent = true; 

		private object tag = null;

		#region Properties

		/// <summary>
		/// Gets or sets the state type name
		/// </summary>
		public string Type { get { return this.type; } set { this.type = value; } }

		/// <summary>
		/// Gets or sets the state level if there is one
		/// <remarks>The level will be integrated with the state type name in the final key created for the state.</remarks>
		/// </summary>
		public string Level { get { return this.level; } set { this.level = value; } }

		/// <summary>
		/// Gets or sets the value.  Can be null if the operation was not a save.
		/// </summary>
		public string Value { get { return this.value; } set { this.value = value; } }

		/// <summary>
		/// Gets or sets the oldValue.  Can be null if the operation was not a save.
		/// </summary>
		public object OldValue { get { return this.oldValue; } set { this.oldValue = value; } }

		/// <summary>
		/// Gets or sets whether this state has been successfully applied.
		/// </summary>
		public bool Applied
		{
			get{ return applied; }
			set{ applied = value; }
		}

		/// <summary>
		/// Sets a flag (which is initially set to true) that indicates whether 
		/// this event should be fired.  Can be set to false by the event handler 
		/// to prevent the action from occuring. One example usage is to stop an
		/// assignment from occuring if it would shrink the integer column width too small
		/// to display anything in.
		/// </summary>
		public bool FireEvent
		{
			get{ return fireEvent; }
			set{ fireEvent = value; }
		}

		/// <summary>
		/// Gets or sets the tag
		/// </summary>
		public object Tag { get { return this.tag; } set { this.tag = value; } }

		#endregion // Properties
	}
}
