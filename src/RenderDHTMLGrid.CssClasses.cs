/*
 * Writes the grid's embedded stylesheet as a single style block. It first emits grid-level classes
 * for rows, alternate rows, the expandable area, group-by rows, the add-new button and selected
 * rows. It then loops over the bands to emit band-prefixed classes, per-column classes and
 * fixed-header DIV sizing rules. While looping it raises flags (editMode, rowSelectors,
 * colHeadersVisible, colFootersVisible, fixedColumns) that decide which grid-level fallback
 * classes are written once the loop ends. Every class name is prefixed with lo.Name and DASH, and
 * RenderCSSClass skips any style whose IsEmpty(true) is true.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// Separator handed to writeStyles between declarations when compact rendering is off.
		/// </summary>
		private const string newLine = "\n";

		protected override void RenderCSSClasses()
		{
			// Nothing is written when there are no bands or band 0 has no columns; the Count check
			// short-circuits, so Bands[0] is only read when at least one band exists.
			if(lo.Grid.Bands.Count == 0 || lo.Grid.Bands[0].Columns == null || lo.Grid.Bands[0].Columns.Count == 0)
				return ;
			// XmlHttpRequest responses get no stylesheet at all; the method returns before the
			// style tag is opened.
			if(lo.Grid.IsXmlHttpRequest)
				return ;
			wl(newLine);
			// The rules are wrapped in an HTML comment inside the style element, which is closed
			// at the end of the method, so every write in between lands inside the stylesheet.
			iwl("<style type=\"text/css\"><!--");
			
			// Render regular item class
			RenderItemCSSClass();

			// Render alternative item class
			RenderAlternativeItemCSSClass();

			// Render ExpandableArea class
			RenderExpAreaCSSClass();

			// Render groubByRow classes
			if (lo.ViewType == ViewType.OutlookGroupBy)
			{
				// The group-by classes are emitted only in OutlookGroupBy view; the band loop
				// later adds band-prefixed overrides for bands with their own group-by styles.
				RenderCSSClass(lo.GroupByRowStyleMerged, groupByRowClassStr);
				RenderCSSClass(lo.GroupByBox.BandLabelStyleMerged, groupByBoxBandLabelClassStr);
				RenderCSSClass(lo.SelectedGroupByRowStyleMerged, selectedGroupByRowClassStr);
			}

			// Render addnew button class
			if (lo.HasAddNewBox && addNewIncl)
				RenderCSSClass(lo.AddNewBox.ButtonStyleMerged, addNewBoxButtonClassStr);

			RenderSelectedItemCSSClass();

			// Determine if need to set classes for fixed column row, fixed column headers, fixed column footers, rowselectors,
			// edit mode and column headers/footers
			bool editMode = lo.AllowUpdateDefault == AllowUpdate.Yes;
			// These flags start from the grid defaults, and the band and column loops can only
			// turn them on, never off. Headers count as visible unless explicitly No, while
			// footers count only when explicitly Yes.
			bool colHeadersVisible = lo.ColHeadersVisibleDefault != ShowMarginInfo.No;
			bool colFootersVisible = lo.ColFootersVisibleDefault == ShowMarginInfo.Yes;
			bool rowSelectors = lo.RowSelectorsDefault == RowSelectors.Yes;
			bool fixedColumns = false;
			// Read once; it gates all per-column formula-error classes below.
			bool hasCalcReference = lo.HasCalcReference;

			// Iterate over bands
			int i = 0;
			// Flat view renders classes for band 0 only; every other view walks all bands.
			int bandEnd = lo.ViewType == ViewType.Flat ? 1 : lo.Bands.Count;
			for (; i < bandEnd; ++i)
			{
				UltraGridBand band = lo.Bands[i];
				string bandIndex = i.ToString();

				// sb collects a suffix that zeroes the border widths this band's grid-line setting
				// does not draw. For example, Horizontal with compact rendering off yields "
				// border-left-width:0px;\n border-right-width:0px;\n". A value matched by no case
				// leaves sb empty, and the grid-level fallbacks below that require sb.Length > 0
				// are then skipped for this band.
				StringBuilder sb = new StringBuilder();
				switch (band.GridLinesResolved)
				{
					case UltraGridLines.None:
						// this appendstring only affects the cellstyle; for headers and footers, the appendstring will be ""
						// this is done because setting borderwidth for column headers also sets the borderwidth for the header captions, causing awkward-looking headers
						sb.Append(" border-left-width:0px;");
						// This switch tests lo.CompactRendering directly, whereas the grid-level
						// methods further down use UseCompactRendering().
						sb.Append(lo.CompactRendering ? "" : "\n ");
						sb.Append("border-top-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n ");
						sb.Append("border-right-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n ");
						sb.Append("border-bottom-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n");
						break;
					case UltraGridLines.Horizontal:
						sb.Append(" border-left-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n ");
						sb.Append("border-right-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n");
						break;
					case UltraGridLines.Vertical:
						sb.Append(" border-top-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n ");
						sb.Append("border-bottom-width:0px;");
						sb.Append(lo.CompactRendering ? "" : "\n");
						break;
					// Both zeroes no border, but it still appends a separator so sb is non-empty
					// and the fallback classes are still written.
					case UltraGridLines.Both:
						sb.Append(lo.CompactRendering ? " " : "\n");
						break;
				}
				#region Band row classes

				// Render class for data row cells in band
				if (band.HasRowStyle) 
				{
					// The class name is bandIndex, DASH, itemClassStr, and RenderCSSClass adds the
					// "." + lo.Name + DASH prefix. The band's border suffix follows the merged
					// style inside the braces.
					RenderCSSClass(band.RowStyleMerged, concat(bandIndex, DASH, itemClassStr), sb.ToString());
				}
				else if (!lo.RowStyleMerged.IsEmpty(true) && sb.Length > 0) 
				{
					// A band without its own row style repeats the grid row style under its
					// band-prefixed name so that the band's own grid-line suffix applies.
					RenderCSSClass(lo.RowStyleMerged, concat(bandIndex, DASH, itemClassStr), sb.ToString());
				}
				// Render class for data row cells in alternate band
				if (band.HasRowAlternateStyle) 
				{
					RenderCSSClass(band.RowAlternateStyleMerged, concat(bandIndex, DASH, altItemClassStr), sb.ToString());
				}
				else if (lo.HasRowAlternateStyleDefault && sb.Length > 0) 
				{
					RenderCSSClass(lo.RowAlternateStyleMerged, concat(bandIndex, DASH, altItemClassStr), sb.ToString());
				}
				// Render row selector classes
				if(band.HasRowSelectorStyle || band.HasHeaderStyle)
				{
					// A band header style alone is enough to write the row selector class; if the
					// merged style turns out empty, RenderCSSClass writes nothing.
					RenderCSSClass(band.RowSelectorStyleMerged, concat(bandIndex, DASH, rowLabelClassStr));
				}
				else if(band.RowSelectors == RowSelectors.Yes)
				{
					// The band wants row selectors but has no style of its own, so the grid-level
					// rowLabelClassStr class is written after the loop.
					rowSelectors = true;
				}

				// Render class for column headers
				if (band.HasHeaderStyle)
				{
					// This changes the merged header style object itself, defaulting
					// vertical-align to Top before the class is written.
					if(band.HeaderStyleMerged.VerticalAlign == VerticalAlign.NotSet)
						band.HeaderStyleMerged.VerticalAlign = VerticalAlign.Top;
					RenderCSSClass(band.HeaderStyleMerged, concat(bandIndex, DASH, headerClassStr));
				}
				else if(band.ColHeadersVisible != ShowMarginInfo.No)
				{
					colHeadersVisible = true;
				}

				// Render class for column footers
				if (band.HasFooterStyle || band.HasHeaderStyle)
				{
					// As with row selectors, a band header style also triggers the band footer
					// class.
					RenderCSSClass(band.FooterStyleMerged, concat(bandIndex, DASH, footerClassStr));
				}
				else if (band.ColFootersVisible == ShowMarginInfo.Yes) 
				{
					colFootersVisible = true;
				}

				// Render class for band edit cell
				if (band.HasEditCellStyle)
				{
					RenderCSSClass(band.EditCellStyleMerged, concat(bandIndex, DASH, editCellClassStr));
				}
				else if (band.AllowUpdate == AllowUpdate.Yes) 
				{
					// A band that allows updates but has no edit-cell style falls back to the
					// grid-level edit class after the loop.
					editMode = true;
				}

				// Render class for band selected row
				if (band.HasSelectedRowStyle)
				{
					// These use SelectedRowStyle and SelectedHeaderStyle as set on the band, not a
					// merged style.
					RenderCSSClass(band.SelectedRowStyle, concat(bandIndex, DASH, selectedItemClassStr));
				}

				// Render class for band selected header cell
				if (band.HasSelectedHeaderStyle)
				{
					RenderCSSClass(band.SelectedHeaderStyle, concat(bandIndex, DASH, selectedHeaderClassStr));
				}

				#endregion Band row classes

				// Render class for expandable area
				RenderExpAreaBandCSSClass(band);


				// Override css-class styles for outlook view
				if (lo.ViewType == ViewType.OutlookGroupBy)
				{
					// Override outlook groupbyrow
					if (band.HasGroupByRowStyle)
						RenderCSSClass(band.GroupByRowStyleMerged, concat(bandIndex, DASH, groupByRowClassStr));

					// Override outlook selectedgroupbyrow
					if (band.HasSelectedGroupByRowStyle)
						RenderCSSClass(band.SelectedGroupByRowStyle, concat(bandIndex, DASH, selectedGroupByRowClassStr));
				}

				// Becomes true if any column header in this band reports IsFixed; it decides
				// whether the band-level fixed classes are written.
				bool cellFixedColumnClass=false;

				#region Render column classes for invidiual bands in Band view

				// Override css-class styles for individual bands in Band view
				// Also verify if any columns are fixed
				int j, columnCount = band.Columns.Count;
				Infragistics.WebUI.UltraWebGrid.UltraGridColumn column;
				for (j = 0; j < columnCount; ++j)
				{
					column = band.Columns[j];
					string columnIndex = j.ToString();
					if (column.HasHeaderStyle) {
						column.HeaderStyle.renderNoBold = true;
					}

					// Column-level AllowUpdate also enables the grid-level edit-cell class.
					if (column.AllowUpdate == AllowUpdate.Yes)
						editMode = true;

					// Render value list styles
					if(column.HasValueList && column.ValueList.HasStyle && column.ValueList.ValueListItems.Count > 0)
					{
						// Value-list class names begin with valueListClassStr and then the band
						// and column index, unlike the other per-column names, which begin with
						// the band index.
						RenderCSSClass(column.ValueList.Style, concat(valueListClassStr, DASH, bandIndex, DASH, columnIndex));
					}

					// The button class is written only for Button-typed columns that carry a cell
					// button style.
					if(column.HasCellButtonStyle && column.Type == ColumnType.Button)
						RenderCSSClass(column.CellButtonStyle, concat(bandIndex, DASH, columnIndex, DASH, cellButtonClassStr));

					// Render selected cell style
					if (column.HasSelectedCellStyle)
						RenderCSSClass(column.SelectedCellStyle, concat(bandIndex, DASH, columnIndex, DASH, selectedColumnItemClassStr));

					// Render selected header style
					if (column.HasSelectedHeaderStyle)
						RenderCSSClass(column.SelectedHeaderStyle, concat(bandIndex, DASH, columnIndex, DASH, selectedColumnHeaderClassStr));

					if(hasCalcReference)
					{

						// Render calc error style
						if (column.HasFormulaErrorStyle)
						{
							// A formula-error class needs three things: the grid has a calc
							// reference, the column has the style, and the column has an active
							// formula.
							if(column.FormulaHolder.HasActiveFormula)
							{
								RenderCSSClass(column.FormulaErrorStyleMerged, concat(bandIndex, DASH, columnIndex, DASH, calcErrorClassStr));

							}
						}
						// Render footer calc error style
						if(column.HasFooter)
						{
							ColumnFooter columnFooter = column.Footer;
							// A footer also needs its own calc reference, in addition to the
							// grid-level one checked above.
							if (columnFooter.HasFormulaErrorStyle && columnFooter.HasCalcReference)
							{
								if(columnFooter.FormulaHolder.HasActiveFormula)
								{
									RenderCSSClass(columnFooter.FormulaErrorStyleMerged, concat(bandIndex, DASH, columnIndex, DASH, footerErrorClassStr));
								}
							}
						}
					}

					// The OR accumulates, so a single fixed header among the columns is enough to
					// mark the band.
					cellFixedColumnClass |= column.Header.IsFixed;

					// Fixed-header mode writes DIV sizing rules for each non-fixed column, or for
					// every column when the browser level is Xml.
					if(useFixedHeaders)
					{
						// Render column div styles for fixed row
						if(!column.Header.Fixed || lo.Grid.Browser == BrowserLevel.Xml)
						{
							// For band 0, column 3 the selector is "DIV." + lo.Name + "-" +
							// cellDivFix + "-0-3".
							iwl(concat("DIV.", lo.Name, "-", cellDivFix, "-", bandIndex, "-", columnIndex));
							iwl("{");
							indent();

							// Only pixel widths are kept; any other unit produces a rule with no
							// width declaration.
							Unit width = column.WidthResolved;
							if(width.Type != UnitType.Pixel)
								width = Unit.Empty;

							// Reduce width value by border and padding, if compatibility issues are causing width overruns
							if(lo.Browser == BrowserTarget.Net6 && lo.Grid.Page.Request.UserAgent.IndexOf("7.2") >= 0 && !width.IsEmpty)
							{
								// For Net6 targets whose user agent contains "7.2", left and right
								// borders and padding are subtracted from the width. Example:
								// width 100, BorderDetails.WidthLeft 1, no WidthRight, BorderWidth
								// 2, padding 3 and 3 gives 100-1-2-3-3 = 91. Each step casts to
								// int, truncating fractions.
								GridItemStyle cellStyle = column.CellStyleMerged;
								if(cellStyle.HasBorderDetails)
								{
									// On each side a BorderDetails width takes precedence over the
									// shared BorderWidth. Without BorderDetails, BorderWidth is
									// subtracted twice.
									if(!cellStyle.BorderDetails.WidthLeft.IsEmpty)
										width = (int)(width.Value - cellStyle.BorderDetails.WidthLeft.Value);
									else if(!cellStyle.BorderWidth.IsEmpty)
										width = (int)(width.Value - cellStyle.BorderWidth.Value);
									if(!cellStyle.BorderDetails.WidthRight.IsEmpty)
										width = (int)(width.Value - cellStyle.BorderDetails.WidthRight.Value);
									else if(!cellStyle.BorderWidth.IsEmpty)
										width = (int)(width.Value - cellStyle.BorderWidth.Value);
								}
								else if(!cellStyle.BorderWidth.IsEmpty)
									width = (int)(width.Value - cellStyle.BorderWidth.Value * 2);
								if(cellStyle.HasPadding)
								{
									if(!cellStyle.Padding.Left.IsEmpty)
										width = (int)(width.Value - cellStyle.Padding.Left.Value);
									if(!cellStyle.Padding.Right.IsEmpty)
										width = (int)(width.Value - cellStyle.Padding.Right.Value);
								}
							}

							if(!width.IsEmpty)
								iwl(concat("width:", width.ToString(), ";"));
							// Height always comes from the band row height, even when no width was
							// written.
							iwl(concat("height:", band.RowHeightResolved.ToString(), ";"));
							iwl("overflow:hidden;");
							// The per-column DIVs set ltr, while the scroll class written after
							// the loop sets rtl.
							iwl("direction:ltr;");
							outdent();
							siwl("}");

							// Reduce width value by border and padding, if compatibility issues are causing width overruns
							width = column.WidthResolved;
							// The width is recomputed from WidthResolved without the pixel-only
							// filter, and the header style's borders and padding are used here in
							// place of the cell style's.
							if(lo.Browser == BrowserTarget.Net6 && lo.Grid.Page.Request.UserAgent.IndexOf("7.2") >= 0 && !width.IsEmpty)
							{
								GridItemStyle headerStyle = column.HeaderStyleMerged;
								if(headerStyle.HasBorderDetails)
								{
									if(!headerStyle.BorderDetails.WidthLeft.IsEmpty)
										width = (int)(width.Value - headerStyle.BorderDetails.WidthLeft.Value);
									else if(!headerStyle.BorderWidth.IsEmpty)
										width = (int)(width.Value - headerStyle.BorderWidth.Value);
									if(!headerStyle.BorderDetails.WidthRight.IsEmpty)
										width = (int)(width.Value - headerStyle.BorderDetails.WidthRight.Value);
									else if(!headerStyle.BorderWidth.IsEmpty)
										width = (int)(width.Value - headerStyle.BorderWidth.Value);
								}
								else if(!headerStyle.BorderWidth.IsEmpty)
									width = (int)(width.Value - headerStyle.BorderWidth.Value * 2);
								if(headerStyle.HasPadding)
								{
									if(!headerStyle.Padding.Left.IsEmpty)
										width = (int)(width.Value - headerStyle.Padding.Left.Value);
									if(!headerStyle.Padding.Right.IsEmpty)
										width = (int)(width.Value - headerStyle.Padding.Right.Value);
								}
							}

							// Render column div styles for header fixed row
							Unit height = band.HeaderStyleMerged.Height.IsEmpty ?
								(lo.HeaderStyleMerged.Height.IsEmpty ? band.RowHeightResolved : lo.HeaderStyleMerged.Height) :
								band.HeaderStyleMerged.Height;
							// Header DIV height is taken from the band header style, then from the
							// grid header style, then from the band row height. The width check
							// below leaves out percentage widths.
							iwl(concat("DIV.", lo.Name, "-", headDivFix, "-", bandIndex, "-", columnIndex));
							iwl("{");
							indent();
							if(!width.IsEmpty && width.Type != UnitType.Percentage)
								iwl(concat("width:", width.ToString(), ";"));
							iwl(concat("height:", height.ToString(), ";"));
							iwl("overflow:hidden;");
							iwl("direction:ltr;");
							outdent();
							iwl("}");

							// Footer DIVs are written only when footers resolve to Yes for the
							// band. Their height is chosen the same way from the band and grid
							// footer styles, and they reuse the header-adjusted width.
							if(band.ColFootersVisibleResolved == ShowMarginInfo.Yes)
							{
								height = band.FooterStyleMerged.Height.IsEmpty ?
									(lo.FooterStyleMerged.Height.IsEmpty ? band.RowHeightResolved : lo.FooterStyleMerged.Height) :
									band.FooterStyleMerged.Height;
								siwl(concat("DIV.", lo.Name, "-", footDivFix, "-", bandIndex, "-", columnIndex));
								siwl("{");
								indent();
								if(!width.IsEmpty)
									siwl(concat("width:", width.ToString(), ";"));
								siwl(concat("height:", height.ToString(), ";"));
								siwl("overflow:hidden;");
								siwl("direction:ltr;");
								outdent();
								siwl("}");
							}

						}
					}
				}
				#endregion Render column classes for invidiual bands in Band view

				// Render style class for fixed row in Band View
				if (cellFixedColumnClass)
				{
					// Render fixed class for cells
					if (lo.Bands[i].HasFixedCellStyle)
						RenderCSSClass(lo.Bands[i].FixedCellStyleMerged, concat(bandIndex, DASH, fixedCellClassStr), sb.ToString());
					else if (lo.HasFixedCellStyleDefault && sb.Length > 0)
						RenderCSSClass(lo.FixedCellStyleMerged, concat(bandIndex, DASH, fixedCellClassStr), sb.ToString());

					// Render fixed class for headers
					if (lo.Bands[i].HasFixedHeaderStyle)
						RenderCSSClass(lo.Bands[i].FixedHeaderStyleMerged, concat(bandIndex, DASH, fixedHeaderClassStr), sb.ToString());
					else if (lo.HasFixedHeaderStyleDefault && sb.Length > 0)
						RenderCSSClass(lo.FixedHeaderStyleMerged, concat(bandIndex, DASH, fixedHeaderClassStr), sb.ToString());

					// Render fixed class for footers
					if (lo.Bands[i].HasFixedFooterStyle)
						RenderCSSClass(lo.Bands[i].FixedFooterStyleMerged, concat(bandIndex, DASH, fixedFooterClassStr), sb.ToString());
					else if (lo.HasFixedFooterStyleDefault && sb.Length > 0)
						RenderCSSClass(lo.FixedFooterStyleMerged, concat(bandIndex, DASH, fixedFooterClassStr), sb.ToString());
				}
				// Collects across all bands; any band with a fixed column enables the grid-level
				// fixed classes after the loop.
				fixedColumns |= cellFixedColumnClass;
			}

			if(useFixedHeaders)
			{
				// The scroll container class is written once, after all bands, and only in
				// fixed-header mode.
				siwl(concat(".", lo.Name, "-", cellDivScr));
				siwl("{");
				indent();
				siwl("width:100%;");
				siwl("height:100%;");
				siwl("overflow:hidden;");
				siwl("direction:rtl;");
				outdent();
				siwl("}");
			}

			// Render fixed class for data cells
			if (fixedColumns)
			{
				// Grid-level fixed classes are written without a border suffix, and only when at
				// least one band had a fixed column header.
				if (lo.HasFixedCellStyleDefault)	
					RenderCSSClass(lo.FixedCellStyleMerged, fixedCellClassStr);
				if (lo.HasFixedHeaderStyleDefault)
					RenderCSSClass(lo.FixedHeaderStyleMerged, fixedHeaderClassStr);
				if (lo.HasFixedFooterStyleDefault)
					RenderCSSClass(lo.FixedFooterStyleMerged, fixedFooterClassStr);
			}

			// The grid class uses EditCellStyleDefault rather than a merged style, and it requires
			// update to be allowed somewhere in the grid, its bands or its columns.
			if (editMode && lo.HasEditCellStyleDefault) {
				RenderCSSClass(lo.EditCellStyleDefault, editCellClassStr);
			}

			// Render class for row selectors
			if (rowSelectors) {
				RenderCSSClass(lo.RowSelectorStyleMerged, rowLabelClassStr);
			}

			// Render classes for headers and footers
			if (colHeadersVisible) {
				// Like the band headers, the grid header style defaults to Top vertical alignment,
				// changing the merged style object itself.
				if(lo.HeaderStyleMerged.VerticalAlign == VerticalAlign.NotSet)
					lo.HeaderStyleMerged.VerticalAlign = VerticalAlign.Top;
				RenderCSSClass(lo.HeaderStyleMerged, headerClassStr);
				RenderCSSClass(lo.SelectedHeaderStyleMerged, selectedHeaderClassStr);
			}
			if (colFootersVisible) {
				RenderCSSClass(lo.FooterStyleMerged, footerClassStr);
			}

			wl();
			// Closes the comment and style element opened at the start.
			iwl("--></style>");
		}

		/// <summary>
		/// Walks the rows depth-first, recursing into child rows, and writes row-specific selector
		/// classes named from each row's level string with its first character removed. An empty
		/// level string would make Substring throw.
		/// </summary>
		private void RenderRowCellCSSClasses(RowsCollection rows)
		{
			for(int i = 0; i< rows.Count; i++)
			{
				string rowLevel = rows[i].GetRowLevel();
				rowLevel = rowLevel.Substring(1,rowLevel.Length-1);
				// A row gets a class only when it has its own selector style and its band resolves
				// row selectors to Yes.
				if(rows[i].HasRowSelectorStyle && rows.Band.RowSelectorsResolved == RowSelectors.Yes)
				{
					RenderCSSClass(rows[i].RowSelectorStyleMerged, concat(rowLevel, DASH, rowLabelClassStr));
				}
				if(rows[i].HasChildRows)
					RenderRowCellCSSClasses(rows[i].Rows);
			}
		}

		/// <summary>
		/// Writes ".&lt;Name&gt;&lt;DASH&gt;&lt;name&gt;{ ... }" unless the style is empty.
		/// Declarations are separated by newLine unless UseCompactRendering() is true.
		/// </summary>
		protected override void RenderCSSClass(GridItemStyle style, string name)
		{
			if (style.IsEmpty(true))
				return;

			swl(concat(".", lo.Name, DASH, name));
			swl("{");
			w(writeStyles(style, UseCompactRendering() ? "" : newLine));
			swl("}");
		}
		
		/// <summary>
		/// Same as the two-argument form, except addString (here the border suffix) is appended
		/// inside the braces after the style declarations; it is dropped whenever the style itself
		/// is empty.
		/// </summary>
		protected void RenderCSSClass(GridItemStyle style, string name, string addString)
		{
			if (style.IsEmpty(true))
				return;

			swl(concat(".", lo.Name, DASH, name));
			swl("{");
			w(writeStyles(style, UseCompactRendering() ? "" : newLine));
			w(addString);
			swl("}");
		}

		private bool UseCompactRendering()
		{
			// True only when CompactRendering is set and the target is IE6. The second clause
			// holds only if IE5 is the enum's default value.
			return lo.CompactRendering && (lo.Browser == BrowserTarget.IE6 || lo.Browser == default(BrowserTarget) && lo.Browser == BrowserTarget.IE5);
		}

		/// <summary>
		/// The grid row class takes its border suffix from GridLinesDefault; Both and unlisted
		/// values leave the suffix empty.
		/// </summary>
		protected void RenderItemCSSClass()
		{
			if (lo.RowStyleMerged.IsEmpty(true))
				return;

			// Force border remove on Each:-(
			string border = "";
			switch (lo.GridLinesDefault)
			{
				case UltraGridLines.None:
					border = " border-left-width:0px;" + (UseCompactRendering() ? "" : "\n ") +
						"border-top-width:0px;" + (UseCompactRendering() ? "" : "\n ") +
						"border-right-width:0px;" + (UseCompactRendering() ? "" : "\n ") +
						"border-bottom-width:0px;" + (UseCompactRendering() ? "" : "\n");
					break;
				case UltraGridLines.Horizontal:
					border = " border-left-width:0px;" + (UseCompactRendering() ? "" : "\n ") +
						"border-right-width:0px;" + (UseCompactRendering() ? "" : "\n");
					break;
				case UltraGridLines.Vertical:
					border = " border-top-width:0px;" + (UseCompactRendering() ? "" : "\n ") +
						"border-bottom-width:0px;" + (UseCompactRendering() ? "" : "\n");
					break;
			}

			swl(concat(".", lo.Name, DASH, itemClassStr));
			swl("{");
			w(writeStyles(lo.RowStyleMerged, UseCompactRendering() ? "" : newLine));
			w(border);
			swl("}");
		}

		protected void RenderAlternativeItemCSSClass()
		{
			// The alternate-row class is skipped unless the grid defines a default alternate
			// style, and it follows the same border-suffix rules as the item class.
			if (!lo.HasRowAlternateStyleDefault)
				return;

			bool compactRendering = UseCompactRendering();
			// Force border remove on Each:-(
			StringBuilder sb = new StringBuilder();
			switch (lo.GridLinesDefault)
			{
				case UltraGridLines.None:
					sb.Append(" border-left-width:0px;");
					sb.Append(compactRendering ? "" : "\n ");
					sb.Append("border-top-width:0px;");
					sb.Append(compactRendering ? "" : "\n ");
					sb.Append("border-right-width:0px;");
					sb.Append(compactRendering ? "" : "\n ");
					sb.Append("border-bottom-width:0px;");
					sb.Append(compactRendering ? "" : "\n");
					break;
				case UltraGridLines.Horizontal:
					sb.Append(" border-left-width:0px;");
					sb.Append(compactRendering ? "" : "\n ");
					sb.Append("border-right-width:0px;");
					sb.Append(compactRendering ? "" : "\n");
					break;
				case UltraGridLines.Vertical:
					sb.Append(" border-top-width:0px;");
					sb.Append(compactRendering ? "" : "\n ");
					sb.Append("border-bottom-width:0px;");
					sb.Append(compactRendering ? "" : "\n");
					break;
			}

			swl(concat(".", lo.Name, DASH, altItemClassStr));
			swl("{");
			w(writeStyles(lo.RowAlternateStyleMerged, compactRendering ? "" : newLine));
			w(sb.ToString());
			swl("}");
		}

		protected void RenderSelectedItemCSSClass()
		{
			// The selected-row class reads SelectedRowStyleDefault and zeroes borders the same way
			// as the item class.
			if (lo.SelectedRowStyleDefault.IsEmpty(true))
				return;

			bool compactRendering = UseCompactRendering();

			// Force border remove on Each:-(
			string border = "";
			switch (lo.GridLinesDefault) {
				case UltraGridLines.None:
					border = " border-left-width:0px;" + (compactRendering ? "" : "\n ") +
						"border-top-width:0px;" + (compactRendering ? "" : "\n ") +
						"border-right-width:0px;" + (compactRendering ? "" : "\n ") +
						"border-bottom-width:0px;" + (compactRendering ? "" : "\n");
					break;
				case UltraGridLines.Horizontal:
					border = " border-left-width:0px;" + (compactRendering ? "" : "\n ") +
						"border-right-width:0px;" + (compactRendering ? "" : "\n");
					break;
				case UltraGridLines.Vertical:
					border = " border-top-width:0px;" + (compactRendering ? "" : "\n ") +
						"border-bottom-width:0px;" + (compactRendering ? "" : "\n");
					break;
			}

			swl(concat(".", lo.Name, DASH, selectedItemClassStr));
			swl("{");
			w(writeStyles(lo.SelectedRowStyleDefault, compactRendering ? "" : newLine));
			w(border);
			swl("}");
		}

	}

}
