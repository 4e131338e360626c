/*
 * Turns a client postback argument of the form "Command:arg:arg..." into grid state changes. The
 * first token picks a branch, and the remaining tokens are band, column, row or cell indexes, or
 * flags. Most branches resolve their target through the layout object lo and raise an On... event
 * first; when that call returns true the change is skipped or undone. Successful paging and
 * grouping go through ResetRowsOld, which clears selection, scroll position and the page. Edit
 * first calls cancelEditRows so that earlier Modified marks are reverted before the new row is
 * marked.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.ComponentModel.Design;
	using System.Data.OleDb;
	using System.Security.Permissions;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
    using Infragistics.WebUI.Design;    
    using Infragistics.WebUI.Shared;
    using Infragistics.WebUI.Util.Serialization;
    using Infragistics.WebUI.UltraWebGrid.Design;
    using System.Web.UI.Design;
	using System.Web.Compilation;
    
    public partial class UltraWebGrid
	{
        /// <summary>
        /// Raises post back events
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaisePostBackEvent( string eventArgument )
        {
            
            // A null argument ends the call with no state change.
            if (eventArgument == null) return;
               
            // For example "Page:3" gives ["Page","3"], and "Sort:1_4:true" gives
            // ["Sort","1_4","true"].
            string[] eArgs = eventArgument.Split(':');
               
            if (eArgs == null) return;
            // Command names not matched below reach the default branch and do nothing.
            string ev = eArgs[0];

            switch (ev)
            {
				case "Page": // Page
						// The second token is the requested page, e.g. "Page:3" gives 3. It is
						// read through Convert.ToInt16, so it must fit in a short.
						int paramPageIndex = Convert.ToInt16(eArgs[1]);
						// The previous page is kept so it can be put back if the handler cancels.
						int CurrentPageIndex = this.lo.Pager.CurrentPageIndex;
						if (this.lo.Pager.AllowPaging)
						{
							this.lo.Pager.CurrentPageIndex = paramPageIndex;
							// The flag is raised only for the duration of the event call and is
							// cleared again on both the cancel and the accept path.
							this.bInsidePageChange = true;
                            if (this.lo.LoadOnDemand == LoadOnDemand.Automatic)
                            {
                                // Under automatic load on demand the existing rows are dropped
                                // before the event fires, so handlers see an empty Rows
                                // collection.
                                this.lo.Rows.Clear();
                            }
                            // don't move below 2 lines, the event should be thrown before the paging happen
							if (OnPageIndexChanged( paramPageIndex, CurrentPageIndex))
							{
								// The handler returned true, so the new page is withdrawn and the
								// saved index is restored without resetting rows.
								this.bInsidePageChange = false;
								this.lo.Pager.CurrentPageIndex = CurrentPageIndex;
								return;
							}
							this.bInsidePageChange = false;
							
							// The index is re-read because the handler may have changed
							// CurrentPageIndex. It is saved here because ResetRowsOld sets the
							// page back to 1.
							paramPageIndex = this.lo.Pager.CurrentPageIndex;
							// Call ResetRows and reset current paging index
							ResetRowsOld();
							// This puts back the page that ResetRowsOld overwrote with 1.
							this.lo.Pager.CurrentPageIndex = paramPageIndex;
							// Rows are regrouped for the new page only when the grid manages its
							// rows itself.
							if (this.lo.EnableInternalRowsManagement)
								PerformGroupRows();
						}
						break;
				case "Toggle": // Toggle
						// The first character of the row id is dropped. The rest is a '_'
						// separated path, e.g. "?3_1" means top-level row 3, then child row 1 of
						// it.
						string expandRowIndex = eArgs[1].Substring(1);
						string[] expandRowArray = expandRowIndex.Split('_');
						int expandIndex = Convert.ToInt16(expandRowArray[0]);
						UltraGridRow expandRow = this.lo.Grid.Rows[expandIndex];
						if (expandRow == null) return;

						// Each further index steps into the child Rows of the row reached so far.
						for (int i=1;i<expandRowArray.Length;i++)
						{
							expandIndex = Convert.ToInt16(expandRowArray[i]);
							expandRow = expandRow.Rows[expandIndex];
						}

						// Expansion flips only when OnCollapseRow or OnExpandRow returns false;
						// true leaves the row as it was.
						if (expandRow.Expanded)
						{
							if (OnCollapseRow( expandRow ) == false)
                                expandRow.Expanded = false;
						}
						else
						{
							if (OnExpandRow( expandRow ) == false)
							{
								expandRow.Expanded = true;
                                // With manual load on demand, a freshly expanded row that has no
                                // children yet gets them through OnDemandLoad.
                                if (this.lo.LoadOnDemand == LoadOnDemand.Manual && !expandRow.HasChildRows)
                                {
                                    OnDemandLoad(expandRow);
                                }
                            }
						}
						break;

				case "Edit": // Editing

						// Edit starts from an empty row and column selection.
						this.lo.SelectedRows.Clear();
						this.lo.SelectedColumns.Clear();
						// Reset Data change to cancel any data changes that edit mode may have on row
						this.cancelEditRows(this.lo.Grid.Rows);

						// The row path is read the same way as in Toggle: the leading character is
						// dropped, then the indexes are split on '_'.
						string rowIndex = eArgs[1].Substring(1);
						string[] rowArray = rowIndex.Split('_');
						int index = Convert.ToInt16(rowArray[0]);
						UltraGridRow row = this.lo.Grid.Rows[index];
						if (row == null) return;

						for (int i=1;i<rowArray.Length;i++)
						{
							index = Convert.ToInt16(rowArray[i]);
							row = row.Rows[index];
						}

                        // The row and every one of its cells are flagged as changed. Because
                        // cancelEditRows ran first, this is the only row left marked Modified.
                        row.DataChanged = DataChanged.Modified;
                        for (int n = 0; n < row.Cells.Count; n++)
                        {
                            row.Cells[n].DataChanged = true;
                        }
                        break;
				// Selection is single: the lists are cleared, then only this row is added.
				case "SelectRow": // Selecting Row
						this.lo.SelectedRows.Clear();
						this.lo.SelectedColumns.Clear();
						
						rowIndex = eArgs[1].Substring(1);
						rowArray = rowIndex.Split('_');
		
						index = Convert.ToInt16(rowArray[0]);
						row = this.lo.Grid.Rows[index];
						if (row == null) return;

						for (int i=1;i<rowArray.Length;i++)
						{
							index = Convert.ToInt16(rowArray[i]);
							row = row.Rows[index];
						}

						// The row becomes the active row, and the active cell is cleared.
						row.Selected = true;
						this.lo.SelectedRows.Add(row);
						this.lo.ActiveCell = null;
                        this.lo.ActiveRow = row;

						// The event fires after the selection is applied, and its return value is
						// not used.
						OnSelectedRowsChange( this.lo.SelectedRows );
						break;
				// Cancel and Update are handled the same way here: the row and its cells are set
				// back to unchanged.
				case "Cancel": // Canceling Row Edit
						
						rowIndex		= eArgs[1].Substring(1);
						rowArray		= rowIndex.Split('_');
		
						index			= Convert.ToInt16(rowArray[0]);
						row				= this.lo.Grid.Rows[index];
						if (row == null) return;

						for (int i=1;i<rowArray.Length;i++)
						{
							index = Convert.ToInt16(rowArray[i]);
							row = row.Rows[index];
						}
                        row.DataChanged = DataChanged.Unchanged;
                        for (int n = 0; n < row.Cells.Count; n++)
                        {
                            row.Cells[n].DataChanged = false;
                        }
                        break;
				// This does exactly what Cancel does: the row goes to Unchanged and each cell's
				// DataChanged flag is cleared.
				case "Update": // Updating Row Edit
						
						rowIndex		= eArgs[1].Substring(1);
						rowArray		= rowIndex.Split('_');
		
						index			= Convert.ToInt16(rowArray[0]);
						row				= this.lo.Grid.Rows[index];
						if (row == null) return;

						for (int i=1;i<rowArray.Length;i++)
						{
							index = Convert.ToInt16(rowArray[i]);
							row = row.Rows[index];
						}
                        row.DataChanged = DataChanged.Unchanged;
                        for (int n = 0; n < row.Cells.Count; n++)
                        {
                            row.Cells[n].DataChanged = false;
                        }
                        break;
                case "Sort": // column sorting
						// The second token is "band_column", e.g. "1_4" means band 1, column 4.
						string[] columnArray	= eArgs[1].Split('_');
                        // if post back was invoked by multiple sort indicator
                        bool multisort          = false;
                        // Any third token other than "false" turns on multi-sort; with only two
                        // tokens it stays off.
                        if( eArgs.Length > 2 )
                            if( eArgs[2] != "false" ) multisort = true;


						int bandId				= Convert.ToInt16(columnArray[0]);
						int columnId			= Convert.ToInt16(columnArray[1]);
                        // OnSortColumn returning true cancels the sort before any indicator or
                        // list is touched.
                        if( OnSortColumn( bandId, columnId, multisort ) )
                            return;

						// The band is looked up by the same index that was passed to OnSortColumn.
						UltraGridBand band		= this.Bands[bandId];
						
                        
						if (band != null)
						{
							UltraGridColumn column	= band.Columns[columnId];
							if (column != null)
							{
                                // The current direction is captured here and decides the next
                                // direction below.
                                SortIndicator indicator = column.SortIndicator;

                                if (column.SortIndicator != SortIndicator.Disabled)
                                {
                                    // Unless the column resolves to SortMulti and the postback
                                    // asked for multi-sort, other sorted columns lose their
                                    // indicator (disabled ones are kept) and the sorted list is
                                    // emptied.
                                    if (!(column.HeaderClickActionResolved == HeaderClickAction.SortMulti && multisort))
                                    {
                                        for (int i = 0; i < band.SortedColumns.Count; i++)
                                        {
                                            if (column != band.SortedColumns[i]
                                                && band.SortedColumns[i].SortIndicator != SortIndicator.Disabled)
                                                band.SortedColumns[i].SortIndicator = SortIndicator.None;
                                        }
                                        band.SortedColumns.Clear();
                                    }
                                }

                                // Changing the SortIndicator
                                if (indicator == SortIndicator.None)
                                {
                                    // The direction cycles None→Ascending→Descending→Ascending. A
                                    // Disabled indicator matches no case and stays as it is.
                                    column.SortIndicator = SortIndicator.Ascending;
                                }
                                else if (indicator == SortIndicator.Ascending)
                                {
                                    column.SortIndicator = SortIndicator.Descending;
                                }
                                else if (indicator == SortIndicator.Descending)
                                {
                                    column.SortIndicator = SortIndicator.Ascending;
                                }

                                if (column.SortIndicator != SortIndicator.Disabled)
                                {
                                    // The column is appended last, so under multi-sort it becomes
                                    // the lowest-priority key. Rows are then regrouped with the
                                    // new order.
                                    band.SortedColumns.Add(column);
                                    column.setPrimaryCollection(band.Columns);
                                    PerformGroupRows();
                                }
							}							
						}
						break;
                case "Select": // Select Column
                        // The token is "band_column". The previous column selection is cleared
                        // even if the lookup then fails.
                        string[] pathCol        =  eArgs[1].Split('_');

						int colBandId			= Convert.ToInt16(pathCol[0]);
						int colId				= Convert.ToInt16(pathCol[1]);
						this.lo.SelectedColumns.Clear();
						UltraGridBand colBand	= this.Bands[colBandId];                                                
						if (colBand == null) return;
						UltraGridColumn col     = colBand.Columns[colId];
						if (col == null) return;
						// The column is only marked selected; the event then receives the
						// SelectedColumns collection.
						col.Selected			= true;
						OnSelectedColumnsChange( this.lo.SelectedColumns );
						break;

                case "GroupByDrop": // Group by drop zone
						
                        {
                            // Group-by drops are ignored when the target browser is IE6.
                            if (this.lo.Browser == BrowserTarget.IE6)
                                break;

                            // Token [1] is the action, [2] the band and [3] the column. The later
                            // tokens describe the drop target: [4] is a flag, [5] is "col" or
                            // "band", [6] is the target band and [7] the target column.
                            if (eArgs[1].Equals("group") || eArgs[1].Equals("ungroup"))
                            {
                                if (eArgs[1].Equals("group"))
                                {
                                    // A band or column that can't be found ends the branch without
                                    // change.
                                    UltraGridBand band4 = this.lo.Bands[int.Parse(eArgs[2])];
                                    if (band4 == null)
                                        break;

                                    UltraGridColumn ugc = band4.Columns[int.Parse(eArgs[3])];
                                    if (ugc == null)
                                        break;
                                    // Call ResetRows and reset current paging index
                                    int CurrentPageIndex4 = this.lo.Pager.CurrentPageIndex;
                                    // Paging goes back to page 1 while grouping changes the row
                                    // order. The old page is restored only if the handler cancels.
                                    if (this.lo.Pager.AllowPaging)
                                    {
                                        // after group by the row index are not in the right order
                                        this.lo.Pager.CurrentPageIndex = 1;
                                    }
                                    // The column is taken out of the sort list. Its old position
                                    // is kept so a cancel can put it back.
                                    int sortedIndex = band4.SortedColumns.IndexOf(ugc);
                                    if (sortedIndex != -1)
                                    {
                                        band4.SortedColumns.Remove(ugc);
                                    }
                                    // n4 is the position in SortedColumns where the new group
                                    // column is inserted.
                                    int n4 = 0;// "group" id

                                    // Dropping on a column of the same band (eight tokens, [5]
                                    // "col") makes n4 that column's position among the sorted
                                    // columns. For sorted [A,B,C] with B as target, n4 is 1; if
                                    // the target isn't sorted, n4 equals the count.
                                    if (eArgs[5].Equals("col") && eArgs.Length == 8 && eArgs[2].Equals(eArgs[6]))//grouping within a band
                                    {
                                        for (int k = 0; k < band4.SortedColumns.Count; k++)
                                        {
                                            if (band4.Columns.IndexOf(band4.SortedColumns[k]) == int.Parse(eArgs[7]))
                                            {
                                                break;
                                            }								
                                            n4++;
                                        }
                                    }
                                    else if ((eArgs.Length < 7) || (eArgs.Length == 7 && eArgs[2] == eArgs[6]))//grouping can also be performed within a cell in a band (sibling band)
                                    {
                                        for (int k = 0; k < band4.SortedColumns.Count; k++)
                                        {
                                            if (!band4.SortedColumns[k].IsGroupByColumn)
                                            {
                                                break;
                                            }								
                                            n4++;
                                        }
                                    }

                                    // Since grouping in the client will only do 'group/ungroup' tasks,
                                    // then the client will only call 'group' commands.
                                    // Set the column's IsGroupBy to 'true'
                                    ugc.IsGroupByColumnInternal = true;

                                    // This marks that rows must be regrouped.
                                    this.needPerformGroupRows = true;
                                    // The original header action and indicator are kept so a
                                    // cancel can restore them.
                                    HeaderClickAction action = ugc.HeaderClickAction;
                                    SortIndicator indicator2 = ugc.SortIndicator;
                                    // A grouped column is forced to SortMulti and given Ascending
                                    // if it had no usable direction, so it takes part in sorting.
                                    ugc.HeaderClickAction = HeaderClickAction.SortMulti;
                                    if (ugc.SortIndicator == SortIndicator.None || ugc.SortIndicator == SortIndicator.Disabled)
                                        ugc.SortIndicator = SortIndicator.Ascending;
                                    // in order to place the group in the right place 
                                    // i.e. located after previously grouped items
                                    // and before items grouped at the same level at the moment of group operation
                                    // we have to increase id of the pisition to insert the group
                                    // when group operation is over
                                    if ((
                                            (eArgs.Length == 8 && eArgs[4] == "false" && n4 < band4.SortedColumns.Count)
                                            && eArgs[5] != "band" && eArgs[2] == eArgs[6])
                                        ) n4++;
                                    // In the eight-token same-band form with flag "false" and a
                                    // target other than a band, n4 was raised by one just above,
                                    // putting the group after the target. For example, 1 becomes
                                    // 2.
                                    band4.SortedColumns.Insert(n4, ugc);

                                    // The column is reattached to its band's column collection
                                    // after the sort list was changed.
                                    ugc.setPrimaryCollection( band4.Columns );

                                    // OnGroupColumn returning true cancels the grouping: the group
                                    // flag, page, sort position, header action and indicator are
                                    // set back.
                                    if (this.OnGroupColumn(ugc))//when onBeforeGroupByColumnAdd fires 
                                    {
                                        ugc.IsGroupByColumn = false;
                                        // Set paging back to its last value
                                        if (this.lo.Pager.AllowPaging)
                                        {
                                            this.lo.Pager.CurrentPageIndex = CurrentPageIndex4;
                                        }
                                        if (sortedIndex != -1)
                                        {
                                            // The column is reinserted at the sort position it
                                            // held before grouping, if it had one.
                                            band4.SortedColumns.Insert(sortedIndex, ugc);
                                        }
                                        ugc.HeaderClickAction = action;
                                        ugc.SortIndicator = indicator2;
                                        // Without internal row management, the cancel ends the
                                        // branch and the regroup request is withdrawn. Otherwise
                                        // control falls through to PerformGroupRows below.
                                        if (!this.lo.EnableInternalRowsManagement)
                                        {
                                            this.needPerformGroupRows = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Accepted grouping clears selection and scroll and
                                        // returns to page 1.
                                        this.ResetRowsOld();
                                    }
                                }
                                else if (eArgs[1].Equals("ungroup"))
                                {
                                    // Ungroup uses the same band and column tokens as group.
                                    UltraGridBand band5 = this.lo.Bands[int.Parse(eArgs[2])];
                                    if (band5 == null)
                                        break;

                                    UltraGridColumn ugc2 = band5.Columns[int.Parse(eArgs[3])];
                                    if (ugc2 == null)
                                        break;
                                    // Call ResetRows and reset current paging index
                                    int CurrentPageIndex5 = this.lo.Pager.CurrentPageIndex;
                                    if (this.lo.Pager.AllowPaging)
                                    {
                                        // after group by the row index are not in the right order
                                        this.lo.Pager.CurrentPageIndex = 1;
                                    }
                                    // The group flag is cleared before the event and set back if
                                    // the handler cancels.
                                    ugc2.IsGroupByColumn = false;

                                    if (this.OnUnGroupColumn(ugc2))
                                    {
                                        // Set paging back to its last value
                                        if (this.lo.Pager.AllowPaging)
                                        {
                                            this.lo.Pager.CurrentPageIndex = CurrentPageIndex5;
                                        }
                                        ugc2.IsGroupByColumn = true;
                                        if (!this.lo.EnableInternalRowsManagement)
                                        {
                                            this.needPerformGroupRows = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Accepted ungrouping resets selection, scroll and the
                                        // page, as grouping does.
                                        this.ResetRowsOld();
                                    }
                                }
                                // Both group and ungroup end with a regroup when the grid manages
                                // its rows itself.
                                if (this.lo.EnableInternalRowsManagement)
                                    this.PerformGroupRows();
                            }
                            // drag&drop i.e. move and swap
                            if (eArgs[1].Equals("move") || (eArgs.Length == 10 && eArgs[4].Equals("move")))
                            {
                                UltraGridBand moveBand = null;
                                UltraGridColumn srcCol = null;
                                UltraGridColumn destCol = null;
                                bool isRight = false;

                                if (eArgs[1].Equals("move"))
                                {
                                    // Short form: [2] is the band, [3] the source column, [4] the
                                    // right-side flag and [6] the target column.
                                    moveBand = this.lo.Bands[int.Parse(eArgs[2])];
                                    if (null == moveBand) break;
                                    srcCol = moveBand.Columns[int.Parse(eArgs[3])];
                                    if (null == srcCol)
                                        break;
                                    isRight = eArgs[4].Equals("true");
                                    destCol = moveBand.Columns[int.Parse(eArgs[6])];
                                    if (null == destCol) break;
                                }
                                else //band different from source column's
                                {
                                    // In the ten-token form the same fields sit three places
                                    // later: [5], [6], [7] and [9].
                                    moveBand = this.lo.Bands[int.Parse(eArgs[5])];
                                    if (null == moveBand) break;
                                    srcCol = moveBand.Columns[int.Parse(eArgs[6])];
                                    if (null == srcCol) break;
                                    isRight = eArgs[7].Equals("true");
                                    destCol = moveBand.Columns[int.Parse(eArgs[9])];
                                    if (null == destCol)
                                        break;
                                }

                                // The index shifts depending on direction and drop side. Source 1,
                                // target 4, dropped right: 4−1=3. Source 5, target 2, dropped
                                // left: 2+1=3.
                                int newIndex = destCol.Index + ((srcCol.Index < destCol.Index) ? ((isRight) ? -1 : 0) : ((isRight) ? 0 : 1));
                                // OnColumnMove returning true leaves the column where it is.
                                if (!OnColumnMove(srcCol, newIndex))
                                {
                                    //Move the column to the new index.
                                    srcCol.Move(newIndex);
                                }
                            }
                        }
                        break;

                case "CellButtonClick": // CellButton Click
						string[] idArray = eArgs[1].Split('\u0005');
						string[] arr;

						int j = 0;
						if (idArray.Length > 1) 
						{
							// In this form, arr[0] is the top-level row index.
							arr = idArray[1].Split('_');
							
                            // Paging and no Rows when it comes to OnCellButtonClicked, only the current page rows count are there
                            // Now the PerformGroupRows is at the beginning of the webgrid, so we need compensate the real row Index.
                            if (lo.Pager.AllowPaging && lo.EnableInternalRowsManagement &&
                                !lo.Pager.AllowCustomPaging && lo.Pager.CurrentPageIndex > 1)
                            {
                                // With internal paging, the page-relative index is turned into an
                                // index over all rows, e.g. page 3, size 20, index 5 gives
                                // 5+2×20=45.
                                arr[0] = 
                                   ( int.Parse(arr[0]) + ((lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize) ).ToString();
                            }
						}
						else
						{
							// Without a second part, the element id is split against the grid
							// name. It must have at least three parts with "rc" as the second, and
							// the path then starts at index 2.
							string gridName	= this.lo.Name;
							arr   = SplitName(idArray[0],gridName,new char [] {'_'});
							if (arr.Length < 3) return;
							if ( arr[1] != "rc" ) return;
							j = 2;
						}
						
						// For arr ["2","0","4"] with j 0, this means row 2, then its child 0, then
						// cell 4.
						int rowIndex2		= int.Parse(arr[j]);
						UltraGridRow row2	= this.lo.Rows[rowIndex2];
						if (row2 == null) return;

						for (int i=j+1;i<arr.Length-1;i++)	// -1 is number of the last cell, it should not be looked for in rows collections
						{
							rowIndex2 = int.Parse(arr[i]);
							row2 = row2.Rows[rowIndex2];
							if (row2 == null) break;
						}
						// A missing row anywhere on the path ends the call without raising the
						// event.
						if (row2 == null) return;

						int colIndex2		= int.Parse(arr[arr.Length-1]);
						UltraGridCell col2	= row2.Cells[colIndex2];
						if (col2 == null) return;
						
						OnClickCellButton(col2);
						break;

                case "HeaderDblClick": //header dbl click
                case "HeaderClick": //header click
                    {
                        // The header id is split against the grid name; parts 2 and 3 are the band
                        // and column indexes.
                        string[] ids = SplitName(eArgs[1], this.lo.Name, new char[] { '_' });
                        int bId = int.Parse(ids[2]);
                        int cId = int.Parse(ids[3]);

                        UltraGridBand band6 = this.lo.Bands[bId];
                        if (band6 == null)
                            return;

                        UltraGridColumn column = band6.Columns[cId];
                        if (column == null)
                            return;
                        // Click and double-click share the lookup, and only the call differs.
                        // Exactly one of the row, column and cell arguments is non-null.
                        if (eArgs[0].Equals("HeaderDblClick"))
                            this.OnDblClick(null, column, null);
                        else
                            this.OnClick(null, column, null);

                        break;
                    }
                case "RowDblClick": //row dbl click
                case "RowClick": //row click
                    {
                        // Every index in the extracted path is a row step: the first index is a
                        // top-level row, and the others are nested child rows.
                        string[] path = ExtractRowPath(eArgs[1]);

                        int rowId = int.Parse(path[0]);

                        UltraGridRow clickRow = this.lo.Rows[rowId];
                        if (clickRow == null)
                            return;

                        for (int i = 1; i < path.Length; i++)
                        {
                            clickRow = clickRow.Rows[int.Parse(path[i])];
                            if (clickRow == null) break;
                        }

                        if (clickRow == null)
                            return;

                        if (eArgs[0].Equals("RowDblClick"))
                            this.OnDblClick(clickRow, null, null);
                        else
                            this.OnClick(clickRow, null, null);

                        break;
                    }
                case "CellDblClick": //cell dbl click
                case "CellClick": //cell click
                    {
                        // For cells, the last path entry is the cell index, not a row.
                        string[] path = ExtractRowPath(eArgs[1]);

                        int rowId = int.Parse(path[0]);

                        UltraGridRow clickRow = this.lo.Rows[rowId];
                        if (clickRow == null)
                            return;

                        // The loop stops one short of the end so the cell index isn't used as a
                        // row.
                        for (int i = 1; i < path.Length - 1; i++)
                        {
                            clickRow = clickRow.Rows[int.Parse(path[i])];
                            if (clickRow == null) break;
                        }

                        if (clickRow == null)
                            return;

                        UltraGridCell cell = clickRow.Cells[int.Parse(path[path.Length - 1])];
                        if (cell == null)
                            return;

                        if (eArgs[0].Equals("CellDblClick"))
                            this.OnDblClick(null, null, cell);
                        else
                            this.OnClick(null, null, cell);

                        break;
                    }
                case "Fix": //Fix
                case "Unfix": //UnFix
                    {
                        // Tokens are "Fix:band:column" or "Unfix:band:column".
                        UltraGridBand band7 = this.lo.Bands[int.Parse(eArgs[1])];
                        if (band7 == null)
                            return;

                        UltraGridColumn column = band7.Columns[int.Parse(eArgs[2])];
                        if (column == null)
                            return;

                        // The header is fixed for "Fix" and unfixed for "Unfix".
                        column.Header.Fixed = (eArgs[0] == "Fix");

                        break;
                    }
                default:
                    break;
			}
        }

        #region Private

        /// <summary>
        /// Reset Grid rows and pagination and the Row Selector index
        /// </summary>
        private void ResetRowsOld()
        {
            // All selections, scroll offsets, the active cell and the active row are cleared.
            // _value is emptied, and paging returns to page 1. Callers that need another page set
            // it again afterwards, as the Page branch does.
            this.lo.SelectedCells.Clear();
            this.lo.SelectedRows.Clear();
            this.lo.SelectedColumns.Clear();
            
            this.lo.scrollLeft = 0;
            this.lo.scrollTop = 0;
            this.lo.ActiveCell = null;

            this.lo.ActiveRow = null;

            this._value = "";
            if (this.lo.Pager.AllowPaging)
            {
                this.lo.Pager.CurrentPageIndex = 1;
            }            
        }

        /// <summary>
		/// Simple routine to clean up changed rows
		/// </summary>
        /// <param name="rows">Collection of rows</param>
        private void ClearChangedRows(RowsCollection rows)
        {
            // This works depth-first over the tree: each row is deselected and collapsed, then its
            // child rows are processed. A null collection returns at once.
            if (rows == null) return;

            foreach (UltraGridRow row in rows)
            {
                if (row.Selected)
                {
                    row.Selected = false;
                }
                if (row.Expanded)
                    row.Expanded = false;

                if (row.Rows.Count > 0)
                {
                    this.ClearChangedRows(row.Rows);
                }
            }
        }

        #endregion // Private

        #region cancelEditRows
        /// <summary>
        /// This walks the whole row tree depth-first. Only rows marked Modified are set back to
        /// Unchanged with their cell flags cleared; Added or other states are left alone.
        /// </summary>
        private void cancelEditRows(RowsCollection rows)
        {
			foreach (UltraGridRow elem in rows)
			{
                if (elem.DataChanged == DataChanged.Modified)
                {
                    elem.DataChanged = DataChanged.Unchanged;
                    for (int i = 0; i < elem.Cells.Count; i++)
                    {
                        elem.Cells[i].DataChanged = false;
                    }
                }
				if (elem.Rows.Count != 0) cancelEditRows(elem.Rows);
			}
        }
        #endregion // cancelEditRows

    }
}
