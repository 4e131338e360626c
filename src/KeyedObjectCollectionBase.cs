namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.WebUI.Shared;
    using System.Runtime.InteropServices;

    /// <summary>
    /// KeyedObjectCollectionBase is a base class for collections 
    /// of keyed objects. It provides lookup of the items by key.
    /// </summary>
    public abstract class KeyedObjectCollectionBase : CollectionBase
    {
        private object owner = null;

        /// <summary>
        /// KeyedObjectCollectionBase constructor. 
        /// </summary>
        public KeyedObjectCollectionBase()
        {
        }

        /// <summary>
        /// Returns the current owner of the object.
        /// </summary>
        public object Owner 
        { 
            get 
            {
                return this.owner;
            } 
        }

        /// <summary>
        /// Returns the read-state of this collection.
        /// </summary>
        public abstract bool IsReadOnly { get; }

        internal virtual void SetOwner( object owner )
        {
            this.owner = owner;
        }

        public virtual IKeyedObject GetItem( int index )
        {
            return (IKeyedObject)List[index];
        }

        /// <summary>
        /// Gets the index of the object with the specified key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual int IndexOf( string key )
        {
            if (key == null || key.Length < 1)
                return -1;

            // do a case insensitve comparison between this key and the ones in the collection
            for (int i=0; i<this.List.Count; i++)			
                if ( 0 == string.Compare( this.GetItem(i).Key, key, true, CultureInfo.CurrentCulture ) )
                    return i;
                
            return -1;
        }

        protected virtual IKeyedObject GetItem( string key )
        {
            int index = this.IndexOf( key );
            if ( index < 0 )
                throw new ArgumentException( SR.GetString( "LE_V2_Exception_0" ), SR.GetString( "LE_V2_Exception_1" ) );

            return (IKeyedObject)List[index];
        }

        /// <summary>
        /// Returns true if an item with the specified key exists within the collection.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Exists( string key )
        {
            return ( this.IndexOf( key ) >= 0 );
        }

        /// <summary>
        /// Determines if there is an existing value with the specified key.
        /// </summary>
        /// <param name="key"></param>
        /// <exception cref="ArgumentException">Thrown when an object is found with the same key.</exception>
        public void ValidateKeyDoesNotExist( string key )
        {
            this.ValidateKeyDoesNotExist( key, null );
        }

        /// <summary>
        /// Determines if there is an existing value with the specified key.
        /// </summary>
        /// <param name="key">The key to check existing values for.</param>
        /// <param name="ignoreObject">If not null then we'll ignore this object.</param>
        /// <exception cref="ArgumentException">Thrown when an object is found with the same key.</exception>
        public void ValidateKeyDoesNotExist( string key, IKeyedObject ignoreObject )
        {
            int index = this.IndexOf( key );

            if ( index < 0 )
                return;

            if ( ignoreObject != null )
            {
                // if we found an object and it has the same index
                // then just return
                if ( index == this.IndexOf( ignoreObject ) )
                    return;
            }

            throw new System.ArgumentException(SR.GetString("LE_V2_Exception_2"),SR.GetString("LE_V2_Exception_1"));
        }

        /// <summary>
		/// Gets/Sets the contents of this collection as an array of objects.
        /// </summary>
        [ Browsable( false ),
         DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public object[] All
        {
            get
            {
                object[] all = this.CreateArray();

                if ( this.Count > 0 )
                    this.List.CopyTo( all, 0 );

                return all;
            }
            set
            {
                if ( this.IsReadOnly )
                    throw new NotSupportedException();

                this.List.Clear();

                if ( value != null && value.Length > 0 )
                    foreach ( IKeyedObject obj in value )
                        this.InternalAdd( obj );
            }
        }

        protected object[] CreateArray()
        {
            return new IKeyedObject[ (uint)this.Count ];
        }
        
        public void CopyTo( IKeyedObject[] array, int index )
        {
            this.List.CopyTo( array, index );
        }

        /// <summary>
        /// Returns true if the specified object exists within the collection.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains( IKeyedObject value )
        {
            return this.List.Contains( value );
        }

        /// <summary>
        /// Gets the index of the specified object.
        /// </summary>
        /// <param name="value"></param>    
        /// <returns></returns>
        public int IndexOf( IKeyedObject value )
        {
            return this.List.IndexOf( value );
        }

        protected int InternalAdd( IKeyedObject obj )
        {
            if ( obj == null )
                throw new ArgumentNullException( SR.GetString( "LE_V2_Exception_3" ) );

            int i = this.List.Add( obj );

            ((KeyedObjectBase)obj).PrimaryCollection = this;
            
            obj.OnAddedToCollection( this );

            return i;
        }

        internal void  InternalInsert( int index, IKeyedObject value )
        {
            if ( index >= 0 && index < this.Count )
                this.List.Insert( index, value );
            else
                this.List.Add( value );

            ((KeyedObjectBase)value).PrimaryCollection = this;

            value.OnAddedToCollection( this );
        }

        protected void InternalClear()
        {
            for ( int i = 0; i < this.Count; i++ )
                this.GetItem( i ).OnRemovedFromCollection( this );

            this.List.Clear();
        }

        internal void InternalRemove( IKeyedObject value )
        {
            value.OnRemovedFromCollection( this );

            this.List.Remove( value );
        }

        protected void InternalRemoveAt( int index )
        {
            this.GetItem( index ).OnRemovedFromCollection( this );

            this.List.RemoveAt( index );
        }
    }

    /// <summary>
	/// A collection of UltraGridBand objects.
    /// </summary>
    [PersistenceModeAttribute(PersistenceMode.InnerProperty)]	
    public class BandsCollection : KeyedObjectCollectionBase, IStateManager, IEnumerable, ISupportRollback
    {
	internal UltraGridLayout lo = null;
	private ArrayList changes = new ArrayList();
	private ArrayList backupCopy;

	/// <summary>
	/// Constructor
	/// </summary>
	public BandsCollection() : base()
	{
	}

	#region collection management

	/// <summary>
	/// Method to get an Enumerator to avoid using foreach loop. 
	/// </summary>
	/// <returns>The enumerator object.</returns>
	public IEnumerator GetEnumerator()
	{
	    return new BandEnumerator(this);
	}

	private class BandEnumerator : IEnumerator
	{
	    private BandsCollection theBands;

	    private int location;

	    public BandEnumerator(BandsCollection theBands)
	    {
		this.theBands = theBands;

		location = -1;
	    }

	    public bool MoveNext()
	    {
		location++;
		if (location >= theBands.Count)
		{
		    return false;
		}

		// find the next band
		return true;
	    }

	    public object Current
	    {
		get
		{
		    if (location >= theBands.Count)
		    {
			return null;
		    }

		    // return the band at this location
		    return theBands[location];
		}
	    }

	    public void Reset()
	    {
		location = -1;
	    }
	}

	
	#endregion

	#region Serialization

	/// <summary>
	/// Indicates if we're tracking view state.
	/// </summary>
	bool _isTrackingViewState = false;

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

	/// <summary>
	/// Indexer
	/// </summary>
	public UltraGridBand this[int index]
	{
	    get
	    {
		if (index >= Count || index < 0)
		    return null;

		return (UltraGridBand)List[index];
	    }
	}

	/// <summary>
	/// Retrieves a band by its key.
	/// </summary>
	public UltraGridBand FromKey(string key)
	{
	    // iterate through the collection looking for the band 
	    // with the requested key.
	    int idx = 0;
	    for (idx = 0; idx < Count; idx++)
	    {
		if (this[idx].Key == key)
		    break;
	    }

	    // if we didn't find a band with the matching key, return null
	    if (idx >= Count || idx < 0)
	    {
		return null;
	    }

	    // return the band at the current index
	    return (UltraGridBand)List[idx];
	}

	/// <summary>
	/// Adds a UltraGridBand to the collection
	/// </summary>
	/// <param name="band"></param>
	public void Add(UltraGridBand band)
	{
	    band.Layout = lo;

	    if (((IStateManager)this).IsTrackingViewState)
	    {
		if (!((IStateManager)band).IsTrackingViewState)
		{
		    ((IStateManager)band).TrackViewState();
		}
	   
		changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)Count, 0));
		band.SetDirty();
	    }	    
	    InternalAdd(band);


	}

	/// <summary>
	/// Inserts a UltraGridBand into the collection at the specified index.
	/// </summary>
	/// <param name="index"></param>
	/// <param name="band"></param>
	public void Insert(int index, UltraGridBand band)
	{
	    band.Layout = lo;

	    if (((IStateManager)this).IsTrackingViewState)
	    {
		if (!((IStateManager)band).IsTrackingViewState)
		{
		    ((IStateManager)band).TrackViewState();
		}
	   
		changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));
		band.SetDirty();		
	    }
	    InternalInsert(index, band);
	}

	/// <summary>
	/// Removes a UltraGridBand from the collection
	/// </summary>
	/// <param name="band"></param>

	public void Remove(UltraGridBand band)
	{	    	
	    if (((IStateManager)this).IsTrackingViewState)
	    {
		changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)band.Index, 0));
	    }
	    InternalRemove(band);
	}

	/// <summary>
	/// Removes a UltraGridBand from the collection
	/// </summary>
	/// <param name="index"></param>
	public void RemoveAt(int index)
	{
	  if (((IStateManager)this).IsTrackingViewState)
	    {
		changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index,0));
	    }
	    InternalRemoveAt(index);
	}	
	
	/// <summary>
	/// Method to clear the collection of bands
	/// </summary>
	public void Clear()
	{
            foreach( UltraGridBand band in this )
            { 
                band.Columns.Clear();
	    
                if (((IStateManager)this).IsTrackingViewState)
                {
                    changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, 0,0));
                } 
            }
            this.InternalClear();
	}

	internal int index(UltraGridBand band)
	{
	    return List.IndexOf(band);
	}

	/// <summary>
	/// Method to findout if updates were performed in any of the Bands within this collection
	/// </summary>
	[
	 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	 EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	public virtual bool HasChanges
	{
	    get
	    {
		foreach(UltraGridBand band in this)
		{
		    if (band.HasChanges)
			return true;
		}

		return false;
	    }
	}
	
	/// <summary>
	/// Method to be called by the client to start monitoring this collection for any changes
	/// </summary>
	[
	 EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	public virtual void CreateBackup()
	{
	    this.backupCopy = new System.Collections.ArrayList(this.InnerList);

	    foreach (UltraGridBand band in this)
	    {
		band.CreateBackup();
	    }
	}

	/// <summary>
	/// Method to Commit the changes performed within this collection
	/// </summary>
	[
	 EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	public virtual void Commit()
	{	    
	    foreach(UltraGridBand band in this)
	    {
		band.Commit();
	    }
	}

	/// <summary>
	/// Method to Rollback the changes performed within this collection
	/// </summary>
	[
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	public virtual void Rollback()
	{
	    this.Clear();

	    if (this.backupCopy != null)
	    {
		foreach(UltraGridBand	band in this.backupCopy)
		{	        
		    band.Rollback();
		    Add(band);
		}
	    }

	}
	
	bool IStateManager.IsTrackingViewState
	{
	    get { return this._isTrackingViewState; }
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
	    
	    //add the new bands first
	    if (state[0] != null)
	    {
		ArrayList arrState = (ArrayList)state[0];
		for (int i = 0; i < arrState.Count; i++)
		{
		    ulong tripletState = (ulong)arrState[i];
		    ushort operationType = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet(tripletState);
		    int operationIndex = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet(tripletState);
		    if (operationType == 0)
		    {
			UltraGridBand newBand = new UltraGridBand(((IStateManager)this).IsTrackingViewState);
			newBand.Layout = lo;

			if (operationIndex == this.Count)
			    Add(newBand);
			else
			    Insert(operationIndex, newBand);
		    }
		    else if (operationType == 1)
		    {
			RemoveAt(operationIndex);
		    }
		}
	    }
	    if (state[1] != null)
	    {
		ArrayList arrState = (ArrayList)state[1];
		for (int i = 0; i < arrState.Count; i++)
		{
		    if (arrState[i] != null)
		    {
			UltraGridBand obj = this[i];
			((IStateManager)obj).LoadViewState(arrState[i]);
		    }
		}
	    }

	}

	void IStateManager.TrackViewState()
	{	    
	    if (!this._isTrackingViewState)
	    {		
		this.changes.Clear();
	    }

	    this._isTrackingViewState = true;
	    
	    foreach (UltraGridBand band in this.InnerList)
	    {
		((IStateManager)band).TrackViewState();
	    }
		

	}

	object IStateManager.SaveViewState()
	{	    
	    // Create the state array to save.
	    object[] state = new object[2];


	    // Save the indexes for any "diffs" compared to the
	    // defaults (i.e. inserts and removals)
	    if (this.changes.Count > 0)
	    {
		state[0] = this.changes;
	    }


	    // Save any band-specific variables as 
	    // an ArrayList with one element for 
	    // each band.
	    bool blnAnyDirty = false;

	    ArrayList arrState = 
		new ArrayList(this.Count);

	    for (int i = 0; i < this.Count; i++)
	    {
		UltraGridBand band = (UltraGridBand)this.List[i];
		object bandState = ((IStateManager)band).SaveViewState();
		if (bandState != null)
		    blnAnyDirty = true;

		arrState.Add(bandState);
	    }

	    if (arrState.Count > 0)
	    {
		if (blnAnyDirty)
		    state[1] = arrState;
	    }

	    if (state[0] != null || state[1] != null)
		return state;

	    
	    return null;	    
	}

        #endregion
    }
    public class BandsEditor : UITypeEditor
    {

	/// <summary>
	/// constructor, just for safety.
	/// </summary>
	public BandsEditor()
	{
	}

	/// <summary>
	/// EditValue applied here
	/// </summary>
	/// <param name="context"></param>
	/// <param name="provider"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	[ComVisible(false)]
	public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
	    if ( context != null && context.Instance != null && provider != null && context.Instance is UltraWebGrid )
	    {
	        UltraWebGrid grid = ((UltraWebGrid)context.Instance);

		// Let me build the BandsEditorForm...
		BandsEditorForm editor = new BandsEditorForm();
		editor.DisplayLayout = grid.DisplayLayout;
		editor.Context = context;
		editor.ShowDialog();
	    }
	
	    return value;
	}
	
	/// <summary>
	/// Get the style
	/// </summary>
	/// <param name="context"></param>
	/// <returns></returns>
	[ComVisible(false)]
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
	   if ( context != null && context.Instance != null )
	   {
	       return UITypeEditorEditStyle.Modal;
	   }
	   
	   return base.GetEditStyle (context);
	}
	/// <summary>
	/// Can't paint
	/// </summary>
	/// <param name="context"></param>
	/// <returns></returns>
	[ComVisible(false)]
	public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	{
	  // We can't really have a value
	  return false;
	}
    }

}
