/*
 * Renders the HTML for the grid's group-by box, each band's data table, the status line area under
 * a band, and the leading cells of each data row. RenderGroupByBox collects the grouped columns
 * and band labels into one flat list and lays them out as a staircase table. RenderTable opens a
 * table element, writes headers, a tbody filled by RenderTableData, and then footers.
 * RenderTableData picks the rows that fall in the current page and sends plain rows through
 * RenderRowPreArea, RenderRowLabel and RenderRowData, and group-by rows to RenderRowGroupBy with a
 * computed width. All markup goes through the shared writer helpers and indent level, and
 * RenderRowLabel also appends the ids of expanded and selected rows to shared string builders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Collections;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Text;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		#region Renderer Members

		#region RenderGroupByBox
		/// <summary>
		/// Builds the group-by box as a table row holding one cell; the cell shows either the
		/// prompt text or a staircase table of the grouped columns and band labels.
		/// </summary>
		protected override void RenderGroupByBox()
		{
			// Holds UltraGridColumn and UltraGridBand objects in display order: for each band, its
			// group-by columns in sorted-column order, then that band's label when the
			// ShowBandLabels setting allows it.
			ArrayList itemsArray = new ArrayList();

			int i, count, j;
			for (i = 0; i < this.lo.Bands.Count; ++i)
			{
				count = 0;
				for (j = 0; j < this.lo.Bands[i].SortedColumns.Count; j++)
				{
					if (this.lo.Bands[i].SortedColumns[j].IsGroupByColumn)
					{
						itemsArray.Add (this.lo.Bands[i].SortedColumns[j]);
						count ++;
					}
				}
				// All adds every band's label, and AllWithGroupByColumnsOnly adds it only when the
				// band has at least one group-by column. IntermediateBandsOnly and Default also
				// skip the last band, and any other setting adds no labels.
				if (this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.All)
				{
					itemsArray.Add (this.lo.Bands[i]);
				}
				else if (this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.AllWithGroupByColumnsOnly)
				{
					if (count > 0) itemsArray.Add (this.lo.Bands[i]);
				}
				else if (this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly || this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.Default)
				{
					if (count > 0 && i < this.lo.Bands.Count -1)
					{
						itemsArray.Add (this.lo.Bands[i]);
					}
				}
			}

			// Under these two settings the list must not end with a band label. For example, band
			// 0 has group-by column A and band 1 has none, so the loop yields A followed by band
			// 0's label, and this step leaves only A.
			if (this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly || this.lo.GroupByBox.ShowBandLabels == ShowBandLabels.Default)
			{
				if (itemsArray.Count > 0 && itemsArray [itemsArray.Count - 1] is UltraGridBand)
				{
					itemsArray.Remove(itemsArray[itemsArray.Count-1]);
				}
			}

			// With no frame height, a style attribute is written only when the group-by box style
			// sets a height. With a frame height, a style attribute is always written and falls
			// back to height:1%.
			siw ("<tr");
			if (this.lo.FrameStyle.Height == Unit.Empty) 
			{
				if (this.lo.GroupByBox.Style.Height != Unit.Empty) 
				{
					w (" style='");
					this.writeStyle (lo.GroupByBox.StyleMerged, "height");
					w ("'");
				}
			} else {
				w (" style='");
				if (this.lo.GroupByBox.Style.Height != Unit.Empty) 
				{
					writeStyle (this.lo.GroupByBox.StyleMerged, "height");
				} else 
				{
					w ("height:1%;");
				}
				w ("'");
			}
			// The cell id is the grid name plus "_groupBox". The merged box style is copied one
			// property at a time, and padding:5 is appended after it.
			w ("><td id=\"" + lo.Name + "_groupBox\" style=\"overflow:auto;");
			writeStyle (this.lo.GroupByBox.StyleMerged, "font");
			writeStyle (this.lo.GroupByBox.StyleMerged, "background");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-left-color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-top-color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-right-color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-bottom-color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "color");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-style");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-left-width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-top-width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-right-width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "border-bottom-width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "margin");
			writeStyle (this.lo.GroupByBox.StyleMerged, "padding");
			writeStyle (this.lo.GroupByBox.StyleMerged, "cursor");
			writeStyle (this.lo.GroupByBox.StyleMerged, "background-image");
			writeStyle (this.lo.GroupByBox.StyleMerged, "vertical-align");
			writeStyle (this.lo.GroupByBox.StyleMerged, "text-overflow");
			writeStyle (this.lo.GroupByBox.StyleMerged, "width");
			writeStyle (this.lo.GroupByBox.StyleMerged, "height");
			w ("padding:5;\"");
			if (this.lo.GroupByBox.Style.CssClass.Length != 0)
				w (" class=\"" + this.lo.GroupByBox.Style.CssClass + "\"");
			swl (" onfocus=\"igtbl_activate('" + lo.Name + "');\" groupInfo='top'>");
			this.indent();

			// An empty item list shows the prompt instead of the table, so the table branch always
			// has at least one item.
			if (itemsArray.Count == 0)
			{
				siwl ("&nbsp;" + this.lo.GroupByBox.Prompt);
			} 
			else 
			{
				// The handlers on this inner table pass the grid name to the client header click,
				// drag and context-menu functions. Under Section 508 the table gets an empty
				// summary attribute.
				siwl ("<table border='0' cellpadding='0' cellspacing='0'" + (lo.Section508Compliant ? " summary=''" : "") + " onmousedown='igtbl_headerClickDown(event,\""+lo.Name+"\")' onmouseup='igtbl_headerClickUp(event,\""+lo.Name+"\")' onmouseout='igtbl_headerMouseOut(event,\""+lo.Name+"\")' onmousemove='igtbl_headerMouseMove(event,\""+lo.Name+"\")' onmouseover='igtbl_headerMouseOver(event,\""+lo.Name+"\")' oncontextmenu='igtbl_headerContextMenu(event,\""+lo.Name+"\");'>");
				this.indent();
				// Lays out n items as n rows of n cells. Row i puts item i in cell i and a
				// connector in cell i-1, and leaves the other cells empty. With three items, row 0
				// has the item in cell 0, row 1 has a connector in cell 0 and the item in cell 1,
				// and row 2 has a connector in cell 1 and the item in cell 2.
				for (i = 0; i < itemsArray.Count; i++)
				{
					siw ("<tr>");
					for (int k = 0; k < itemsArray.Count; k++)
					{
						w ("<td");
						if (i == k) 
						{
							UltraGridColumn column = null;
							UltraGridBand band = null;
							// A band item supplies its own band, and a column item supplies the
							// band that owns it. The band is needed for the ids written by both
							// item renderers.
							if (itemsArray [i] is UltraGridBand)
							{
								band = (UltraGridBand) itemsArray [i];
							} 
							else 
							{
								column = (UltraGridColumn) itemsArray [i];
								band = column.Band;
							}
							w (" style='padding-right:5;'>");
							if (itemsArray [i] is UltraGridColumn)
							{
								this.RenderGroupByBoxItemColumn (band, column);
							} else {
								this.RenderGroupByBoxItemBand (band);
							}
						} 
						else if (i-1 == k)
						{
							w (">");
							// The connector is a nested two-row table whose top-right cell has
							// only left and bottom borders, drawn in ButtonConnectorStyle.
							// ButtonConnectorColor is added only when it is neither empty nor
							// transparent, and with style None the cell stays empty.
							if (this.lo.GroupByBox.ButtonConnectorStyle != BorderStyle.None)
							{
								w ("<table width='100%' height='100%' border='0' cellpadding='0' cellspacing='0'" + (lo.Section508Compliant ? " summary=''" : "") + " style='font-size:XX-Small;'><tr height=50%><td width=50%></td><td style='border-style:" + this.lo.GroupByBox.ButtonConnectorStyle + ";" + ((this.lo.GroupByBox.ButtonConnectorColor != Color.Empty && this.lo.GroupByBox.ButtonConnectorColor != Color.Transparent)?("border-color:" + writeColor(this.lo.GroupByBox.ButtonConnectorColor) + ";"):"") + "border-left-width:1;border-top-width:0;border-right-width:0;border-bottom-width:1;'>&nbsp;</td></tr><tr><td></td><td></td></tr></table>");
							}
						} 
						else 
						{
							w (">");
						}
						w (""); //<td>
					}
					swl ("");//</tr>
				}
				outdent ();
				siwl ("</table>");//</td></tr>
			}
			this.outdent();
			siwl ("</td></tr>");
		}
		#endregion

		#region RenderGroupByBoxItemColumn
		protected override void RenderGroupByBoxItemColumn(UltraGridBand band, UltraGridColumn column)
		{
			// The div id is the grid name, "cg_", the band index and the column's position in
			// band.Columns. The groupInfo attribute repeats the same pair as "col:band:column" for
			// the client code.
			w ("<div id='" + lo.Name + "cg_" + band.Index + "_" + band.Columns.IndexOf(column) +"'" + this.ResolveStyleString (column));
			w (" groupInfo='col:" + band.Index + ":" + band.Columns.IndexOf (column) + "'>");

            // A templated column with a header item renders that control straight into the output
            // writer, in place of the default text and images.
            if (column is TemplatedColumn && ((TemplatedColumn)column).HeaderItem != null)
            {
                ((TemplatedColumn)column).HeaderItem.RenderControl(this.o);
            }
            else
            {
                // Only middle-level browsers get the ungroup link. It posts back
                // "GroupByDrop:ungroup:" with the band and column indices.
                if (lo.IsMiddleLevelBrowser())
                {
                    w("<a href=\"javascript:igtbl_doPostBack('" + lo.Grid.UniqueID + "','GroupByDrop:ungroup:" + band.Index + ":" + band.Columns.IndexOf(column) + "');\">" +
                         "<img src=\"" + lo.ImageUrls.UnGroupByImageResolved + "\" border='0'" +
                         (lo.Section508Compliant ? " alt='" + SR.GetString("S508Ungroup") + "'" : "") +
                         " onmouseup=\"return igtbl_cancelEvent(event);\" imgType='group'></a>");
                }
                // Any SortIndicator other than Ascending shows the descending image and alt text.
                w("&nbsp;" + column.HeaderText + "&nbsp;" +
                     "<img src='" + (column.SortIndicator == SortIndicator.Ascending ? lo.ImageUrls.SortAscendingResolved : lo.ImageUrls.SortDescendingResolved) + "' border='0' width='12' height='12' imgType='sort'" +
                     (lo.Section508Compliant ? " alt='" + (column.SortIndicator == SortIndicator.Ascending ? SR.GetString("S508SortedAscending") : SR.GetString("S508SortedDescending")) + "'" : "") +
                     ">");
            }
        

			w ("</div>");
		}

		/// <summary>
		/// Writes a class attribute built from the grid's merged header style. Nothing is written
		/// when that style is empty or the resolved style name is empty.
		/// </summary>
		protected override void RenderGroupByBoxItemColumnStyleClass()
		{
			if (this.lo.HeaderStyleMerged.IsEmpty()) return;
			GridItemStyle style = this.lo.HeaderStyleMerged;
			string cn_key;
			cn_key = GetStyleName(style, lo.Name + GridRendererBase.DASH + headerClassStr);
			if (cn_key.Length > 0) w (" class='" + cn_key + "'");
		}

		/// <summary>
		/// A band label is a div with id grid name + "bg_" + band index and groupInfo "band:index".
		/// It shows the band's AddButtonCaption between non-breaking spaces.
		/// </summary>
		protected override void RenderGroupByBoxItemBand(UltraGridBand band)
		{
			w ("<div id='" + lo.Name + "bg_" + band.Index + "'");
			this.RenderGroupByBoxBandLabelStyleClass();
			w (" groupInfo='band:" + band.Index + "'>");
			w ("&nbsp;" + band.AddButtonCaption + "&nbsp;");
			w ("</div>");
		}
		#endregion

		/// <summary>
		/// Returns the pixel width of the top band's table, or -1 when the width can't be summed.
		/// It adds 22 for the expansion column when there is more than one band and 22 for row
		/// selectors. The width test runs before the hidden test, so even a hidden column with an
		/// empty or non-pixel width gives -1. Example: two bands, row selectors on, and columns of
		/// 100px and a hidden 50px give 22 + 22 + 100 = 144.
		/// </summary>
		private int TopTableWidth () 
		{
			// calculate the sum of all column widths
			int width = 0;
			if (lo.Bands.Count > 1) 
			{
				width = 22;
			}
			UltraGridBand b = lo.Bands[0];
			if (b.RowSelectorsResolved == RowSelectors.Yes) 
			{
				width += 22;
			}
			int i = 0;
			for (; i < b.Columns.Count; i ++) 
			{
				if (b.Columns[i].WidthResolved.IsEmpty) 
				{
					break;
				}
				if (b.Columns[i].WidthResolved.Type != UnitType.Pixel) 
				{
					break;
				}
				if (b.Columns[i].Hidden || b.Columns[i].ServerOnly || b.Columns[i].IsGroupByColumn) 
				{
					continue;
				}
				width += (int)b.Columns[i].WidthResolved.Value;
			}
			// The loop only exits early through a break, so i short of the column count means some
			// width was empty or not in pixels.
			if (i < b.Columns.Count) 
			{
				return -1;
			}
			return width;
		}

		#region RenderTable
		protected override void RenderTable (RowsCollection rows)
		{
			this.indent ();
            // A rows collection that starts with a group-by row gets auto layout, and other
            // collections get fixed layout. A TableLayout other than Fixed switches to auto
            // everywhere except in design mode, where the first choice stands.
            string style = (rows.Count > 0 && rows[0] is GroupByRow) ? "table-layout:auto;" : "table-layout:fixed;";			
			//When Fixed Layout is selected (default as well) only allow for fixed tables on run-time, leave the auto setting be for design-time
			if (this.lo.TableLayout != TableLayout.Fixed && ((this.lo.Grid.Page.Site == null) || (! this.lo.Grid.Page.Site.DesignMode)))
			{
				style = "table-layout:auto;";										
			}				
			// The top-level table id is "G_" plus the grid name, and a child table uses the grid
			// name, "t" and the owner row's level. height='100%' is written only when the band and
			// grid have no default row height and the frame has a height. border-collapse:collapse
			// is added only when cell spacing is 0 and the collapse setting isn't Separate. The
			// style attribute is left open here so the band-0 width can be appended to it.
			siw ("<table" +
				(rows.Owner == null ? " id='G_" + this.lo.Name + "'" : " id='" + this.lo.Name + "t" + ((UltraGridRow)rows.Owner).GetRowLevel (true) + "'")
				+ " bandNo='" + this.currentBand.Index + "'"
				+ (this.lo.Section508Compliant ? " summary='" + (this.currentBand.BaseTableName != null ? this.currentBand.BaseTableName: "") + "'" : "")
				+ ((rows.Count > 0 && rows [0] is GroupByRow) ? " width='100%'" : "")
				+ (this.currentBand.DefaultRowHeight != Unit.Empty || this.lo.RowHeightDefault != Unit.Empty || this.lo.FrameStyle.Height == Unit.Empty ? "" : " height='100%'")
				+ " border='0' cellpadding='" + this.currentBand.CellPaddingResolved.ToString () + "' cellspacing='" + this.currentBand.CellSpacingResolved.ToString () + "'"
				+ " style='" + style + ((this.currentBand.CellSpacingResolved > 0 || this.currentBand.BorderCollapseResolved == BorderCollapse.Separate) ? "" : "border-collapse:collapse;")
				);

			// For band 0, the summed pixel width is used when known and 100% when TopTableWidth
			// returns -1.
			if (this.currentBand.Index == 0) 
			{
				int width = this.TopTableWidth ();
				if (width != -1) 
				{
					w ("width:" + width.ToString () + "px;");
				} 
				else 
				{
					w ("width:100%;");
				}
				if (this.useFixedHeaders && this.currentBand.Index == 0)
					w ("position:relative;");
			}
			w ("'");

			// Only the top-level table carries the cell event handlers, and nested band tables
			// write none.
			if (rows.Owner == null) 
				this.RenderTableEvent ();

			swl (">");

			this.indent ();

			// Headers, then the tbody, then footers, with indent and outdent calls kept paired
			// around each level.
			this.RenderColumnsHeaders (rows);

			siwl ("<tbody>");
			this.indent();
			this.RenderTableData (rows);
			this.outdent ();
			siwl ("</tbody>");

			this.RenderColumnsFooters (rows);

			this.outdent ();
			siwl ("</table>");
			this.outdent ();
		}
		#endregion
		
		#region RenderStatusLineArea
		/// <summary>
		/// The stationary footer is rendered only when ReadOnly is NotSet or LevelTwo. The group-by
		/// box goes here only in OutlookGroupBy view with a bottom location and not hidden, and the
		/// add-new box only when addNewIncl is set and its location is Bottom.
		/// </summary>
		protected override void RenderStatusLineArea ()
		{
			if (this.currentBand.HasStationaryFooter) 
			{
				if (this.lo.ReadOnly == ReadOnly.NotSet || this.lo.ReadOnly == ReadOnly.LevelTwo) 
				{
					this.RenderFooterStationary ();
				}
			}

            if (this.lo.ViewType == ViewType.OutlookGroupBy && this.lo.GroupByBox.Location == BoxLocation.Bottom && !this.lo.GroupByBox.Hidden)
			{
				this.RenderGroupByBox ();
			}
		
			if (this.addNewIncl && this.lo.AddNewBox.Location == BoxLocation.Bottom)
			{
				this.RenderAddNewBox ();
			}
		}
		#endregion

		#region RenderTableData
		protected override void RenderTableData (RowsCollection rows)
		{
			int i = 0;
			int rowsFrom = 0;
			// A rowsTo of -1 means no upper bound, so every row in the collection is rendered.
			int rowsTo = -1;
			int pageSize = 10;
			bool isTopLevel = (rows.Owner == null);

			if (isTopLevel) 
			{
				// Paging applies only to the top-level rows and only without custom paging.
				// CurrentPageIndex is taken as 1-based: page 3 with a page size of 10 gives
				// rowsFrom 20 and rowsTo 30, so rows 20 to 29 are rendered.
				if (this.lo.Pager.AllowPaging && !this.lo.Pager.AllowCustomPaging) 
				{
					int pageIndex = this.lo.Pager.CurrentPageIndex;
					pageSize = lo.Pager.PageSize;
					rowsFrom = (pageIndex - 1) * pageSize;
					if (this.lo.Pager.AllowCustomPaging)
						rowsFrom = 0;
					rowsTo = rowsFrom + pageSize;
				}
			}

			this.allowClientSort = true;			

			//if this is a groupByRow
			//since we are interested in what the first row CheckType is we'll get it
			//from the first row.
			int RowWidth = 0;
			int LeftColsTotalWidth = 0;
			
			// The group-by row width is computed only when the frame width isn't a percentage, and
			// otherwise stays 0. It adds 22 when any band exists, 22 for row selectors, and the
			// pixel widths of visible, non-server-only, non-grouped columns.
			if (rows.Count > 0 && rows [0] is GroupByRow) 
			{
				//calculating the total width of the GroupByRow
				if (this.lo.FrameStyle.Width.Type != UnitType.Percentage)
				{
					if (lo.Bands.Count > 0)
						RowWidth += 22;

					if(this.currentBand.RowSelectorsResolved == RowSelectors.Yes)
						RowWidth += 22;
			
					for (int j = 0; j < currentBand.Columns.Count; j++)
					{
						if(!currentBand.Columns[j].WidthResolved.IsEmpty)
						{
							if(currentBand.Columns[j].WidthResolved.Type == UnitType.Pixel && !currentBand.Columns[j].Hidden && !currentBand.Columns[j].ServerOnly && !currentBand.Columns[j].IsGroupByColumn)
								RowWidth += (int)currentBand.Columns[j].WidthResolved.Value;													
						}
					}

					//adding the indentation width
					int indent = this.currentBand.IndentationResolved;
					// Walks the sorted columns from last to first, adding one indentation step for
					// each group-by column until it reaches the first row's grouping column.
					// Example: group-by columns A, B and C with rows grouped by A give C (+1), B
					// (+1), then a stop at A, so the indent is 3 times the step. Rows grouped by C
					// give 1 step.
					int rowIndex = this.currentBand.SortedColumns.Count - 1 ;
					for(; rowIndex >= 0; rowIndex--)
					{
						if(currentBand.SortedColumns[rowIndex].IsGroupByColumn)
						{
							if(((GroupByRow)rows[0]).Column == currentBand.SortedColumns[rowIndex])
							{
								break;
							}
							else
							{
								indent += this.currentBand.IndentationResolved ;									
							}
						}
					}

					RowWidth += indent;	
				}
			}

			foreach (UltraGridRow row in rows) 
			{
				// A row is rendered when it falls in the page range or there is no range. With
				// internal rows management off, the first pageSize rows are also rendered.
				if ((i >= rowsFrom && i < rowsTo) || rowsTo == -1 || (this.lo.EnableInternalRowsManagement == false && i < pageSize)) 
				{
					if (!(row is GroupByRow)) 
					{
						this.RenderRowPreArea (row);
						this.RenderRowLabel (row);
						this.RenderRowData (row);
						// The hidden child row is written only when the row has children, the next
						// band isn't hidden and the view isn't Flat.
						if (row.Rows.Count > 0 && this.lo.Bands[this.currentBand.Index + 1] != null && !this.lo.Bands[this.currentBand.Index + 1].Hidden && this.lo.ViewType != ViewType.Flat)
						{
							this.RenderHiddenRow (row);
						}
					} 
					else 
					{
						this.RenderRowGroupBy ((GroupByRow)row,RowWidth);
					}
				}
				// The counter advances for every row, rendered or not, so the page range counts
				// positions in this collection.
				i ++;

			}


			
		}
		#endregion

		#region RenderTableEvent
		/// <summary>
		/// Writes the client cell event handlers, but only when ReadOnly is NotSet. The mouse-wheel
		/// handler is added only with fixed headers, and onblur only for band 0.
		/// </summary>
		protected override void RenderTableEvent ()
		{
			if (this.lo.ReadOnly != ReadOnly.NotSet)
				return;
			w (" onSelectStart='igtbl_selectStart(event,\"" + this.lo.Name + "\");'");
			w (" onmousedown='igtbl_cellClickDown(event,\"" + this.lo.Name + "\");'");
			w (" onmouseup='igtbl_cellClickUp(event,\"" + this.lo.Name + "\");'");
			w (" oncontextmenu='igtbl_cellContextMenu(event,\"" + this.lo.Name + "\");'");
			w (" onmousemove='igtbl_cellMouseMove(event,\"" + this.lo.Name + "\");'");
			w (" onmouseover='igtbl_cellMouseOver(event,\"" + this.lo.Name + "\");'");
			w (" onmouseout='igtbl_cellMouseOut(event,\"" + this.lo.Name + "\");'");
			w (" ondblclick='igtbl_cellDblClick(event,\"" + this.lo.Name + "\");'");
			w (" onfocus='igtbl_activate(\"" + this.lo.Name + "\");'");
			if (this.lo.UseFixedHeaders) 
			{
				w (" onmousewheel='igtbl_mouseWheel(event,\"" + this.lo.Name + "\");'");
			}
				
			if (this.currentBand.Index == 0) 
			{
				w (" onblur=\"igtbl_blur('" + this.lo.Name + "');\"");
			} 
		}
		#endregion 

		#region RenderRowPreArea
		/// <summary>
		/// Opens the row's tr with id grid name + "r" + row level, and leaves it and the raised
		/// indent open for the row's cells. The style attribute is written only for an explicit
		/// height or a hidden row.
		/// </summary>
		protected override void RenderRowPreArea (UltraGridRow row)
		{
			siw ("<tr");
			string rLevel = row.GetRowLevel ();
			w (" id='" + lo.Name + "r" + rLevel + "'");
			if (row.HeightResolved != Unit.Empty || row.Hidden) 
			{
				w (" style='");
				if (row.HeightResolved != Unit.Empty) 
				{
					w ("height:" + row.HeightResolved.ToString () + ";");
				}
				if (row.Hidden) 
				{
					w ("display:none;");
				}
				w ("'");
			}
			if (lo.LoadOnDemand == LoadOnDemand.Xml && this.lo.IsNetscape()) 
			{
				// Null keys and object-array keys write an empty DataKey, and any other key is
				// HTML-encoded.
				wf (" lit:DataKey='{0}'", (row.DataKey is object[] ? "" : (row.DataKey != null ? HttpUtility.HtmlEncode (row.DataKey.ToString ()) : "")));
			}
			if (this.lo.SelectedRows.Contains (row)) 
			{
				w (" selected='true'");
			}
			if (this.lo.HasRowAlternateStyleDefault && row.IsAlternate ()) 
			{
				w (" alt='true'");
			}
            if (this.lo.ViewType == ViewType.OutlookGroupBy || this.lo.Pager.AllowPaging && this.lo.Pager.CurrentPageIndex > 0)
			{
				// The level attribute drops the first character of the page row level.
				w (" level='" + row.GetPageRowLevel (this.lo).Substring (1) + "'");
			}
			// The sizing attribute is written only when the row's sizing is not Fixed and differs
			// from the band's resolved row sizing.
			if (row.Sizing != AllowSizing.Fixed && row.Sizing != row.Band.RowSizingResolved) 
			{
				w (" sizing='" + ((int)row.Sizing) + "'");
			}
			if (row.ShowExpand) 
			{
				w (" showExpand='true'");
			}
			this.RenderRowEvent (row);
			swl (">");

			this.indent ();
		}
		#endregion

		#region RenderRowLabel
		/// <summary>
		/// Records expanded and selected row ids as comma-separated quoted lists, creating each
		/// builder on first use. It then writes the expansion cell, which is skipped for
		/// single-band grids, Flat view and design mode, followed by the row selector cell unless
		/// row selectors are No.
		/// </summary>
		protected override void RenderRowLabel (UltraGridRow row) 
		{
			// for Banded XML
			string rLevel = row.GetRowLevel ();

			if(row.Expanded == true )
			{
				if (this.expandedRowsInfo == null) 
				{
					this.expandedRowsInfo = new StringBuilder ();
				}
				if (this.expandedRowsInfo.Length > 0)
					this.expandedRowsInfo.Append (GridRendererBase.COMMA);
				this.expandedRowsInfo.Append (GridRendererBase.QUOTE);
				// get the Keys of all highest parents of this row
				this.expandedRowsInfo.Append (row.GetRowId());
				this.expandedRowsInfo.Append (GridRendererBase.QUOTE);
			} 
				
			if (row.Selected == true) 
			{
				if (this.selectedRowsInfo == null) 
				{
					this.selectedRowsInfo = new StringBuilder ();
				}
				if (this.selectedRowsInfo.Length > 0)
					this.selectedRowsInfo.Append (GridRendererBase.COMMA);
				this.selectedRowsInfo.Append (GridRendererBase.QUOTE);
				// get the Keys of all highest parents of this row
				this.selectedRowsInfo.Append (row.GetRowId());
				this.selectedRowsInfo.Append (GridRendererBase.QUOTE);
			}

			if (this.lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat)
			{
				if (this.lo.Grid.Page.Site == null || !this.lo.Grid.Page.Site.DesignMode)
				{
					siw("<td");
					w (" align='center'");
					if (row.Band.HasHeaderStyle ||  row.Band.HasRowExpAreaStyle) 
					{
						this.RenderRowExpAreaBandStyleClass (row.Band);
					} 
					else 
					{
						this.RenderRowExpAreaStyleClass ();
					}
					this.wf (" width='{0}px'", this.currentBand.IndentationResolved.ToString());
					if (row.HeightResolved != Unit.Empty) 
					{
						this.wf (" height='{0}'", row.HeightResolved.ToString());
					}
					w (">");

					// The expand image is shown when load-on-demand is set and the row has
					// ShowExpand. It is also shown when the row has child rows, the band is
					// expandable (Yes, or NotSet with a grid default of Yes) and the next band
					// isn't hidden.
					if (this.lo.LoadOnDemand != LoadOnDemand.NotSet && row.ShowExpand
						|| row.Rows.Count > 0	&& (this.lo.Bands[this.currentBand.Index].Expandable == Expandable.Yes
						|| (this.lo.Bands[this.currentBand.Index].Expandable == Expandable.NotSet && this.lo.ExpandableDefault == Expandable.Yes)) && !this.lo.Bands[this.currentBand.Index + 1].Hidden) 
					{
						// curren collapse image
						string curCollapse;
						string expandImg = "";
						string collapseImg = "";
						string expButton = SR.GetString("S508ExpandButton");

						// A non-empty band expand or collapse image overrides the grid-level image
						// of the same kind.
						if (this.currentBand.ExpandImage == null || this.currentBand.ExpandImage.Length == 0)
						{
							expandImg = this.lo.ImageUrls.ExpandImageResolved;
						} 
						else 
						{
							expandImg = this.currentBand.ExpandImageResolved;
						}

						if (this.currentBand.CollapseImage == null || this.currentBand.CollapseImage.Length == 0)
						{
							collapseImg = this.lo.ImageUrls.CollapseImageResolved;
						} 
						else 
						{
							collapseImg = this.currentBand.CollapseImageResolved;
						}

						if (row.Expanded) 
						{
							curCollapse = collapseImg;
						} 
						else 
						{
							curCollapse = expandImg; 
						} 
						if (curCollapse == null)
						{
							curCollapse = "";
						}
						
						
						// LevelZero writes no onclick. NotSet calls igtbl_toggleRow with the grid
						// name and row id, and other ReadOnly levels call igtblro_toggleRow, which
						// is also given both image URLs.
						w ("<img src=\"" + curCollapse + "\" border='0'"  + (this.lo.ReadOnly != ReadOnly.LevelZero ? (" onclick=\""+(this.lo.ReadOnly == ReadOnly.NotSet ? "igtbl_toggleRow" : "igtblro_toggleRow")+"('"+this.lo.Name+"','"+this.lo.Name+"r"+rLevel+"'" +(this.lo.ReadOnly == ReadOnly.NotSet ? "" : ",'"+expandImg+"','"+collapseImg+"'")+");\"") : "")
							+ (this.lo.Section508Compliant ? " alt='" + expButton + "'" : "")
							+ ">");
					} 
					else 
					{
						// Rows without an expand image get a hidden blank image in the cell.
						this.wf ("<img src='{0}' border='0' imgType='blank' style='visibility:hidden;'{1}>",
							this.lo.ImageUrls.BlankImageResolved, (this.lo.Section508Compliant ? " alt=''" : ""));
					}
				
					this.swl ("");
				}
			}
			
			if(row.Band.RowSelectorsResolved != RowSelectors.No)
			{
				this.siw ("<td" + " id='" + lo.Name + "l" + rLevel + "' align='center'");
				RenderRowLabelStyleClass(row);
				// The selector cell width falls back to 22px when the row selector style has no
				// width.
				this.wf (" width='{0}'", (row.Band.RowSelectorStyleMerged.Width.IsEmpty ? "22px" : row.Band.RowSelectorStyleMerged.Width.ToString()));
				if (row.HeightResolved != Unit.Empty) 
				{
					this.wf (" height='{0}'", row.HeightResolved.ToString());
				}
				this.w (">");
				
				string newRowImg = this.lo.ImageUrls.NewRowImageResolved;
				// A RowLabelBlankImage other than "ig_tblBlank.gif" is shown visibly, and
				// otherwise the grid's blank image is written hidden.
				if (this.lo.ImageUrls.RowLabelBlankImage != "ig_tblBlank.gif")
				{
					this.wf ("<img src='{0}' border='0' imgType='blank'{1}>", this.lo.ImageUrls.RowLabelBlankImageResolved, (this.lo.Section508Compliant ? " alt=''" : ""));
				}
				else
				{
					this.wf ("<img src='{0}' border='0' imgType='blank' style='visibility:hidden;'{1}>",
						this.lo.ImageUrls.BlankImageResolved, (this.lo.Section508Compliant ? " alt=''" : ""));
				}

				this.swl ("");
			}
		}
		#endregion

		#region RenderRowExpAreaStyleClass
		/// <summary>
		/// Writes a class attribute from the grid's merged expansion-area style, skipping it when
		/// the style is empty or its resolved name is empty.
		/// </summary>
		protected override void RenderRowExpAreaStyleClass()
		{
			if (this.lo.RowExpAreaStyleMerged.IsEmpty()) return;
			GridItemStyle style = this.lo.RowExpAreaStyleMerged;
			string cn_key;
			cn_key = GetStyleName(style, lo.Name + GridRendererBase.DASH + expAreaClassStr);
			if (cn_key.Length > 0) this.wf(" class='{0}'", cn_key);
		}
		#endregion

		#endregion
	}
}
