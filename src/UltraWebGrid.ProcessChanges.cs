/*
 * Applies a list of posted grid state changes to the server-side grid and, in a second mode,
 * raises the matching server events, undoing a change when its handler reports it as cancelled.
 * For each change, the Type text chooses whether its Level path is resolved to a cell, a column or
 * a row, and a switch then handles each change type. With fireEvents false the method changes the
 * grid and records OldValue, Applied and sometimes Tag on each change. With fireEvents true it
 * reads those values back and acts only on changes marked Applied, so the apply mode must run
 * first on the same list. Fields such as gridUpdated, needDataBind, needPerformGroupRows and the
 * selection flags carry results out of the loop, and row update events fire once per row after it.
 */
using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class UltraWebGrid : System.Web.UI.WebControls.BaseDataList, System.Web.UI.IPostBackDataHandler, System.Web.UI.IPostBackEventHandler, Infragistics.WebUI.Shared.IUltraLicensedComponent, System.Web.UI.INamingContainer, Infragistics.WebUI.Design.IGetClientSideEvents, Infragistics.WebUI.UltraWebGrid.IPlugInConsumer, Infragistics.WebUI.Design.IProvideDesignTimeHtml, Infragistics.WebUI.UltraWebGrid.ICanEditNavBar, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization, Infragistics.WebUI.CalcEngine.IUltraCalcParticipant, Infragistics.WebUI.UltraWebGrid.IResolveStyles
	{
		/// <summary>
		/// The On* event methods used here report a cancel by returning true, and each cancel is
		/// undone from the value stored in change.OldValue during the apply mode. An empty list
		/// returns before EnsureChildControls runs, so nothing is built or resolved.
		/// </summary>
		internal void ProcessChanges(Infragistics.WebUI.UltraWebGrid.StateChanges stateChanges, bool fireEvents)
		{
			if (stateChanges.Count == 0)
			{
				return;
			}

			// These two lists run in parallel: an index holds a live edited row in the undo list
			// and, in the redo list, a detached row whose cells keep the pre-edit values. They
			// stay null when no row update handler is attached, and that null skips all tracking
			// and the final loop.
			System.Collections.ArrayList undoStateChangesList = null;
			System.Collections.ArrayList redoStateChangesList = null;
			if (fireEvents)
			{
				// Unless an AfterRowUpdate or AfterRowsUpdate event handler is attached there is no 
				// reason to track the updates to rows.
				//
				if (this.UpdateRowHandled() || this.UpdateRowBatchHandled())
				{
					undoStateChangesList = new System.Collections.ArrayList();
					redoStateChangesList = new System.Collections.ArrayList();
				}
			}

			// Runs before any Level is resolved, so that the rows, cells and columns the lookups
			// walk already exist.
			EnsureChildControls();

			for (int i = 0; i < stateChanges.Count; i++)
			{
				Infragistics.WebUI.UltraWebGrid.StateChange change = stateChanges[i];
				UltraGridRow row = null;
				UltraGridCell cell = null;
				UltraGridColumn col = null;
				string[] parts;
				// Substring tests: "Cell" matches ChangedCells, SelectedCells and ActiveCell, and
				// "Column" matches SelectedColumns, ResizedColumns, SortedColumns, ColumnGroup and
				// ColumnMove. Every other type falls through to row resolution.
				if (change.Type.IndexOf("Cell") >= 0)
				{
					// In the event mode, Tag can already hold the cell stored by the apply mode
					// for ChangedCells. A tagged cell whose Column is null is resolved again from
					// its level. A change whose cell cannot be resolved is skipped.
					if (fireEvents && change.Tag != null)
					{
						cell = change.Tag as UltraGridCell;
					}

					if (cell == null || cell.Column == null)
					{
						cell = ResolveCellLevel(change.Level);
					}

					if (cell == null)
					{
						continue;
					}

					row = cell.Row;
					col = cell.Column;
				}
				else if (change.Type.IndexOf("Column") >= 0)
				{
					col = ResolveColumnLevel(change.Level);
					if (col == null)
					{
						continue;
					}
				}
				else
				{
					// When we load-on-demand from xml we use the Value to 
					// determine the rows we'll expand.
					//
					if (change.Type == "AddedRows") 
					{
						// not a real row - added on demand
					}
					else if (change.Type == "DeletedRows" && change.Applied)
					{
						// don't resolve the row for a deleted row.
					}
					else if (change.Level != null && change.Level.Length > 0)
					{
						// A change with an empty Level leaves row null. ActiveRow handles that
						// case, and PageChanged, ScrollLeft and ScrollTop do not use a row.
						row = ResolveRowLevel(change.Level);
						if (row == null)
						{
							// An expand that targets a row not yet loaded during an XmlHttp
							// request stores its path instead. For example, level "0_3" becomes
							// rowToExpand = {0, 3}. A later such change overwrites an earlier one.
							if (change.Type == "ExpandedRows" && change.Level != null && 
								change.Level.Length > 0 && this.IsXmlHttpRequest)
							{
								parts = change.Level.Split('_');
								rowToExpand = new int[parts.Length];
								for (int j = 0; j < rowToExpand.Length; j++)
								{
									rowToExpand[j] = Int32.Parse(parts[j]);
								}
							}
							continue;
						}
					}
				}

				switch (change.Type)
				{
					case "PageChanged":
					{
						// Page changes are ignored completely while paging is off, in both modes.
						if (!lo.Pager.AllowPaging)
						{
							continue;
						}

						if (fireEvents)
						{
							if (!change.Applied)
							{
								continue;
							}

							int curPageIndex = lo.Pager.CurrentPageIndex;
							int oldPageIndex = (int)change.OldValue;

							// With internal rows management and no automatic loading, a cancelled
							// page change is rolled back in memory by resetting the rows to the
							// old page and regrouping. Otherwise it is rolled back only when an
							// InitializeDataSource handler exists, by rebinding at the old page.
							if (lo.EnableInternalRowsManagement && lo.LoadOnDemand != LoadOnDemand.Automatic)
							{
								if(!OnPageIndexChanged(curPageIndex,oldPageIndex))
								{
									continue;
								}

								ResetRowsOld();
								lo.Pager.CurrentPageIndex = oldPageIndex;
								PerformGroupRows();
							}
							else
							{
								if (!this.InitializeDataSourceHandled())
									continue;

								if (!OnPageIndexChanged(curPageIndex,oldPageIndex))
									continue;

								bInsidePageChange = true;
								if (lo.LoadOnDemand == LoadOnDemand.Automatic)
									lo.Rows.Clear();
								lo.Pager.CurrentPageIndex = oldPageIndex;
								DataBind();
								bInsidePageChange = false;
							}
						}
						else
						{
							// The apply mode saves the current page in OldValue for a possible
							// rollback, then switches to the posted page.
							int targetPageIndex = Convert.ToInt16(change.Value);
							int curPageIndex = lo.Pager.CurrentPageIndex;
							change.OldValue = curPageIndex;
							lo.Pager.CurrentPageIndex = targetPageIndex;

							// Here rows come from the data source, so the new page must be bound.
							// If a data source handler exists and returns false, DataBind runs.
							// Otherwise OnPageIndexChanged is asked, and a cancel restores the old
							// page and leaves the change unapplied.
							if (!lo.EnableInternalRowsManagement || lo.LoadOnDemand == LoadOnDemand.Automatic)
							{
								bInsidePageChange = true;
								if (lo.LoadOnDemand == LoadOnDemand.Automatic)
									lo.Rows.Clear();

								if (InitializeDataSourceHandled() && !OnInitializeDataSource())
								{
									DataBind();
								}
								else if (OnPageIndexChanged(targetPageIndex, curPageIndex))
								{
									bInsidePageChange = false;
									lo.Pager.CurrentPageIndex = curPageIndex;
									continue;
								}

								bInsidePageChange = false;
							}

							change.Applied = true;
							// The page index is read before ResetRowsOld and written back after
							// it, so the page that is current at this point stays current once the
							// rows are reset.
							targetPageIndex = lo.Pager.CurrentPageIndex;
							ResetRowsOld();
							lo.Pager.CurrentPageIndex = targetPageIndex;
							if (!lo.EnableInternalRowsManagement)
							{
								continue;
							}

							PerformGroupRows();
						}
						break;
					}
					case "ExpandedRows":
					{
						if (fireEvents)
						{
							if (!change.Applied)
							{
								continue;
							}

							// A cancelled expand collapses the row again. If the expand is
							// accepted under Manual load-on-demand and the row has no children
							// yet, OnDemandLoad is asked to fetch them.
							if (OnExpandRow(row))
							{
								row.Expanded = false;
							}
							else
							{
								if (lo.LoadOnDemand == LoadOnDemand.Manual && !row.HasChildRows)
								{
									OnDemandLoad(row);
								}
							}
							break;
						}

						// Only rows that are actually collapsed change. Automatic or Xml
						// load-on-demand asks for a later DataBind so that the children appear.
						if (row.Expanded)
							continue;

						row.Expanded = true;
						if (DisplayLayout.LoadOnDemand == LoadOnDemand.Automatic || lo.LoadOnDemand == LoadOnDemand.Xml)
						{
							needDataBind = true;
						}

						change.Applied = true;
						break;
					}
					case "CollapsedRows":
					{
						// The event mode fires only for applied collapses, and a cancel expands
						// the row again. A collapse that was not applied falls to the else branch
						// even in the event mode.
						if (fireEvents && change.Applied)
						{
							if (!change.Applied)
							{
								continue;
							}

							if (OnCollapseRow(row))
							{
								row.Expanded = true;
							}
						}
						else
						{
							if (!row.Expanded)
								continue;

							row.Expanded = false;
							if (DisplayLayout.LoadOnDemand == LoadOnDemand.Automatic)
							{
								needDataBind = true;
							}
							change.Applied = true;
						}
						break;
					}
					case "SelectedRows":
					{
						if (fireEvents)
						{
							// Selection in the event mode only raises a flag, and only for changes
							// whose value is "true". The apply mode only ever selects, and an
							// already selected row is skipped without being marked Applied.
							if (change.Applied && change.Value == "true")
							{
								selRowsChanged = true;
							}
						}
						else
						{
							if (row.Selected)
							{
								continue;
							}

							row.Selected = true;
							change.Applied = true;
						}
						break;
					}
					case "SelectedColumns":
					{
						if (fireEvents)
						{
							if (change.Applied && change.Value == "true")
							{
								selColsChanged = true;
							}
						}
						else
						{
							if (col.Selected)
							{
								continue;
							}

							col.Selected = true;
							change.Applied = true;
						}
						break;
					}
					case "SelectedCells":
					{
						if (fireEvents)
						{
							if (change.Applied && change.Value == "true")
							{
								selCellsChanged = true;
							}
						}
						else
						{
							if (cell.Selected)
							{
								continue;
							}

							cell.Selected = true;
							change.Applied = true;
						}
						break;
					}
					case "ResizedColumns":
					{
						if (fireEvents && change.Applied)
						{
							if (change.Applied)
							{
								// A cancelled resize puts back the width saved in OldValue by the
								// apply mode.
								if (OnColumnSizeChange(col, col.Width))
								{
									col.Width = (System.Web.UI.WebControls.Unit)change.OldValue;
								}
							}
						}
						else
						{
							change.OldValue = col.Width;
							// The posted integer becomes a pixel Unit through its implicit
							// conversion. For example, "120" gives 120px. Applied is set only when
							// the width actually differs from the previous one.
							col.Width = Int32.Parse(change.Value);
							if (col.Width != (System.Web.UI.WebControls.Unit)change.OldValue)
							{
								change.Applied = true;
							}
						}
						break;
					}
					case "ResizedRows":
					{
						if (fireEvents)
						{
							if (change.Applied)
							{
								if (OnRowSizeChange(row))
								{
									row.Height = (System.Web.UI.WebControls.Unit)change.OldValue;
								}
							}
						}
						else
						{
							change.OldValue = row.Height;
							// This is the same pattern as column resizing, applied to row height.
							// OnRowSizeChange returning true restores the saved height.
							row.Height = Int32.Parse(change.Value);
							if (row.Height != (System.Web.UI.WebControls.Unit)change.OldValue)
							{
								change.Applied = true;
							}
						}
						break;
					}
					case "ChangedCells":
					{
						if (fireEvents)
						{
							if (!change.Applied)
							{
								continue;
							}

							// Make sure to reset the 'DataChanged' flags to
							// their values if the user clicked on the Cancel
							// button in the UpdateCell events
							//
							bool cellDataChanged;
							DataChanged rowDataChanged;
							bool reEvaluateChangedCell = true;

							// The loop goes down a run of merged cells. After one cell is handled,
							// the next row's cell in the same column becomes current if it holds
							// the same value, and the loop repeats so that each merged copy gets
							// its own events.
							while (reEvaluateChangedCell)
							{
								reEvaluateChangedCell = false;

								// Only process the update if the cell's current change
								// is this one and its value actually differs.
								//
								if ((cell.CurrentCellChange != null && cell.CurrentCellChange == change &&
									change.OldValue != null && !change.OldValue.Equals(cell.Value))
									|| (change.OldValue == null && change.OldValue != cell.Value))
								{
									// The previous flags are kept so that they can be put back if
									// a handler cancels the update.
									cellDataChanged = cell.DataChanged;
									rowDataChanged = cell.Row.DataChanged;
									cell.DataChanged = true;
									if (cell.Row.DataChanged == DataChanged.Unchanged)
									{
										cell.Row.DataChanged = DataChanged.Modified;
									}

									// Fire the UpdateCell and UpdateCellBatch events before we 
									// check the undo stack for merging.
									//
									OnUpdateCell(cell, change.OldValue);
									OnUpdateCellBatch(cell, change.OldValue);

									// only change to gridUpdated = true if the 
									// update was not cancelled
									if (change.OldValue == cell.Value) // the value was only modified by the user - cancelled
									{
										cell.DataChanged = cellDataChanged;
										cell.Row.DataChanged = rowDataChanged;
									}
									else
									{
										gridUpdated = true;
									}

									if (cell.Column is TemplatedColumn)
									{
										TemplatedColumn tc = (TemplatedColumn)cell.Column;
										// Rebinding happens only when the cell has a valid index
										// into the column's CellItems list. An index of -1, or one
										// past the end, skips it.
										if (tc.CellTemplate != null &&
											cell.CellItemIndex != -1 &&
											tc.CellItems != null &&
											tc.CellItems.Count > cell.CellItemIndex)
										{
											// DataBind so the server controls in
											// the template are bound.
											((CellItem)tc.CellItems[cell.CellItemIndex]).DataBind();
										}
									}

									// Recording dependent cell values for undo, once per row.
									if (undoStateChangesList != null)
									{
										// A row already in the undo list only has the pre-edit
										// value written into its copy. A new row gets an empty
										// copy with as many cells as the live row, and only the
										// edited column holds OldValue.
										int index = 0;
										for (index = 0; index < undoStateChangesList.Count; index++)
										{
											if ((UltraGridRow)undoStateChangesList[index] == cell.Row) 
											{
												((UltraGridRow)redoStateChangesList[index]).Cells[cell.Column.Index].Value = change.OldValue;
												break;
											}
										}
										if (index == undoStateChangesList.Count)
										{
											undoStateChangesList.Add(cell.Row);

											UltraGridRow redoRow = new UltraGridRow();
											redoRow.setParentCollection(cell.Row.ParentCollection);
											for(index = 0; index < cell.Row.Cells.Count; index++)
											{
												redoRow.Cells.Add();
											}
											
											redoRow.Cells[cell.Column.Index].Value = change.OldValue;
											redoStateChangesList.Add(redoRow);
										}
									}
								}

								// If we've merged the cells and the value for the 
								// parent cell was changed, we need to update the
								// child cell and call the events for each cell.
								//
								if(cell.Column != null)
								{
									// Merge propagation applies only to rows that were not just
									// added, and only in a flat view or where the row cannot show
									// children. A null in both cells also counts as equal.
									if (cell.Column.MergeCells && 
										row.NextRow != null && 
										row.DataChanged != DataChanged.Added)
									{
										if (lo.ViewType == ViewType.Flat ||
											!row.HasChildRows ||
											row.Band.ExpandableResolved == Expandable.No)
										{
											if (row.ParentCollection[row.Index + 1].Cells[cell.Column.Index].Value == null && cell.Value == null
												|| cell.Value != null
												&& cell.Value.Equals(row.NextRow.Cells[cell.Column.Index].Value))
											{
												cell = row.NextRow.Cells[cell.Column.Index];
												row = row.NextRow;
												reEvaluateChangedCell = true;
											}
										}
									}
								}
							}
						}
						else
						{
							// OldValue takes the current value before the posted value is set, and
							// the event mode later compares against it. The marker "%01" is turned
							// into an empty string before decoding.
							change.OldValue = cell.Value;
							if (change.Value == "%01")
								change.Value = "";

							bool bUpdateCell = true;
							bool setCancel = false;
							// Posted values are parsed with a fixed en-US culture, so parsing does
							// not depend on the server's culture.
							System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
							string value = change.Value;
							if (value != null && value.Length > 0)
								value = RenderDHTMLGrid.UrlDecode(value.Replace("+", "%2b-"));

							// Keep the posted text of the cell for the validators (GetChangedPostBackValue).
							if (_valueXml == null)
							{
								// The document is created once and kept in the field, so cells
								// from later calls are appended to the same ChangedCells element.
								_valueXml = new System.Xml.XmlDocument();
								_valueXml.LoadXml("<StateChanges><ChangedCells /></StateChanges>");
							}
							System.Xml.XmlElement postedCell = _valueXml.CreateElement("StateChange");
							postedCell.SetAttribute("level", change.Level);
							postedCell.SetAttribute("value", value);
							_valueXml.DocumentElement.FirstChild.AppendChild(postedCell);

							while (bUpdateCell && !setCancel)
							{
								bUpdateCell = false;

								// A false result from SetCellValue ends the loop, including any
								// merged-cell propagation. CurrentCellChange is set either way,
								// and the event mode uses it to check that this change is still
								// the cell's latest one.
								setCancel = !SetCellValue(cell, value, culture);
								cell.CurrentCellChange = change;

								// Only set the Applied property to true if the cell value 
								// has actually changed.
								if (!setCancel)
								{
									if (cell.Value == null)
									{
										if (change.OldValue != null)
										{
											change.Applied = true;
										}
									}
									else if (!cell.Value.Equals(change.OldValue))
									{
										change.Applied = true;
									}
								}

								// Store the cell in the tag property so we
								// don't have to resolve the cell again
								if (change.Applied && change.Tag == null)
									change.Tag = cell;

								if(cell.Column != null)
								{
									// Propagation compares the next row's cell with the old value,
									// not the new one. For example, with merged values A, A, B,
									// editing the first A to C also sets the second A to C, and
									// stops at B.
									if(cell.Column.MergeCells && row.NextRow != null && 
										row.DataChanged != DataChanged.Added)
									{
										if (lo.ViewType == ViewType.Flat || !row.HasChildRows || row.Band.ExpandableResolved == Expandable.No)
										{
											if (row.ParentCollection[row.Index + 1].Cells[cell.Column.Index].Value == null && change.OldValue == null
												|| change.OldValue != null
												&& change.OldValue.Equals(row.NextRow.Cells[cell.Column.Index].Value))
											{
												cell = row.NextRow.Cells[cell.Column.Index];
												row = row.NextRow;
												bUpdateCell = true;
											}
										}
									}
								}
							}
						}
						break;
					}
					case "AddedRows":
					{
						if (fireEvents)
						{
							// The event mode handles only added rows that were applied and flagged
							// to fire events. A row already removed from its collection is
							// skipped.
							if (!change.Applied || !change.FireEvent)
							{
								continue;
							}

							// Remove the row again if the user clicked
							// on the Cancel button in the AddRow events
							//
							UltraGridRow newRow = (UltraGridRow)change.OldValue;
							if (newRow == null || newRow.ParentCollection == null)
							{
								continue;
							}

							bool cancelled = false;

							// The batch event fires only when the single-row event did not cancel.
							// Either cancel removes the new row from its collection.
							cancelled = OnAddRow(newRow);
							if (!cancelled)
							{
								cancelled = OnAddRowBatch(newRow);
							}

							if (cancelled)
							{
								newRow.ParentCollection.Remove(newRow);
							}
							else
							{
								gridUpdated = true;
							}
							break;
						}

						row = new UltraGridRow(lo.IsTrackingViewState);
						parts = change.Level.Split('_');
						RowsCollection rows = lo.Rows;
						// Only the top-level index is shifted by the page offset. For example,
						// with page 3, PageSize 20 and level "2_5", the parent is rows[42]. The
						// last level part is never used as an index, and deeper parts are not
						// shifted.
						int pageOffset = 0;
						if (lo.EnableInternalRowsManagement &&
							lo.Pager.AllowPaging &&
							lo.Pager.CurrentPageIndex > 1)
						{
			                pageOffset = (lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize;
						}
						for (int ri = 0; ri < parts.Length - 1; ri++)
						{
							rows = rows[Int32.Parse(parts[ri]) + pageOffset].Rows;
							pageOffset = 0;
						}

						row.setParentCollection(rows);

						// Unless this is the last band, the new row's child collection is tied to
						// the next band.
						if (rows.Band.Index < lo.Bands.Count - 1)
							row.Rows.Band = lo.Bands[rows.Band.Index + 1];

						// Each cell starts at its column's default value and is flagged as
						// changed. The row is marked Added, and merge propagation skips Added
						// rows.
						for (int ci = 0, count = rows.Band.Columns.Count; ci < count; ci++)
						{
							UltraGridCell newCell = new UltraGridCell();
							row.Cells.Add(newCell);
							newCell.Value = newCell.Column.DefaultValue;
							newCell.DataChanged = true;
						}

						row.DataChanged = DataChanged.Added;

                        // With internal paging on the root band, the row is inserted at
                        // CurrentPageIndex * PageSize when that index lies inside the collection.
                        // For example, page 2 of size 20 with 50 rows inserts at 40. Otherwise the
                        // row is appended.
                        if (rows.Band.Index == 0 && lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex * lo.Pager.PageSize < rows.Count)
							rows.Insert(lo.Pager.CurrentPageIndex * lo.Pager.PageSize, row, true);
                        else
							rows.Add(row, true, false);

						// The row is kept in OldValue so that the event mode can fire AddRow for
						// it and remove it on cancel.
						change.OldValue = row;
						change.Applied = true;
						break;
					}
					case "DeletedRows":
					{
						if (fireEvents)
						{
							if (!change.Applied || !change.FireEvent)
							{
								continue;
							}

							row = (UltraGridRow)change.OldValue;
							if (row == null)
							{
								continue;
							}

							// Make sure to reset the 'DataChanged' flags to
							// their values if the user clicked on the Cancel
							// button in the DeleteRow event
							//
							DataChanged rowDataChanged = row.DataChanged;
							// The row is marked Deleted only while the events run. If either event
							// cancels, its earlier flag comes back and it is inserted again at the
							// index saved in Value.
							row.DataChanged = DataChanged.Deleted;
							
							bool cancelled = false;

							cancelled = OnDeleteRow(row, Int32.Parse(change.Value));
							if (!cancelled)
							{
								cancelled = OnDeleteRowBatch(row, Int32.Parse(change.Value));
							}

							if (cancelled) 
							{
								row.DataChanged = rowDataChanged;
								int index = Int32.Parse(change.Value);
								row.ParentCollection.Insert(index, row, true);
							}
							else
							{
								gridUpdated = true;
							}
							break;
						}

						// clear references.
						if (lo.ActiveRow == row)
							lo.ActiveRow = null;
						if (lo.ActiveCell != null && lo.ActiveCell.Row == row)
							lo.ActiveCell = null;
						if (lo.SelectedRows.Contains(row))
							lo.SelectedRows.Remove(row);

						// Store off the collection and the index in such a way 
						// so we can put it back if the deletion is cancelled. 
						//
						change.OldValue = row;
						change.Value = row.Index.ToString();

						RowsCollection parentRowCollection = row.ParentCollection;

						// After removal the row's parent collection is set again, so that a
						// cancelled delete in the event mode can reinsert it through
						// row.ParentCollection.
						parentRowCollection.Remove(row, true);
						row.setParentCollection(parentRowCollection);

						// If a group by row has no more children, then we need to remove it
						// from the grid.
						//
						while (parentRowCollection.Count == 0)
						{
							row = parentRowCollection.Owner as UltraGridRow;
							if (row is GroupByRow == false)
								break;

							parentRowCollection = row.ParentCollection;

							row.ParentCollection.Remove(row);
						}

						change.Applied = true;
						break;
					}
					case "SortedColumns":
					{
						Infragistics.WebUI.CalcEngine.IUltraCalcManager manager = null;

						// While sorting, the calc manager is detached and reattached at the end of
						// the case. Without a calc reference, manager stays null, and the final
						// continue has the same effect as break.
						if (lo.HasCalcReference)
						{
							// We need to temporarily disconnect and then reconnect the
							// calc manager while sorting
							manager = this.CalcManager;
							this.CalcManager = null;
						}

						if (fireEvents)
						{
							if (change.Applied)
							{
								UltraGridColumn parentCol = col;
								// Consecutive SortedColumns changes were applied as one
								// multi-column sort, so they are consumed here together and the
								// outer index moves past them. The event fires once for the last
								// column, and an old value text starting with "false" signals that
								// existing sorts were kept.
								while (col != null)
								{
									parentCol = col;
									col = null;
									if (i < stateChanges.Count - 1 && stateChanges[i + 1].Type == "SortedColumns")
									{
										i++;
										change = stateChanges[i];
										col = ResolveColumnLevel(change.Level);
									}
								}

								if (OnSortColumn(parentCol == null ? -1 : parentCol.Band.Index, parentCol == null ? -1 : parentCol.Index, 
									RenderDHTMLGrid.UrlDecode(change.Value).StartsWith("false")))
								{
									// On cancel, every band's sorted columns are cleared, with
									// indicators reset unless Disabled. Each saved column is then
									// given back its indicator and sort position from the Pair
									// list.
									for (int bi = 0; bi < lo.Bands.Count; bi++)
									{
										for (int c = 0; c < lo.Bands[bi].SortedColumns.Count; c++)
										{
											// reset the sortindicator of the columns we're removing
											if (lo.Bands[bi].SortedColumns[c].SortIndicator != SortIndicator.Disabled)
												lo.Bands[bi].SortedColumns[c].SortIndicator = SortIndicator.None;
										}

										lo.Bands[bi].SortedColumns.Clear(true);
									}

									System.Collections.ArrayList oldArray = (System.Collections.ArrayList)change.OldValue;
									for (int c = 0; c < oldArray.Count; c++)
									{
										((UltraGridColumn)((System.Web.UI.Pair)oldArray[c]).First).SortIndicator = (SortIndicator)((System.Web.UI.Pair)oldArray[c]).Second;
										((UltraGridColumn)((System.Web.UI.Pair)oldArray[c]).First).Band.SortedColumns.Add(((UltraGridColumn)((System.Web.UI.Pair)oldArray[c]).First));
									}

									// If we have xmlhttp, then we need to refresh the data 
									// when sorting.
									if (lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0)
									{
										lo.Rows.Clear();
									}

									if (lo.Rows.Count == 0 && !OnInitializeDataSource())
										DataBind();
								}
							}
						}
						else
						{
							// record the old sort order.
							System.Collections.ArrayList oldOrder = new System.Collections.ArrayList();
							for (int bi = 0; bi < Bands.Count; bi++)
							{
								if (Bands[bi].SortedColumns.Count > 0)
								{
									// only worry about non-groupby columns.
									int c;
									// Leading group-by columns are skipped, so only the plain sort
									// columns after them are recorded. Group-by columns stay in
									// SortedColumns during a sort.
									for (c = 0; c < Bands[bi].SortedColumns.Count; c++)
									{
										if (Bands[bi].SortedColumns[c].IsGroupByColumn)
											continue;
										break;
									}

									// generate the list of columns that were sorted and their sort indicators
									for (; c < Bands[bi].SortedColumns.Count; c++)
									{
										oldOrder.Add(new System.Web.UI.Pair(Bands[bi].SortedColumns[c], Bands[bi].SortedColumns[c].SortIndicator));
									}
								}
							}
							change.OldValue = oldOrder;

							while (col != null)
							{
								// Value is decoded and split on ':'. For example, "true:2" gives
								// removeExisting = true and the integer 2, which is cast to
								// SortIndicator.
								parts = RenderDHTMLGrid.UrlDecode(change.Value).Split(':');
								bool removeExisting = bool.Parse(parts[0]);
								int sortIndicatorCode = Int32.Parse(parts[1]);
								if (removeExisting)
								{
									// Removal works from the end of the list and stops at the
									// first group-by column, so group-by columns before the plain
									// sort columns stay in place.
									while (col.Band.SortedColumns.Count > 0 && !col.Band.SortedColumns[col.Band.SortedColumns.Count - 1].IsGroupByColumn)
									{
										UltraGridColumn removedCol = col.Band.SortedColumns[col.Band.SortedColumns.Count - 1];

										// reset the sort indicator on the column
										if (removedCol.SortIndicator != SortIndicator.Disabled)
											removedCol.SortIndicator = SortIndicator.None;
										col.Band.SortedColumns.Remove(removedCol);
									}
								}

								col.Band.SortedColumns.Add(col);

								col.SortIndicator = (SortIndicator)sortIndicatorCode;

								if (col.IsBound)
								{
									// To support banding when we're binding, we build our 
									// own sortstring.
									//
									col.Band.sortOrder += (col.Band.sortOrder.Length > 0 ? "," : "") + col.BaseColumnName +
										(col.SortIndicator == SortIndicator.Descending ? " DESC" : "");
								}

								change.Applied = true;
								col = null;

								// A following SortedColumns change is pulled into the same loop
								// and given the same old-order list, so every change in a run can
								// restore the same state.
								if (i < stateChanges.Count - 1 && stateChanges[i + 1].Type == "SortedColumns")
								{
									col = ResolveColumnLevel(stateChanges[i + 1].Level);
									i++;
									stateChanges[i].OldValue = change.OldValue;
									change = stateChanges[i];
								}
							}

							// If we have xmlhttp, then we need to refresh the data 
							// when sorting.
							if (lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0)
							{
								lo.Rows.Clear();
							}

							// Rows cleared for Xml load-on-demand, or an empty grid, lead to a
							// DataBind when the data source handler returns false. Otherwise the
							// existing rows are regrouped in the new order.
							if (lo.Rows.Count == 0 && !OnInitializeDataSource())
							{
								DataBind();
							}
							else
							{
								// if we just did the clear then we'll do the data bind. 
								// Otherwise we'll make sure we update the rows anyway.
								PerformGroupRows();
							}

							change.Applied = true;
						}

						if (manager == null)
							continue;

						// reconnect the calc manager after sorting is completed
						this.CalcManager = manager;

						break;
					}
					case "ScrollLeft":
					{
						if (fireEvents)
							break;

						// Scroll positions are stored only in the apply mode and raise no event.
						lo.scrollLeft = Int32.Parse(change.Value);
						break;
					}
					case "ScrollTop":
					{
						if (fireEvents)
							break;

						lo.scrollTop = Int32.Parse(change.Value);
						break;
					}
					case "ActiveCell":
					{
						if (fireEvents)
						{
							if (!change.Applied)
							{
								continue;
							}

							UltraGridCell oldActiveCell = change.OldValue as UltraGridCell;
							UltraGridRow oldActiveRow = null;

							if (oldActiveCell != null)
							{
								oldActiveRow = oldActiveCell.Row;
							}
							else
							{
								oldActiveRow = change.OldValue as UltraGridRow;
							}
							
							// A cancelled cell change restores the saved active cell, or the saved
							// active row when no cell was active. If the cell change stands but
							// the active row moved, the row change event fires, and it can also
							// restore the old state.
							if (OnActiveCellChange(cell, oldActiveCell))
							{
								if (oldActiveCell != null)
								{
									lo.ActiveCell = oldActiveCell;
								}
								else
								{
									lo.ActiveRow = oldActiveRow;
								}
							}
							else if ((oldActiveCell != null && oldActiveCell.Row != lo.ActiveRow) ||
								oldActiveRow != lo.ActiveRow)
							{
								if (OnActiveRowChange(cell.Row,
									oldActiveCell == null ? oldActiveRow : oldActiveCell.Row))
								{
									if (oldActiveCell != null)
									{
										lo.ActiveCell = oldActiveCell;
									}
									else
									{
										lo.ActiveRow = oldActiveRow;
									}
								}

							}
						}
						else
						{
							// Setting the same active cell again is ignored. OldValue holds
							// whichever was active before, a cell or a row, so the event mode can
							// tell which one to restore.
							if (cell == null || cell == lo.ActiveCell)
							{
								continue;
							}

							if (lo.ActiveCell != null)
							{
								change.OldValue = lo.ActiveCell;
							}
							else
							{
								change.OldValue = lo.ActiveRow;
							}

							lo.ActiveCell = cell;
							change.Applied = true;
						}
						break;
					}
					case "ActiveRow":
					{
						if (fireEvents)
						{
							if (!change.Applied)
							{
								continue;
							}

							UltraGridCell oldActiveCell = change.OldValue as UltraGridCell;
							UltraGridRow oldActiveRow = null;

							if (oldActiveCell != null)
							{
								oldActiveRow = oldActiveCell.Row;
							}
							else
							{
								oldActiveRow = change.OldValue as UltraGridRow;
							}

							// && binds tighter than ||. The clauses are evaluated in order, and
							// the old state is restored only when none of the first three clauses
							// is true and OnActiveRowChange returns true, which is a cancel.
							if (lo.ActiveCell != oldActiveCell &&
								OnActiveCellChange(lo.ActiveCell, oldActiveCell) ||
								(oldActiveCell != null && oldActiveCell.Row == row) ||
								!OnActiveRowChange(row, oldActiveRow))
							{
								continue;
							}

							if (oldActiveCell != null)
							{
								lo.ActiveCell = oldActiveCell;
							}
							else
							{
								lo.ActiveRow = oldActiveRow;
							}
						}
						else
						{
							// A row that is already active with no active cell is left alone, so a
							// row activated from an active cell on that row still counts as a
							// change.
							if (row == null || (row == lo.ActiveRow && lo.ActiveCell == null))
							{
								continue;
							}

							change.Applied = true;
							if (lo.ActiveCell != null)
							{
								change.OldValue = lo.ActiveCell;
							}
							else
							{
								change.OldValue = lo.ActiveRow;
							}

							lo.ActiveRow = row;
						}
						break;
					}
					case "ColumnGroup":
					{
						// Value is decoded and split on ':'. parts[0] chooses between grouping and
						// ungrouping, and the drag form with six or seven parts sets the insert
						// position further down.
						parts = RenderDHTMLGrid.UrlDecode(change.Value).Split(':');
						UltraGridBand band = col.Band;
						if (fireEvents)
						{
							if (!change.Applied)
								continue;

							if (parts[0].Equals("group"))
							{
								if (!OnGroupColumn(col))
									continue;

								// The list holds the page index, the former SortedColumns index,
								// the header click action and the sort indicator, in the order the
								// apply mode stored them, so a cancelled group can undo each one.
								System.Collections.ArrayList al = (System.Collections.ArrayList)change.OldValue;
								int curPageIndex = (int)al[0];
								int oldIndexInCollection = (int)al[1];
								HeaderClickAction oldHeaderClickAction = (HeaderClickAction)al[2];
								SortIndicator oldSortIndicator = (SortIndicator)al[3];

								col.IsGroupByColumn = false;
								if (lo.Pager.AllowPaging)
									lo.Pager.CurrentPageIndex = curPageIndex;

								if (oldIndexInCollection != -1)
									band.SortedColumns.Insert(oldIndexInCollection, col);

								col.HeaderClickAction = oldHeaderClickAction;
								col.SortIndicator = oldSortIndicator;
								// Under internal rows management, a cancel continues without
								// touching needPerformGroupRows. Otherwise it clears
								// needPerformGroupRows.
								if (lo.EnableInternalRowsManagement)
									continue;

								needPerformGroupRows = false;
							}
							else
							{
								if (!OnUnGroupColumn(col))
									continue;

								int curPageIndex = (int)change.OldValue;
								if (lo.Pager.AllowPaging)
									lo.Pager.CurrentPageIndex = curPageIndex;

								col.IsGroupByColumn = true;
								if (lo.EnableInternalRowsManagement)
									continue;

								needPerformGroupRows = false;
							}
						}
						else
						{

							if (parts[0].Equals("group"))
							{
								// Grouping and ungrouping return a paged grid to page 1, and the
								// previous page is kept for a cancel.
								int curPageIndex = lo.Pager.CurrentPageIndex;
								if (lo.Pager.AllowPaging)
								{
									lo.Pager.CurrentPageIndex = 1;
								}

								int indexInSortedColumns = band.SortedColumns.IndexOf(col);
								if (indexInSortedColumns != -1)
								{
									band.SortedColumns.Remove(col);
								}

								int sortIndex = 0;
								// if we're grouping after a drag use the movecolumns to figure
								// out the correct index
								if (parts.Length == 7 && parts[4].Equals("col") && parts[1].Equals(parts[5]))
								{
									for (int j = 0; j < band.SortedColumns.Count; j++)
									{
										if (band.Columns.IndexOf(band.SortedColumns[j]) == Int32.Parse(parts[6]))
										{
											break;
										}
										sortIndex++;
									}
								}
								else if (parts.Length < 6 || (parts.Length == 6 && parts[1] == parts[5]))
								{
									for (int j = 0; j < band.SortedColumns.Count; j++)
									{
										if (!band.SortedColumns[j].IsGroupByColumn)
											break;
										sortIndex++;
									}
								}

								col.IsGroupByColumnInternal = true;
								needPerformGroupRows = true;

								HeaderClickAction oldHeaderClickAction = col.HeaderClickAction;
								SortIndicator oldSortIndicator = col.SortIndicator;
								col.HeaderClickAction = HeaderClickAction.SortMulti;
								// A grouped column is always sorted, so a column with no sort, or
								// with sorting disabled, is made ascending.
								if (col.SortIndicator == SortIndicator.None || col.SortIndicator == SortIndicator.Disabled)
								{
									col.SortIndicator = SortIndicator.Ascending;
								}

								// In the seven-part form with parts[3] "false", parts[4] not
								// "band" and parts[1] equal to parts[5], the position moves one
								// further. For example, a sortIndex of 1 becomes 2.
								if (parts.Length == 7 && parts[3].Equals("false") && sortIndex < band.SortedColumns.Count && !parts[4].Equals("band") && parts[1].Equals(parts[5]))
								{
									sortIndex++;
								}

								band.SortedColumns.Insert(sortIndex, col);
								col.setPrimaryCollection(band.Columns);

								System.Collections.ArrayList al = new System.Collections.ArrayList();
								al.Add(curPageIndex);
								al.Add(indexInSortedColumns);
								al.Add(oldHeaderClickAction);
								al.Add(oldSortIndicator);
								change.OldValue = al;
							}
							else
							{
								int curPageIndex = lo.Pager.CurrentPageIndex;
								if (lo.Pager.AllowPaging)
								{
									lo.Pager.CurrentPageIndex = 1;
								}

								col.IsGroupByColumn = false;
								change.OldValue = curPageIndex;
							}

							// If we have xmlhttp and bands, then we need to refresh
							// the data when grouping.
							if (lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0 || lo.Pager.AllowPaging && !lo.EnableInternalRowsManagement)
							{
								lo.Rows.Clear();
							}

							if (lo.Rows.Count == 0 && !OnInitializeDataSource())
							{
								DataBind();
							}
							else if (lo.EnableInternalRowsManagement)
							{
								PerformGroupRows();
							}

							change.Applied = true;
						}
						break;
					}
					case "ColumnMove":
					{
						parts = RenderDHTMLGrid.UrlDecode(change.Value).Split(':');
						int newIndex;
						// A one-part value is the target index itself. Longer values name a
						// reference column in parts[5] and the drop side in parts[3].
						if (parts.Length == 1)
						{
							newIndex = Int32.Parse(parts[0]);
						}
						else
						{
							UltraGridColumn refCol = null;

							// Right is true if we want to be dropped to the right.

							bool bDropRight = false;
							bDropRight = (parts[3].Equals("true") ? true : false);

							refCol = col.Band.Columns[Int32.Parse(parts[5])];
							// A reference column that cannot be found ends the whole method, so
							// any remaining changes and the row update events are not processed.
							if (refCol == null)
								return;

							// If we're dragging to the left, we want to be dropped to the right on that column.
							// If we're dragging to the right, we want to be dropped to the left.
							newIndex = refCol.Index + (col.Index < refCol.Index ? (bDropRight == true ? -1 : 0) : (bDropRight == true ? 0 : 1));
						}

						if (fireEvents)
						{
							if (change.Applied)
							{
								// After the apply mode the moved column sits at newIndex, so that
								// column gets the event. A cancel moves it back to the index saved
								// in OldValue.
								UltraGridColumn destinationColumn = col.Band.Columns[newIndex];
								if (this.OnColumnMove(destinationColumn, newIndex))
								{
									destinationColumn.Move((int)change.OldValue);
								}
							}
						}
						else
						{
							change.OldValue = col.Index;
							col.Move(newIndex);
							change.Applied = true;
						}
						break;
					}
				}
			}

			// Fire the AfterRowUpdate event only one time per row.
			//
			if (undoStateChangesList != null && undoStateChangesList.Count > 0)
			{
				for (int index = 0; index < undoStateChangesList.Count; index++)
				{
					UltraGridRow before = (UltraGridRow)undoStateChangesList[index];
					UltraGridRow after = (UltraGridRow)redoStateChangesList[index];

					// The first list holds the live rows with their new values, and the second
					// holds the copies with the values from before the edits. The batch event
					// fires only when OnUpdateRow does not cancel.
					if (OnUpdateRow(before, after) ||
						OnUpdateRowBatch(before, after))
					{
						// On cancel, each cell flagged DataChanged whose value differs from the
						// copy's, with a null on one side also counting as different, takes the
						// copy's value again.
						for (int cellIndex = 0; cellIndex < before.Cells.Count; cellIndex++)
						{
							if (before.Cells[cellIndex].DataChanged == true)
							{
								if (before.Cells[cellIndex].Value == null && after.Cells[cellIndex].Value != null ||
									before.Cells[cellIndex].Value != null && after.Cells[cellIndex].Value == null ||
									before.Cells[cellIndex].Value != null && after.Cells[cellIndex].Value != null &&
									before.Cells[cellIndex].Value.Equals(after.Cells[cellIndex].Value) == false)
								{
									before.Cells[cellIndex].Value = after.Cells[cellIndex].Value;
								}
							}
						}
					}
				}
			}

		}
	}
}
