/*
 * Chooses the merged style for a cell, or for a column's header or footer, starting at the most
 * specific level that defines one and falling back toward the layout. The Context property,
 * Default at construction, decides whether a column resolves to header or footer styles.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;

	/// <summary>
	/// A class that implements the IResolveStyles interface
	/// </summary>
	internal class StyleResolver : IResolveStyles
	{
		UltraGridLayout _lo;
		StyleContext _context;

		public StyleResolver( UltraGridLayout layout )
		{
			_lo = layout;
			_context = StyleContext.Default;
		}

		public StyleContext Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}
		

		public virtual GridItemStyle Resolve( UltraGridCell cell )
		{
			GridItemStyle style = null;
			bool isSel = false;
			// A cell counts as selected when the cell itself, its row or its column is in the
			// layout's selection.
			if ( _lo.SelectedCells.Contains(cell) ) isSel = true;
			if ( !isSel && _lo.SelectedRows.Contains( cell.Row ) ) isSel = true;
			if ( !isSel && _lo.SelectedColumns.Contains( cell.Column ) ) isSel = true;

			// Selected cells take the column's selected cell style, else the band's selected row
			// style, else the layout's. Unselected cells use their own merged style when the cell,
			// row or column has one. After that come the band's alternate style for alternate
			// rows, the band row style, the layout's alternate default for alternate rows, and
			// finally the layout row style.
			if ( isSel )
			{
				style = _lo.SelectedRowStyleMerged;
				if ( cell.Column.HasSelectedCellStyle )
					style = cell.Column.SelectedCellStyleMerged;
				else if ( cell.Column.Band.HasSelectedRowStyle )
					style = cell.Column.Band.SelectedRowStyleMerged;
			}
			else if ( cell.HasStyle || cell.Row.HasStyle || cell.Column.HasCellStyle )
				style = cell.StyleMerged;
			else if ( cell.Row.Band.HasRowAlternateStyle && cell.Row.IsAlternate() )
				style = cell.Row.Band.RowAlternateStyleMerged;
			else if ( cell.Row.Band.HasRowStyle )
				style = cell.Row.Band.RowStyleMerged;
			else if ( _lo.HasRowAlternateStyleDefault && cell.Row.IsAlternate() )
				style = _lo.RowAlternateStyleMerged;
			else
				style = _lo.RowStyleMerged;

			return style;
		}

		public virtual GridItemStyle Resolve( UltraGridColumn column )
		{
			GridItemStyle style = new GridItemStyle();
			if ( this._context != StyleContext.Footer )
			{
				if( _lo.SelectedColumns.Contains( column ) )
				{
					style = _lo.SelectedHeaderStyleMerged;
					if ( column.HasSelectedCellStyle )
						style = column.SelectedHeaderStyleMerged;
					else if ( column.Band.HasSelectedHeaderStyle )
						style = column.Band.SelectedHeaderStyleMerged;
				}
				else if ( column.HasHeaderStyle )
					style = column.HeaderStyleMerged;
				else if ( column.Band.HasHeaderStyle )
					style = column.Band.HeaderStyleMerged; 
				else 
					style = _lo.HeaderStyleMerged; 
			}
			else if ( column.Band != null && column.HasFooterStyle )
				style = column.FooterStyleMerged;
			else 
			{
				// The band's merged footer style is used when the band defines either a footer or
				// a header style; otherwise the layout's footer style is used.
				if ( column.Band != null && ( column.Band.HasFooterStyle || column.Band.HasHeaderStyle ) )
					style = column.Band.FooterStyleMerged;
				else 
					style = _lo.FooterStyleMerged; 
			}
			return style;
		}
    }
}
