namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The operation a collection change triplet records (see UltraWebGrid.CreateCollectionChangeTriplet).
	/// </summary>
	public enum ObjectCollectionChangeOperationType
	{
		/// <summary>An item was inserted at the recorded index.</summary>
		Insert = 0,
		/// <summary>The item at the recorded index was removed.</summary>
		Remove = 1,
		/// <summary>An item was moved; the next two triplets hold the old and the new index.</summary>
		Move = 2
	}

	/// <summary>
	/// The kind of object a collection change triplet inserts, so that view state recreates the right type.
	/// </summary>
	public enum ObjectCollectionChangeObjectType
	{
		/// <summary>A plain <see cref="UltraGridColumn"/>.</summary>
		Column = 0,
		/// <summary>A <see cref="TemplatedColumn"/>.</summary>
		TemplatedColumn = 1
	}
}
