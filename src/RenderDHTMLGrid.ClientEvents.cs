/*
 * Writes the client-side script for a grid while it renders. It emits a per-event array of handler
 * names and flags, registers a startup script that initializes the grid on the page, and builds
 * the positional state array that the startup script defines before the grid is initialized. The
 * events array is written directly through iwl and wf. The post-script is gathered in a
 * StringBuilder and then either registered with the page or handed to the grid when it renders as
 * a drop-down combo. ComposeExpandedRowsInfo walks row collections recursively to list the
 * expanded rows.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Shared.Util;

	internal partial class RenderDHTMLGrid: GridRendererBase
	{
		#region rendering of Grid Events Array => RenderClientSideEventsArray()
		/// <summary>
		/// Each entry pairs a client handler name with a numeric flag taken from the grid's
		/// matching Handled check. Entries carry no event key, so their position alone identifies
		/// the event, and inserting or reordering a line shifts every entry after it.
		/// </summary>
		protected override void RenderClientSideEventsArray()
		{
			// This format ends with a comma, so every entry except the last one written at the end
			// of the method uses it.
			const string cse = "[\"{0}\", {1}],";

			iwl("igtbl_" + lo.Name + "_Events = [");
			indent();
			
			// This text is written into the page output as a JavaScript comment inside the array
			// literal.
			iwl("// AfterCellUpdate, AfterColumnMove, AfterColumnSizeChange, AfterEnterEditMode, AfterExitEditMode, " +
				"AfterRowActivate, AfterRowCollapsed, AfterRowDeleted, AfterRowTemplateClose, AfterRowTemplateOpen, " +
				"AfterRowExpanded, AfterRowInsert, AfterRowSizeChange, AfterSelectChange, AfterSortColumn, BeforeCellChange, " +
				"BeforeCellUpdate, BeforeColumnMove, BeforeColumnSizeChange, BeforeEnterEditMode, BeforeExitEditMode, " +
				"BeforeRowActivate, BeforeRowCollapsed, BeforeRowDeleted, BeforeRowTemplateClose, BeforeRowTemplateOpen, " +
				"BeforeRowExpanded, BeforeRowInsert, BeforeRowSizeChange, BeforeSelectChange, BeforeSortColumn, ClickCellButton, " +
				"CellChange, ColumnDrag, DblClick, EditKeyDown, EditKeyUp, InitializeLayout, InitializeRow, KeyDown, " +
				"KeyUp, MouseDown, MouseOver, MouseOut, MouseUp, TemplateUpdateCells, TemplateUpdateControls, ValueListSelChange");
			
			wi();
			wf(cse, this.lo.ClientSideEvents.AfterCellUpdateHandler, lo.Grid.UpdateCellHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterColumnMoveHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterColumnSizeChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterEnterEditModeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterExitEditModeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowActivateHandler, lo.Grid.ActiveRowChangeHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowCollapsedHandler, lo.Grid.CollapseRowHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowDeletedHandler, lo.Grid.DeleteRowHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowTemplateCloseHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowTemplateOpenHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowExpandedHandler, lo.Grid.ExpandRowHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowInsertHandler, lo.Grid.AddRowHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowSizeChangeHandler, 0);
			// The flag is a bit mask: 1 for cells, 2 for rows and 4 for columns. For example,
			// handled row and column selection with unhandled cell selection gives 2 | 4 = 6.
			wf(cse, this.lo.ClientSideEvents.AfterSelectChangeHandler, 
				  (lo.Grid.SelectedCellsChangeHandled() ? 1 : 0) | 
				  (lo.Grid.SelectedRowsChangeHandled() ? 2 : 0) |
				  (lo.Grid.SelectedColumnsChangeHandled() ? 4 : 0));
			wf(cse, this.lo.ClientSideEvents.AfterSortColumnHandler, lo.Grid.SortColumnHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.BeforeCellChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeCellUpdateHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeColumnMoveHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeColumnSizeChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeEnterEditModeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeExitEditModeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowActivateHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowCollapsedHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowDeletedHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowTemplateCloseHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowTemplateOpenHandler, 0);
			// This flag depends on the load-on-demand mode rather than on a handler check: any
			// LoadOnDemand value other than NotSet writes 1.
			wf(cse, this.lo.ClientSideEvents.BeforeRowExpandedHandler, (lo.LoadOnDemand != LoadOnDemand.NotSet) ? 1:0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowInsertHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowSizeChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeSelectChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeSortColumnHandler, 0);
			wf(cse, this.lo.ClientSideEvents.ClickCellButtonHandler, lo.Grid.ClickCellButtonHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.CellChangeHandler, lo.Grid.ActiveCellChangeHandled() ? 1 : 0);
			// The cell click, column header click and row selector click entries all share the
			// single ClickHandled check.
			wf(cse, this.lo.ClientSideEvents.CellClickHandler, lo.Grid.ClickHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.ColumnDragHandler, 0);
			wf(cse, this.lo.ClientSideEvents.ColumnHeaderClickHandler, lo.Grid.ClickHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.DblClickHandler, lo.Grid.DblClickHandled() ? 1 : 0);			
			wf(cse, this.lo.ClientSideEvents.EditKeyDownHandler, 0);
			wf(cse, this.lo.ClientSideEvents.EditKeyUpHandler, 0);
			wf(cse, this.lo.ClientSideEvents.InitializeLayoutHandler, 0);
			wf(cse, this.lo.ClientSideEvents.InitializeRowHandler, 0);
			wf(cse, this.lo.ClientSideEvents.KeyDownHandler, 0);
			wf(cse, this.lo.ClientSideEvents.KeyUpHandler, 0);
			wf(cse, this.lo.ClientSideEvents.MouseDownHandler, 0);
			wf(cse, this.lo.ClientSideEvents.MouseOverHandler, 0);
			wf(cse, this.lo.ClientSideEvents.MouseOutHandler, 0);
			wf(cse, this.lo.ClientSideEvents.MouseUpHandler, 0);
			wf(cse, this.lo.ClientSideEvents.RowSelectorClickHandler, lo.Grid.ClickHandled() ? 1 : 0);
			wf(cse, this.lo.ClientSideEvents.TemplateUpdateCellsHandler, 0);
			wf(cse, this.lo.ClientSideEvents.TemplateUpdateControlsHandler, 0);
			wf(cse, this.lo.ClientSideEvents.ValueListSelChangeHandler, 0);
			wf(cse, this.lo.ClientSideEvents.BeforeRowUpdateHandler, 0);
			wf(cse, this.lo.ClientSideEvents.AfterRowUpdateHandler, lo.Grid.UpdateRowHandled() ? 1 : 0);
			// The last entry uses a format without the trailing comma, so the array literal closes
			// cleanly at "];".
			wf(@"[""{0}"", {1}]", this.lo.ClientSideEvents.XmlHTTPResponseHandler, lo.Grid.XmlHTTPRequestHandled() ? 1 : 0);

			outdent();
			iwl("];");
		}
		#endregion // RenderClientSideEventsArray

		#region RenderPostJavaScript
		/// <summary>
		/// A read-only grid gets only its own init script and returns at the guard below. Any other
		/// grid needs at least one band whose first band has columns, and it is skipped during an
		/// XmlHttp request.
		/// </summary>
		protected override void RenderPostJavaScript()
		{
			StringBuilder sb = new StringBuilder();			
			if(lo.ReadOnly != ReadOnly.NotSet)
			{
				iwl(sb,"<script language=\"javascript\"> <!--");
				iwl(sb, gridReadOnlyInitCode);
				iwl(sb,"var o" + lo.Name + " = igtblro_initGrid(\"" + lo.Name + "\");");
				iwl(sb,"--> </script>");
				// Both branches register under the same Name + "_startup" key, so each grid adds
				// one startup block per page.
				lo.Grid.Page.RegisterStartupScript(lo.Name +"_startup", sb.ToString());
			}

			if (lo.Grid.Bands.Count == 0 || lo.Grid.Bands[0].Columns == null ||  lo.Grid.Bands[0].Columns.Count == 0 || lo.ReadOnly != ReadOnly.NotSet)
				return;
			
			// An XmlHttp callback writes no startup block, so the grid is not initialized a second
			// time.
			if(lo.Grid.IsXmlHttpRequest)
				return;
			
			iwl(sb, "<script language=\"javascript\"> <!--");
			indent();
			// The properties array is written ahead of the igtbl_initGrid call, so that variable
			// already exists when the init line runs.
			iwl(sb, RenderGridAddnlPropertiesArray());
			iwl(sb, "var o" + lo.Name + " = igtbl_initGrid(\"" + lo.Name + "\");");

			// A page change is recorded only past the first page and only when view state is off
			// on the grid or on the page. For example, page 3 writes
			// recordChange("PageChanged",oName,3).
			if (lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 1)
			{
				if (!this.lo.Grid.EnableViewState || !this.lo.Grid.Page.EnableViewState )
					iwl(sb, "o"+lo.Name + ".recordChange(\"PageChanged\",o" + lo.Name + "," + lo.Pager.CurrentPageIndex + ");");
			}
			outdent();
			iwl(sb, "--> </script>");

			// A drop-down combo keeps the script on the grid instead of registering it with the
			// page.
			if (!lo.Grid.DropDownCombo)
				lo.Grid.Page.RegisterStartupScript(lo.Name +"_startup", sb.ToString());
			else
				lo.Grid.RenderedPostJavaScript = sb;
		}
		#endregion // RenderPostJavaScript

		#region RenderGridAddnlPropertiesArray
		/// <summary>
		/// Returns one JavaScript assignment whose array fields are read by position. The
		/// sorted-column list holds entries of the form Name + "c_" + band + "_" + column index
		/// followed by ";". For example, grid G with a sort on band 0, column 2 gives "Gc_0_2;".
		/// </summary>
		protected override string RenderGridAddnlPropertiesArray()
		{
			StringBuilder sortedColumns = new StringBuilder();
			
			for(int i=0; i<lo.Bands.Count; i++)
			{
				for(int j=0; j<lo.Bands[i].SortedColumns.Count; j++)
				{
					// IndexOf gives the column's position in the band, and a sorted column missing
					// from Columns returns -1 and is left out.
					int k = lo.Bands[i].Columns.IndexOf(lo.Bands[i].SortedColumns[j]);
					if(k != -1)
					{
						// The final list should be in the correct sort sequence
						// even if the columns in the list are not.
						sortedColumns.Append(lo.Name + "c_" + i + "_" + k + ";");
					}
				}
			}

			// create a list of the selected columns in the grid
			StringBuilder selectedColumns = null;

			// With no selected columns the builder stays null, and the last field is written as
			// empty brackets.
			if (lo.SelectedColumns.Count > 0)
			{
				selectedColumns = new StringBuilder();
				for (int i = 0; i < lo.SelectedColumns.Count; i++)
				{
					UltraGridColumn currentColumn = lo.SelectedColumns[i];
					// we need to skip the server-only columns
					if (false == currentColumn.ServerOnly)
					{
						// Each entry is a quoted id such as "Gc_1_4", built from the column's band
						// index and column index.
						selectedColumns.Append(QUOTE + lo.Name + "c_" + currentColumn.Band.Index + "_" + currentColumn.Index + QUOTE);
						if (i < lo.SelectedColumns.Count - 1)
							selectedColumns.Append(COMMA);
					}
				}
			}

			string xslt = "ig_WebGrid.xslt";
			string publicVirtualXsltPath = string.Empty;
			string webGridScriptPath = lo.JavaScriptFileName;

			// Only this exact default path goes through ResolveJavaScriptFileName, and any other
			// script path is used as given.
			if( webGridScriptPath == "/ig_common/20043/scripts/ig_WebGrid.js" )
				webGridScriptPath = Infragistics.WebUI.Shared.Util.ClientScript.ResolveJavaScriptFileName(webGridScriptPath, lo.Grid);

			// The stylesheet is placed in the script's folder, so "/scripts/ig_WebGrid.js" gives
			// "/scripts/ig_WebGrid.xslt". A path with no slash leaves the bare file name.
			int i0 = webGridScriptPath.LastIndexOf("/");
			if (i0 > -1)
				xslt = webGridScriptPath.Substring(0, i0 + 1) + xslt;

			// The third field is the end row, rowToStart + RowsRange. publicVirtualXsltPath is
			// written as the empty string assigned above.
			return "igtbl_" + lo.Name + "_XmlGridProps = [" +
				lo.Grid.serverRowsLength + COMMA +
				lo.getRowsRange() + COMMA +
				(lo.Grid.rowToStart + lo.RowsRange) + COMMA +
				"[" +
				(this.expandedRowsInfo == null ? "" : this.expandedRowsInfo.ToString()) +
				"]" + COMMA +
				"[" +
				(this.selectedRowsInfo == null ? "" : this.selectedRowsInfo.ToString()) +
				"]" + COMMA +
				"[" +
				(this.selectedCellsInfo == null ? "" : this.selectedCellsInfo.ToString()) +
				"]" + COMMA +
				QUOTE + (lo.ActiveCell == null ? "" : lo.ActiveCell.GetId()) + QUOTE + COMMA +
				QUOTE + (lo.ActiveRow == null ? "" : lo.ActiveRow.GetRowId()) + QUOTE + COMMA +
				QUOTE + sortedColumns.ToString() + QUOTE + COMMA +
				lo.ScrollLeft + COMMA +
				lo.ScrollTop + COMMA +
				QUOTE + xslt + QUOTE + COMMA +
				QUOTE + publicVirtualXsltPath + QUOTE + COMMA +
				"[" + 
				(selectedColumns == null ? "" : selectedColumns.ToString()) + 
				"]" + 
				"];";
		}
		#endregion //RenderGridAddnlPropertiesArray

		#region ComposeExpandedRowsInfo
		/// <summary>
		/// Returns a builder holding rowsInfo followed by comma-separated quoted ids of expanded,
		/// visible rows. Each id is the grid name, then "sgr" for group-by rows or "r" for other
		/// rows, then the row level. Each recursive call starts from the text gathered so far and
		/// returns a new builder, which replaces the caller's builder.
		/// </summary>
		private StringBuilder ComposeExpandedRowsInfo(RowsCollection rows, string rowsInfo)
		{
			int startIndex = 0;
			int endIndex = -1;
			int pageSize = 10;
			
			StringBuilder renderedRowsInfo = new StringBuilder(rowsInfo);
			// Only the top-level collection, which has no Owner, is limited to the current page.
			bool isRootRow = rows.Owner == null;
			
			if ( isRootRow && 
				 lo.Pager.AllowPaging && 
				 lo.EnableInternalRowsManagement)
			{
				int currentPage = lo.Pager.CurrentPageIndex;
				pageSize = lo.Pager.PageSize;
				// Page 3 with a page size of 20 gives rows 40 through 59. With custom paging the
				// start is 0, so the first PageSize rows are taken.
				startIndex = (currentPage - 1) * pageSize;
				if (lo.Pager.AllowCustomPaging)
					startIndex = 0;
				endIndex = startIndex + pageSize;
			}

			for (int i=0; i<rows.Count; i++)
			{
				// && binds tighter than ||, so an endIndex of -1 means no window was set and every
				// row is taken.
				if (i >= startIndex && i < endIndex || endIndex == -1)
				{
					if (rows[i].Expanded && rows[i].IsVisible())
					{
						string rowLevel = rows[i].GetRowLevel(true);
						// A comma is added only after earlier text, so the first id, even one
						// following a non-empty seed, is joined correctly.
						renderedRowsInfo.Append(renderedRowsInfo.Length > 0 ? "," : "");
						renderedRowsInfo.Append(QUOTE);
						renderedRowsInfo.Append(lo.Name);
						if (rows[i] is GroupByRow)
						{
							renderedRowsInfo.Append("sgr");
						}
						else
						{
							renderedRowsInfo.Append("r");
						}
						renderedRowsInfo.Append(rowLevel);
						renderedRowsInfo.Append(QUOTE);
					}
					
					// Child rows are visited whether or not this row is expanded or visible, but
					// only for rows inside the page window.
					if( rows[i].Rows.Count > 0)
						renderedRowsInfo = ComposeExpandedRowsInfo(rows[i].Rows, renderedRowsInfo.ToString() );
				}
			}
			return renderedRowsInfo;
		}
		#endregion // ComposeExpandedRowsInfo
	}
}
