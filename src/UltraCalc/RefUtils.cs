namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	using System;
	using System.Globalization;

	using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.UltraWebGrid;

	/// <summary>
	/// Helpers of the grid's calc references: finding bands, columns, rows and footers by their reference names and
	/// handing out the references that stand for them, and converting values to and from calc values.
	/// </summary>
	internal static class RefUtils
	{
		#region Culture and names

		// Culture used to normalize reference names and to convert values.
		internal static CultureInfo UltraCalcCulture
		{
			get { return CultureInfo.InvariantCulture; }
		}

		private static string Normalize( string name )
		{
			return null == name ? null : name.ToLower( UltraCalcCulture );
		}

		private static bool IsNamed( UltraGridBand band, string name )
		{
			return null != band && band.NormalizedCalcReferenceName == Normalize( name );
		}

		private static UltraCalcReferenceError NotFound( string name )
		{
			string text = null == name ? "(null)" : name;
			return new UltraCalcReferenceError( text, SR.GetString( "LE_Calc_InvalidReference", text ) );
		}

		#endregion

		#region Bands

		internal static BandReference GetBandReference( UltraGridBand band )
		{
			return band.CalcReference;
		}

		// The band called name whose parent band is parentBand (null: a root band).
		internal static IUltraCalcReference GetBandReference( UltraGridLayout layout, UltraGridBand parentBand, string name )
		{
			foreach ( UltraGridBand band in layout.Bands )
			{
				if ( band.ParentBand == parentBand && IsNamed( band, name ) )
					return band.CalcReference;
			}

			if ( null == parentBand )
				return new UltraCalcReferenceError( name, SR.GetString( "LE_RefGridExpectedRootBand", layout.CalcReference.ElementName, name ) );
			return NotFound( name );
		}

		// The rows of the root band called name.
		internal static IUltraCalcReference GetBandRowsReference( UltraGridLayout layout, string name, RowsCollection rows )
		{
			IUltraCalcReference reference = GetBandReference( layout, null, name );
			if ( ! ( reference is BandReference ) )
				return reference;

			return GetRowsReference( rows );
		}

		// The child band of the row's band called name; raises an error if there is none.
		internal static UltraGridBand GetChildBand( UltraGridRow row, string name )
		{
			foreach ( UltraGridBand band in row.Band.Layout.Bands )
			{
				if ( band.ParentBand == row.Band && IsNamed( band, name ) )
					return band;
			}

			throw new UltraCalcReferenceException( SR.GetString( "LE_Calc_InvalidReference", null == name ? "(null)" : name ) );
		}

		internal static RefBase GetNestedBandReference( RowsCollection rows, UltraGridBand band )
		{
			return new NestedBandReference( rows, band );
		}

		#endregion

		#region Columns

		internal static UltraGridColumn GetColumn( UltraGridBand band, string name )
		{
			return GetColumn( band, name, true );
		}

		// The column of the band whose reference name is name; null or an error when there is none.
		internal static UltraGridColumn GetColumn( UltraGridBand band, string name, bool throwIfNotFound )
		{
			string normalized = Normalize( name );
			ColumnsCollection columns = band.Columns;
			for ( int i = 0, count = columns.Count; i < count; i++ )
			{
				UltraGridColumn column = columns[i];
				if ( null != column && column.FormulaHolder.NormalizedCalcReferenceName == normalized )
					return column;
			}

			if ( throwIfNotFound )
				throw new UltraCalcReferenceException( SR.GetString( "LE_RefRowColumnNotFound", null == name ? "(null)" : name ) );
			return null;
		}

		internal static ColumnReference GetColumnReference( UltraGridColumn column )
		{
			return column.CalcReference;
		}

		// A reference to a column the band does not have: an error naming the column.
		internal static IUltraCalcReference CreateMissingColumnReference( UltraGridBand band, string name )
		{
			return new UltraCalcReferenceError( name, SR.GetString( "LE_RefRowColumnNotFound", null == name ? "(null)" : name ) );
		}

		internal static IUltraCalcReference GetNestedColumnReference( RowsCollection rows, UltraGridColumn column )
		{
			return new NestedColumnReference( rows, column, false, false );
		}

		// The column within rows as seen from a context (the tuple's current or relative scope): the rows are kept as
		// they are, not widened to the top of the band.
		internal static IUltraCalcReference GetNestedColumnReference( RowsCollection rows, UltraGridColumn column, RefTuple tuple )
		{
			return new NestedColumnReference( rows, column, false, null != tuple );
		}

		// The column (or child band) called name, within the rows collection.
		internal static IUltraCalcReference GetNestedColumnReference( RowsCollection rows, string name )
		{
			UltraGridColumn column = GetColumn( rows.Band, name, false );
			if ( null != column )
				return GetNestedColumnReference( rows, column );

			return GetRowsReference( rows ).FindItem( Normalize( name ) );
		}

		// The group-by column that follows column in the band's grouping (the first one when column is null).
		internal static UltraGridColumn GetNextGroupByColumn( UltraGridBand band, UltraGridColumn column )
		{
			SortedColsCollection sorted = band.SortedColumns;
			int index = 0;
			if ( null != column )
			{
				index = sorted.IndexOf( column );
				if ( index < 0 )
					return null;
				index++;
			}

			if ( index < sorted.Count && sorted[index].IsGroupByColumn )
				return sorted[index];
			return null;
		}

		internal static UltraGridColumn GetNextGroupByColumn( UltraGridColumn column )
		{
			return GetNextGroupByColumn( column.Band, column );
		}

		#endregion

		#region Footers

		internal static IUltraCalcReference GetColumnFooterReference( UltraGridBand band, string name )
		{
			UltraGridColumn column = GetColumn( band, name, false );
			if ( null != column && column.HasFooter && null != column.Footer.CalcReference )
				return column.Footer.CalcReference;

			return NotFound( name );
		}

		// The value of footer in the footer row of rows (one reference per rows collection and column).
		internal static IUltraCalcReference GetFooterValueReference( RowsCollection rows, ColumnFooter footer )
		{
			return new FooterValueReference( rows, footer.CalcReference, footer.Column.Index );
		}

		internal static IUltraCalcReference GetFooterValueReference( RowsCollection rows, string name )
		{
			UltraGridColumn column = GetColumn( rows.Band, name, false );
			if ( null != column && column.HasFooter )
				return GetFooterValueReference( rows, column.Footer );

			return NotFound( name );
		}

		internal static IUltraCalcReference GetNestedFooterReference( RowsCollection rows, FooterReference footerReference )
		{
			return new NestedFooterReference( rows, footerReference );
		}

		#endregion

		#region Rows

		internal static RowsCollectionReference GetRowsReference( RowsCollection rows )
		{
			return rows.CalcReference;
		}

		internal static RefBase GetRowReference( UltraGridRow row )
		{
			if ( null == row )
				return null;
			if ( row is GroupByRow )
				return new GroupByRowReference( (GroupByRow)row );
			return row.CalcReference;
		}

		internal static IUltraCalcReference GetRowReference( RowsCollection rows, int index, string name )
		{
			if ( null == rows || index < 0 || index >= rows.Count )
				return NotFound( ( null == name ? "" : name ) + "(" + index.ToString( UltraCalcCulture ) + ")" );

			return GetRowReference( rows[index] );
		}

		internal static UltraGridRow GetParentRow( UltraGridRow row )
		{
			RowsCollection rows = row.ParentCollection;
			return null == rows ? null : rows.Owner as UltraGridRow;
		}

		// The index a row has in reference names: its place in its rows collection.
		internal static int GetRowCalcIndex( UltraGridRow row )
		{
			return null == row.ParentCollection ? -1 : row.Index;
		}

		internal static UltraGridRow GetRow( RowsCollection rows, int index )
		{
			if ( null == rows || index < 0 || index >= rows.Count )
				throw new UltraCalcReferenceException( SR.GetString( "LE_Calc_InvalidReference", "(" + index.ToString( UltraCalcCulture ) + ")" ) );

			return rows[index];
		}

		// The row offset places from row in the same rows collection.
		internal static UltraGridRow GetRowRelative( UltraGridRow row, int offset )
		{
			return GetRow( row.ParentCollection, GetRowCalcIndex( row ) + offset );
		}

		internal static IUltraCalcReference GetRowRelativeReference( UltraGridRow row, int offset, string name )
		{
			int index = GetRowCalcIndex( row ) + offset;
			if ( null == name )
				name = row.Band.CalcReferenceName;
			return GetRowReference( row.ParentCollection, index, name );
		}

		// The row of band, within rows and the group-by rows below them, whose key or data key is id.
		internal static UltraGridRow FindRow( RowsCollection rows, UltraGridBand band, string id, bool throwIfNotFound )
		{
			UltraGridRow found = null;
			for ( int i = 0, count = null == rows ? 0 : rows.Count; i < count && null == found; i++ )
			{
				UltraGridRow row = rows[i];
				if ( row is GroupByRow )
					found = FindRow( row.Rows, band, id, false );
				else if ( row.Band == band && ( 0 == string.Compare( row.Key, id, true, UltraCalcCulture )
					|| null != row.DataKey && 0 == string.Compare( Convert.ToString( row.DataKey, UltraCalcCulture ), id, true, UltraCalcCulture ) ) )
					found = row;
			}

			if ( null == found && throwIfNotFound )
				throw new UltraCalcReferenceException( SR.GetString( "LE_Calc_InvalidReference", null == id ? "(null)" : id ) );
			return found;
		}

		internal static IUltraCalcReference FindRowReference( RowsCollection rows, UltraGridBand band, string id, string name )
		{
			UltraGridRow row = FindRow( rows, band, id, false );
			if ( null == row )
				return NotFound( ( null == name ? "" : name ) + "(" + id + ")" );

			return GetRowReference( row );
		}

		// The group-by row among rows whose value reads as value.
		internal static GroupByRow FindGroupByRow( RowsCollection rows, string value )
		{
			for ( int i = 0, count = null == rows ? 0 : rows.Count; i < count; i++ )
			{
				GroupByRow row = rows[i] as GroupByRow;
				if ( null != row && 0 == string.Compare( Convert.ToString( row.Value, UltraCalcCulture ), value, true, UltraCalcCulture ) )
					return row;
			}

			return null;
		}

		#endregion

		#region Cells

		internal static IUltraCalcReference GetCellReference( UltraGridCell cell )
		{
			if ( null == cell )
				return NotFound( null );
			return cell.CalcReference;
		}

		internal static IUltraCalcReference GetCellReference( UltraGridRow row, UltraGridColumn column )
		{
			return GetCellReference( row.Cells[column.Index] );
		}

		// The result of the cell's column formula: the value, or the error and its text.
		internal static object GetFormulaCalcValue( CellReference reference, out bool isError, out string errorText, object defaultValue )
		{
			UltraCalcValue value = reference.Value;
			isError = null != value && value.IsError;
			errorText = isError ? value.ErrorMessage : null;
			if ( null == value || value.IsNull )
				return defaultValue;

			return isError ? (object)errorText : value.Value;
		}

		#endregion

		#region References and values

		// The reference a wrapper (RefUnAnchored) stands for.
		internal static IUltraCalcReference GetUnderlyingReference( IUltraCalcReference reference )
		{
			RefBase refBase = reference as RefBase;
			return null == refBase ? reference : refBase.WrappedReference;
		}

		internal static UltraCalcValue GetCalcValue( object value, IUltraCalcReference reference )
		{
			if ( value is UltraCalcValue )
				return (UltraCalcValue)value;

			return new UltraCalcValue( value );
		}

		// The plain value of a calc value, converted to type when one is given; isError tells an error or a value that
		// does not convert.
		internal static object GetValueFromCalcValue( UltraCalcValue value, Type type, out bool isError, IUltraCalcReference reference )
		{
			isError = null != value && value.IsError;
			if ( null == value || value.IsNull )
				return null;
			if ( isError )
				return value.ErrorMessage;

			object result = value.Value;
			if ( null == type || type.IsInstanceOfType( result ) )
				return result;
			try
			{
				if ( typeof( string ) == type )
					return value.ToString( );
				return Convert.ChangeType( result, type, UltraCalcCulture );
			}
			catch ( Exception ex )
			{
				isError = true;
				return ex.Message;
			}
		}

		#endregion
	}
}
