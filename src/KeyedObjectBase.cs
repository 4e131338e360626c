using System;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel;


namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Extends the functionality of the KeyedCollection 
	/// </summary>
	[Serializable()]
	public abstract class KeyedObjectBase : IKeyedObject
	{
		/// <summary>
		/// A private field used to store the Key.
		/// </summary>
		private string key = null;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedObjectBase"/> class.
		/// </summary>
		public KeyedObjectBase() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedObjectBase"/> class.
		/// </summary>
		public KeyedObjectBase(string key)
		{
			this.key = key;
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Gets and sets the Key of this object.
		/// </summary>
		public virtual string Key
		{
			get { return this.key; }
			set
			{
				if ((Key == null && value != null) ||
					(Key != null && !Key.Equals(value)))
				{
					this.key = value;
				}
			}
		}

		/// <summary>
		/// Designer Support Method. Returns true if the Key is not empty.
		/// </summary>
		[
			EditorBrowsable(EditorBrowsableState.Advanced)
		]
		public virtual bool ShouldSerializeKey()
		{
			string key = Key;
			return (key != null) && (key.Length > 0);
		}

		/// <summary>
		/// Design Support Method.
		/// </summary>
		public virtual void ResetKey() { this.Key = null; }
		#endregion

		#region Helper Methods

		/// <summary>
		/// Gets and sets the primary keyed object collection.
		/// </summary>
		protected internal KeyedObjectCollectionBase PrimaryCollection
		{
			get { return this.primaryCollection; }
			set { this.primaryCollection = value; }
		}

		/// <summary>
		/// Not intended to be called by the user. This method is call for each KeyedObject when its removed from the KeyedObjectCollectionBase 
		/// </summary>
		/// <param name="primaryCollection"></param>
		protected virtual void OnRemovedFromCollection(KeyedObjectCollectionBase primaryCollection)
		{
			if (this.primaryCollection == primaryCollection)
			{
				this.primaryCollection = null;
			}
		}

		/// <summary>
		/// A private field that is used to keep track of its primary collection.
		/// </summary>
		private KeyedObjectCollectionBase primaryCollection = null;

		/// <summary>
		/// Not intended to be called by the user. This method is called for each KeyedObject when added to a KeyedObjectsCollectionBase
		/// </summary>
		/// <param name="primaryCollection"></param>
		protected virtual void OnAddedToCollection(KeyedObjectCollectionBase primaryCollection)
		{
			if (this.primaryCollection == null)
			{
				this.primaryCollection = primaryCollection;
			}
		}

		#region IKeyedObject Members

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="primaryCollection"></param>
		void IKeyedObject.OnAddedToCollection(KeyedObjectCollectionBase primaryCollection)
		{
			this.OnAddedToCollection(primaryCollection);
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="primaryCollection"></param>
		void IKeyedObject.OnRemovedFromCollection(KeyedObjectCollectionBase primaryCollection)
		{
			this.OnRemovedFromCollection(primaryCollection);
		}

		#endregion
		#endregion
	}
}
