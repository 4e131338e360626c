/*
 * Renders each grid cell as an HTML table cell with client-side attributes, and renders group-by
 * row and group-by box label class attributes. RenderCell decides whether a cell is emitted at
 * all, then writes the opening td. RenderCellPreArea adds its attributes, and the before, text and
 * after hooks write its content. The class field mergedCells carries active row and column spans
 * from cell to cell, so cells covered by an earlier span are skipped. Fixed-header mode wraps
 * non-fixed cells in two divs that RenderCellBeforeText opens and RenderCellAfterText closes, and
 * moves the cell's style from the td onto the inner div.
 */
using System;
using System.Web;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGrid.Design;
namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		protected override void RenderCell(UltraGridRow row, UltraGridColumn column)
		{
			if (column.ServerOnly) 
				return;
			// In OutlookGroupBy view a group-by column gets a cell only if it is the last sorted
			// column and every column of the band is grouped; otherwise its value is shown by the
			// group rows.
			if (column.IsGroupByColumn && lo.ViewType == ViewType.OutlookGroupBy && (currentBand.SortedColumns.IndexOf(column) != currentBand.SortedColumns.Count - 1 || currentBand.GrouppedColumnsCount() != currentBand.Columns.Count))
				return;
			UltraGridCell cell = row.Cells[column.Index];
			if (cell == null) return;
			// For a merged column, a cell whose value equals the previous row's (both null, or
			// Equals) is skipped, because the first row of the run writes a rowspan covering it.
			// The paging and child-row conditions mirror the stop rules of the rowspan count in
			// RenderCellPreArea.
			if (column.MergeCells && null != row.PrevRow && 
				!(lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && 
				row.Index <= (lo.Pager.CurrentPageIndex - 1)* lo.Pager.PageSize) && 
				(lo.ViewType == default(ViewType) || !row.PrevRow.HasChildRows || 
				row.Band.ExpandableResolved == Expandable.No) && (cell.Value == null && row.PrevRow.Cells[column.Index].Value == null || (cell.Value != null && cell.Value.Equals(row.PrevRow.Cells[column.Index].Value))))
				return;
			// Each editor kind sets its own bit in hasEditableCells: value-list dropdowns,
			// multiline text and plain editing, so several kinds can be recorded at once.
			if (cell.AllowEditing == AllowEditing.Yes) 
			{
				if (cell.Column.Type == ColumnType.DropDownList && cell.Column.HasValueList && cell.Column.ValueList.ValueListItems.Count > 0)
					hasEditableCells |= 0x2;               
				else if (cell.Column.CellMultiline == CellMultiline.Yes)
					hasEditableCells |= 0x4;    
				else 
					hasEditableCells |= 0x1;
			}
			// i only advances when nothing is removed. A cell inside an earlier span returns here.
			// Spans from another band, or whose last row is above this row, are pruned.
			for (int i = 0 ; i < mergedCells.Count ; ) 
			{
				UltraGridCell mergedCell = (UltraGridCell)mergedCells[i];
				if (cell.Band == mergedCell.Band && cell.Column.Index >= mergedCell.Column.Index && cell.Column.Index < mergedCell.Column.Index + mergedCell.ColSpan && cell.Row.Index >= mergedCell.Row.Index && cell.Row.Index < mergedCell.Row.Index + mergedCell.RowSpan && cell.Row.ParentCollection == mergedCell.Row.ParentCollection)
					return; 
				if (cell.Band != mergedCell.Band || cell.Row.Index >= mergedCell.Row.Index + mergedCell.RowSpan)
					mergedCells.Remove(mergedCell);
				else 
					i++;
			}
			if ((cell.ColSpan > 1 && !cell.Column.Hidden && !cell.Column.IsGroupByColumn && !cell.Column.ServerOnly) || (cell.RowSpan > 1 && !cell.Row.Hidden)) 
			{
				// ColSpan is cut at the band's last column or at the first merged column. For
				// example, ColSpan 3 at column 4 of a 5-column band stops at i=1 and becomes 1. If
				// the cell's own column merges, i is 0 and the span is kept at 1.
				for (int i = 0 ; i < cell.ColSpan ; i++)
					if (cell.Column.Index + i >= cell.Row.Band.Columns.Count || cell.Row.Band.Columns[cell.Column.Index + i].MergeCells) 
					{
						cell.ColSpan = i;
						if (cell.ColSpan == 0) 
						{
							cell.ColSpan = 1;
							break;
						}
						else break;
					}
				// RowSpan is cut at the end of the parent collection or at the first row with
				// child rows, this cell's own row included; as above, a zero result is raised back
				// to 1.
				for (int i = 0 ; i < cell.RowSpan ; i++)
					if (cell.Row.Index + i >= cell.Row.ParentCollection.Count || cell.Row.ParentCollection[cell.Row.Index + i].HasChildRows) 
					{
						cell.RowSpan = i;
						if (cell.RowSpan == 0) 
						{
							cell.RowSpan = 1;
							break;
						}
						else break;
					}
				// Registering the cell lets later cells it covers be skipped by the loop above;
				// client sorting is turned off once any spanning cell exists.
				mergedCells.Add(cell);
				allowClientSort = false;
			}
			siw("<td");
			RenderCellPreArea(row, column);
			w(">");
			RenderCellBeforeText(cell);
			RenderCellText(cell);
			RenderCellAfterText(cell);
			// Always append a CRLF so IE renders it properly
			swl("");		
		}

		/// <summary>
		/// The two divs opened here are closed by RenderCellAfterText before its base call, so the
		/// nesting matches the base output.
		/// </summary>
		protected override void RenderCellBeforeText(UltraGridCell cell) 
		{
			base.RenderCellBeforeText(cell);
			if (useFixedHeaders && !cell.Column.Header.Fixed) 
			{
				// The resolved class and style go on the inner div instead of the td, which
				// RenderCellPreArea leaves unstyled in this mode.
				String className = ResolveStyleString(cell, 0), style = ResolveStyleString(cell, 1);
				if (className.Length > 0) 
					className = className + " ";
				if (style.Length > 0)
					style = " style='" + style + "'";
				this.w("<div class='");
				this.w(lo.Name);
				this.w("-");
				this.w(cellDivScr);
				this.w("'>");
				this.w("<div class='");
				this.w(className);
				this.w(lo.Name);
				this.w("-");
				this.w(cellDivFix);
				this.w("-");
				this.w(cell.Column.Band.Index.ToString());
				this.w("-");
				this.w(cell.Column.Index.ToString());
				this.w("'");				
				this.w(style);
				this.w(">");
			}
		}
		protected override void RenderCellAfterText(UltraGridCell cell) 
		{
            if (useFixedHeaders && !cell.Column.Header.Fixed) 
			{
				w("</div></div>");
			}
            
			base.RenderCellAfterText(cell);
		}

         
		/// <summary>
		/// Builds the cell's inner HTML as a string. A templated cell with a cell item renders its
		/// control straight to the output and returns an empty string.
		/// </summary>
		protected String GetRenderedCellText(UltraGridCell cell)
		{
			StringBuilder sb = new StringBuilder();
			String ret = null;
			String cellText = cell.GetText();
            
			switch (cell.Column.Type) 
			{
                case ColumnType.CheckBox:
				{
					// The cell is unchecked for a null value, an empty or "false" string, a Text
					// of "false" or a display text of "0"; any other non-Boolean value counts as
					// checked.
					bool isChecked = false;
					if (cell.Value is Boolean)
						isChecked = (Boolean)cell.Value;
                    else if (null == cell.Value || (cell.Value is string && (((string)cell.Value).Length == 0 || ((string)cell.Value).ToLower(CultureInfo.CurrentCulture).Equals("false"))) || cell.Text.ToLower(CultureInfo.CurrentCulture).Equals("false") || cellText.Equals("0"))
						isChecked = false;
					else
					{
                        isChecked = true;
					}
					ret = RenderCellCheckbox(cell, isChecked);
                    break;
				}
                case ColumnType.Button:
                    // A real button is rendered only when it is always shown and the grid's
                    // ReadOnly is NotSet; otherwise the column shows plain text like the default
                    // case.
                    if (cell.Column.CellButtonDisplay == CellButtonDisplay.Always && lo.ReadOnly == ReadOnly.NotSet)
                        ret = RenderCellButton(cell);
                    else
                        ret = ReplaceLeadTrailSpaces(cell.Column.ConvertToBrowserFriendly(cellText), cell.Column.CellMultiline == CellMultiline.Yes);
                    break;
                case ColumnType.HyperLink:
                    {
                        string polColor = "";
                        if (cell.Column.ChangeLinksColor)
                            polColor = " style='color:#" + this.tohex(((Infragistics.WebUI.Shared.Style)ResolveStyle(cell)).ForeColor.ToArgb()) + ";'";

                        if (null != cellText)
                        {
                            string texturl = cellText;
                            string target = string.Empty;

                            if (texturl.StartsWith("@"))
                            {
                                texturl = texturl.Substring(1);
                                if (texturl.StartsWith("["))
                                {
                                    int index = texturl.IndexOf("]");

                                    if (index > 0)
                                    {
                                        target = texturl.Substring(1, index - 1);
                                        texturl = texturl.Substring(index + 1);
                                    }
                                    else
                                        texturl = texturl.Substring(1);
                                }
                                else
                                target = "_blank";

                                if (cell.Column.Type == ColumnType.HyperLink)
                                    cellText = texturl;
                            }

                            // Any "@" left in the URL switches the href to mailto. Empty text is
                            // followed by a non-breaking space so the link cell keeps its size.
                            ret = this.concat("<a href=\"", texturl.IndexOf('@') < 0 ? "" : "mailto:", cell.Column.ConvertToBrowserFriendly(texturl, true),
                                "\"", target.Length > 0 ? " target=\"" + target + "\"" : "",
                            " tabindex=\"-1\"", polColor, ">", cellText.Length == 0 ? "" : cell.Column.ConvertToBrowserFriendly(cellText),
                                    "</a>", cellText.Length == 0 ? "&nbsp;" : "");
                        }
                        else
                            ret = this.concat("<a href=", QUOTE, QUOTE, " tabindex=-1", polColor, ">",
                                null == cell.Column.NullTextResolved || cell.Column.NullTextResolved.Length == 0 ? "" : cell.Column.ConvertToBrowserFriendly(cell.Column.NullTextResolved, true),
                                    "</a>", null == cell.Column.NullTextResolved || cell.Column.NullTextResolved.Length == 0 ? "&nbsp;" : "");
                        break;
                    }
                default:
                    ret = ReplaceLeadTrailSpaces(cell.Column.ConvertToBrowserFriendly(cellText), cell.Column.CellMultiline == CellMultiline.Yes);
                    break;
            }
        

            // Templated cells bypass ret entirely. When CellItemIndex is past the end of
            // CellItems, nothing is written and the result is empty.
            if (cell.Column is TemplatedColumn && (cell.Column as TemplatedColumn).CellTemplate != null && cell.CellItemIndex != -1)
                {
                TemplatedColumn column = cell.Column as TemplatedColumn;
                CellItem cellItem = null;
                if (column.CellItems.Count > cell.CellItemIndex)
                    cellItem = column.CellItems[cell.CellItemIndex] as CellItem;
                if (null != cellItem)
                    cellItem.RenderControl(o);
            }
            else
            {
                // Non-wrapping styles wrap the content in nobr. An empty ret becomes a
                // non-breaking space, and a null ret uses the null text, or a non-breaking space,
                // so the td never ends up empty.
                if (false == cell.StyleMerged.Wrap)
                    sb.Append("<nobr>");
                if (null != ret)
                {
                    if (ret.Length > 0)
                        sb.Append(ret);
                    else
                        sb.Append("&nbsp;");
                }
                else
                    if (cell.Column.NullTextResolved != null && cell.Column.NullTextResolved.Length > 0)
                    sb.Append(cell.Column.ConvertToBrowserFriendly(cell.Column.NullTextResolved));
                else
                    sb.Append("&nbsp;");
                if (false == cell.StyleMerged.Wrap)
                    sb.Append("</nobr>");
            }
            return sb.ToString();
        }
		protected override void RenderCellText(UltraGridCell cell)
		{
			w(GetRenderedCellText(cell));
		}
		/// <summary>
		/// With the IE5 target and an explicit button width or height, no inline style is written.
		/// Otherwise each dimension left unset is filled to 100% of the cell.
		/// </summary>
		protected virtual String RenderCellButton(UltraGridCell cell)
		{
            String cellText = cell.Column.ConvertToBrowserFriendly(cell.GetText());
            String buttonStyle;

            if ( lo.Browser == BrowserTarget.IE5 && cell.Column.HasCellButtonStyle 
                && (!cell.Column.CellButtonStyle.Width.IsEmpty || !cell.Column.CellButtonStyle.Height.IsEmpty))
            {
                buttonStyle = "";
            }
            else
            {
                buttonStyle = this.concat(" style=\"", cell.Column.CellButtonStyle.Width.IsEmpty ? "width:100%;" : "",
                    cell.Column.CellButtonStyle.Height.IsEmpty ? "height:100%;" : "", "\"");
            }

            // The class combines any CssClass with a per-band, per-column generated name.
            // Section508Compliant adds a title made of the header text and the cell text.
            return this.concat("<input type=button", buttonStyle,
                " value=\"", cellText, "\" onclick=\"igtbl_colButtonClick(event,'", lo.Name, "');\"",
                cell.Column.HasCellButtonStyle ? this.concat(" class=\"", 0 < cell.Column.CellButtonStyle.CssClass.Length ? cell.Column.CellButtonStyle.CssClass + " " : "", lo.Name, DASH, cell.Column.Band.Index.ToString(), DASH,
                cell.Column.Index.ToString(), DASH, cellButtonClassStr, "\"") : "",
                " tabindex=\"-1\"", lo.Section508Compliant ? this.concat(" title=\"", cell.Column.ConvertToBrowserFriendly(cell.Column.HeaderText, true), ": ", cellText, "\"") : "", ">");
		}	
		/// <summary>
		/// The checkbox is disabled unless the cell is editable. IE5 and IE6 targets hook
		/// onpropertychange and other targets hook onchange, both calling the client change handler
		/// with the grid name.
		/// </summary>
		protected virtual String RenderCellCheckbox(UltraGridCell cell, bool cellValue)
		{
            return this.concat("<input type=checkbox", cell.IsEditable() ? "" : " disabled", lo.Browser == BrowserTarget.IE5 || lo.Browser == BrowserTarget.IE6 ? " onpropertychange" : " onchange", "='igtbl_chkBoxChange(event,\"",
                lo.Name, "\");'", cellValue ? " checked" : "", cell.Column.HasCellButtonStyle ? " class='" + (0 < cell.Column.CellButtonStyle.CssClass.Length ? cell.Column.CellButtonStyle.CssClass + " " : "") +
                lo.Name + DASH + cell.Column.Band.Index + DASH + cell.Column.Index + DASH + cellButtonClassStr + "'" : "", " tabindex=-1>");
		}
		/// <summary>
		/// A band-level group-by row style takes precedence over the grid-level one, and each has
		/// its own generated class name. A non-empty style on the row itself is added inline after
		/// the class.
		/// </summary>
		protected override void RenderGroupByRowStyleClass(UltraGridRow row)
		{
			if (row.Band.HasGroupByRowStyle)
			{
				GridItemStyle gis = row.Band.GroupByRowStyleMerged;
                String styleClass = GetStyleName(gis,  this.concat(lo.Name, DASH, row.Band.Index.ToString(), DASH, groupByRowClassStr));
                if (styleClass.Length > 0)
					this.wf(" class='{0}'", styleClass);
			}
			else 
			{
				GridItemStyle gis = lo.GroupByRowStyleMerged;
                String styleClass = GetStyleName(gis, this.concat(lo.Name,  DASH, groupByRowClassStr));
                if (styleClass.Length > 0)
					this.wf(" class='{0}'", styleClass);
			}
            if (row.HasStyle && !row.Style.IsEmpty())
				this.wf(" style='{0}'", writeStyles(row.Style, ""));
        }
		protected override void RenderGroupByBoxBandLabelStyleClass()
		{
			GridItemStyle gis = lo.GroupByBox.BandLabelStyleMerged;
            String styleClass = GetStyleName(gis, this.concat(lo.Name, DASH, groupByBoxBandLabelClassStr));
            if (styleClass.Length > 0)
				this.wf(" class='{0}'",styleClass);
		}


		/// <summary>
		/// The td id is built from the grid name, "rc", the row level and the column index.
		/// Selected cells append that quoted id to the comma-separated selectedCellsInfo, which is
		/// created on first use.
		/// </summary>
		protected override void RenderCellPreArea(UltraGridRow row, UltraGridColumn column)
		{
			String level = row.GetRowLevel();
			UltraGridCell cell = row.Cells[column.Index]; 

            String tagID = String.Format("{0}rc{1}_{2}", lo.Name, level, column.Index);

			wf(" id='{0}'", tagID);
			if (cell.Selected) 
			{
				if (selectedCellsInfo == null)
					selectedCellsInfo = new StringBuilder();
				if (selectedCellsInfo.Length > 0) 
					selectedCellsInfo.Append(COMMA);
				selectedCellsInfo.Append(QUOTE);
				selectedCellsInfo.Append(tagID);
				selectedCellsInfo.Append(QUOTE);
			}
			// Counts following rows holding the same value as this cell, stopping at a null row,
			// at the start of the next page under internal paging, or, outside the default view,
			// after a row with child rows. Values A, A, A, B give the first row rowspan 3.
			if (column.MergeCells) 
			{
				int rowSpan = 1, r = row.Index + 1;

				while (
					(null != row.ParentCollection[r]) &&
					!(lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && 
					r >= lo.Pager.CurrentPageIndex* lo.Pager.PageSize) && 
					(lo.ViewType == default(ViewType) || 
					!row.ParentCollection[r].PrevRow.HasChildRows) && 
					(row.ParentCollection[r].Cells[column.Index].Value == null && 
					cell.Value == null || 
					(cell.Value != null && cell.Value.Equals(row.ParentCollection[r].Cells[column.Index].Value))))
				{
					r++;
					rowSpan++;
				}
				if (rowSpan > 1)
					wf(" rowspan='{0}'", rowSpan);
			} 
			else if (cell.ColSpan > 1 || cell.RowSpan > 1) 
			{
				if (cell.ColSpan > 1)
					wf(" colspan='{0}'", cell.ColSpan);
				if (cell.RowSpan > 1) 
				{
					// The written rowspan follows the same stop rules and is capped by RowSpan, so
					// it can be smaller than the stored span.
					int r = 1;
					for (int rowIndex = row.Index + 1 ; null != row.ParentCollection[rowIndex] && !
						(lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && 
						rowIndex >= lo.Pager.CurrentPageIndex* lo.Pager.PageSize) && 
						(lo.ViewType == default(ViewType) || 
						!row.ParentCollection[rowIndex].PrevRow.HasChildRows) && r < cell.RowSpan ; rowIndex++, r++);
					if (r > 1)
						wf(" rowspan='{0}'", r);
				}
			}
			// In fixed-header mode a non-fixed column's style was moved to the inner div, so only
			// hidden columns get display:none on the td here.
			if (!useFixedHeaders || cell.Column.Header.Fixed)
				w(ResolveStyleString(cell));
			else if (cell.Column.Hidden && useFixedHeaders && !cell.Column.Header.Fixed)
				w(" style='display:none;'");
			// Cancels mousedown on always-visible buttons, matching the condition
			// GetRenderedCellText uses to render them.
			if (column.Type == ColumnType.Button && column.CellButtonDisplay == CellButtonDisplay.Always && lo.ReadOnly == ReadOnly.NotSet)
				w(" onmousedown='return igtbl_cancelEvent(event);'");
			if (cell.AllowEditing != AllowEditing.NotSet)
				wf(" allowedit='{0}'", Enum.Format(typeof(AllowEditing), cell.AllowEditing, "G").ToLower(CultureInfo.CurrentCulture));
			// The level attribute uses the page-relative row level minus its first character,
			// joined to the column index.
			if (lo.ViewType == ViewType.OutlookGroupBy || (lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 0)) 
				wf(" level='{0}_{1}'", row.GetPageRowLevel(lo).Substring(1), column.Index);

            // Have the column return its text as if it is being rendered in 'en-US' culture.
            String text = column.ConvertToBrowserFriendly(column.GetCulturedText(cell.Value, CultureInfo.CreateSpecificCulture("en-US")));
			if (text == null)
				text = String.Empty;
			if (cell.Value != null ) 
			{
				bool done = false;
                // unmaskedValue carries the culture-neutral text. It is written when a format or
                // an editor that can render the data type applies to a non-dropdown column, or
                // when a date or number value is shown in a culture other than en-US.
                if ((((column.Format != null && column.Format.Length != 0) || (null != column.editorControl && column.editorControl.CanRenderType(Type.GetType(column.DataType)))) &&
                    column.Type != ColumnType.DropDownList) || (CultureInfo.CurrentCulture.Name != "en-US" && (cell.Value is System.DateTime || cell.Value is float || cell.Value is double || cell.Value is decimal)))
				{
					if (column.Format != null)
					{
						if ((null == column.editorControl || !column.editorControl.CanRenderType(Type.GetType(column.DataType))))
						{
							// For these two date formats without a capable editor, the
							// column-formatted value replaces the en-US text.
							if ((column.Format.Equals("MM/dd/yyyy") || column.Format.Equals("MM/dd/yy")))
							{
								//An explicit date format was set on the column. Get the formatted text without round-tripping.
								text = column.GetFormattedText(row.GetCellValue(column));
								wf(" unmaskedValue=\"{0}\"", HttpUtility.HtmlEncode(text));
								if (column is TemplatedColumn && (column as TemplatedColumn).CellTemplate != null)
									wf(" igCellText='{0}'", text);
								done = true;
							}
						}
					}

					if (!done)
					{
						wf(" unmaskedValue=\"{0}\"", HttpUtility.HtmlEncode(text));
						if (column is TemplatedColumn && (column as TemplatedColumn).CellTemplate != null)
							wf(" igCellText=\"{0}\"", text);
					}

					done = true;

                }
                else if (column is TemplatedColumn && (column as TemplatedColumn).CellTemplate != null)
                    wf(" igCellText='{0}'", text);
                else  if(column.Type == ColumnType.DropDownList && cell.Value.ToString() != row.GetCellText(column)) 
                    wf(" igDataValue='{0}'", text);

				// A non-empty, whitespace-only value not handled above is still written raw as
				// unmaskedValue.
				if (!done && text.Length > 0 && text.Trim() == string.Empty)
					wf(" unmaskedValue=\"{0}\"", text);
			}
			// An explicit cell title takes precedence; Section508Compliant otherwise builds one
			// from the header and the formatted value.
			if (cell.Title != null && cell.Title.Length > 0)
				wf(" title=\"{0}\"", cell.Column.ConvertToBrowserFriendly(cell.Title, true));
			else if (lo.Section508Compliant)
				wf(" title=\"{0}: {1}\"", cell.Column.ConvertToBrowserFriendly(column.HeaderText, true),
					cell.Column.ConvertToBrowserFriendly(column.GetFormattedText(cell.Value), true));

			// Output the plain text of the hyperlink column with a leading @ so client can update the url in href
			if (cell.Column.Type == ColumnType.HyperLink && text.StartsWith("@"))
				wf(" targetURL=\"{0}\"", text);
		}
		/// <summary>
		/// Delegates to the overload taking the grid itself, without using the page.
		/// </summary>
		public override String RenderGeneralJavaScript(System.Web.UI.Page page) 
		{
			return RenderGeneralJavaScript(lo.Grid);
		}

	}
}
