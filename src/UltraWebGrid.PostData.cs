/*
 * Loads the grid's posted data and takes one of two paths. If the event target is this grid and
 * the event argument is "XmlHttpRequest", the posted payload is URL-decoded and split into a
 * command and its arguments. The command is one of load child rows or sort, load more rows, update
 * cell, update row, add row or delete row, and each path raises OnXmlHTTPRequest. If that handler
 * returns true, the page is cleared and processing stops. Otherwise the page is rebuilt around a
 * single form that holds only the grid. Any other postback deserializes the posted XML into the
 * grid and replays its recorded state changes.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Runtime.InteropServices;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Drawing.Design;
	using System.Globalization;
	using System.Text;
	using System.Resources; 	
	using System.Web.UI.Design;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Design;
	using Infragistics.WebUI.UltraWebGrid.Design;
	using Infragistics.WebUI.Util;
	using Infragistics.WebUI.Util.Serialization;
	using Infragistics.WebUI.CalcEngine;
	using System.ComponentModel.Design.Serialization;
	using System.Collections.Specialized;
	using WebEditOption = Infragistics.WebUI.Shared.WebEditOption;

	/// <summary>
	/// <b>UltraWebGrid</b> is a view for tabular, two dimensional data.  Its features include resizing columns, 
	/// and scrolling through array of data.
	/// </summary>
	public partial class UltraWebGrid
	{
		#region IPostBackDataHandler Members

		/// <summary>
		/// Handles posted data.
		/// Returns false if data was loaded by xml http request
		/// </summary>
		/// <param name="postDataKey">postback key</param> 
		/// <param name="values">posted values</param>
		public bool LoadPostData(string postDataKey, NameValueCollection values) 
		{	
			// The posted field name is ClientID with underscores replaced by "x", so "ctl00_Grid1"
			// reads field "ctl00xGrid1".
			lo.Name = ClientID;
			lo.Name = lo.Name.Replace("_", "x");
			_value  = values[lo.Name];
			_eventArguments  = values["__EVENTARGUMENT"];
			if (values["__EVENTTARGET"] == UniqueID && 
				values["__EVENTARGUMENT"] == "XmlHttpRequest") 
			{
				// An asynchronous request reads its payload from the field keyed by UniqueID, not
				// from the grid's own hidden field.
				_value = RenderDHTMLGrid.UrlDecode(values[UniqueID]);
				// Switches the grid to Xml rendering, Xml load-on-demand and no view state,
				// because the response carries only the grid.
				Browser = BrowserLevel.Xml;
				this.lo.LoadOnDemand = LoadOnDemand.Xml;
				IsXmlHttpRequest = true;
				this.EnableViewState = false;
				// Fields are separated by char 1. Element 0 names the command and element 1 holds
				// its arguments.
				String[] xmlHTTPData = _value.Split((char)1);
				XmlHTTPRequestType type = XmlHTTPRequestType.None;
				UltraGridBand b = null;
				UltraGridColumn c = null;
				Int32 rowIndex = -1;
				Object[] dataKey = null;
				Object value = null;

				// if Data Source is set, check the datasource state first
				bool bInitializeDataSource = this.OnInitializeDataSource();

				// Set by the update and delete paths; when true, OnUpdateGrid is raised once after
				// the page is rebuilt.
				bool isCellUpdated = false;

				switch (xmlHTTPData[0])
				{
					case "LODXml":
					case "Sort":
						if (xmlHTTPData[0] == "LODXml")
							type = XmlHTTPRequestType.LoadChildRows;
						else
							type = XmlHTTPRequestType.Sort;

						// The split is capped at five parts: parent row path, where clause, sort
						// order, column order and conditions. The cap keeps the char 2 separators
						// inside the conditions part for the inner split below.
						String[] dataParts = xmlHTTPData[1].Split(new char[]{(char)2}, 5);
						if (dataParts[0].Length > 0)
						{
							// A path such as "0_3_7" gives rowToExpand {0,3,7} and rowIndex 7.
							String[] parentRows = dataParts[0].Split('_');
							rowToExpand = new int[parentRows.Length];
							for (int j = 0; j < rowToExpand.Length; j++)
							{
								rowToExpand[j] = int.Parse(parentRows[j]);
								if (j == rowToExpand.Length - 1)
									rowIndex = rowToExpand[j];
							}
							// Conditions are read only when a parent path is present; otherwise b
							// stays null and the column order below is ignored.
							if (dataParts.Length > 4)
							{
								// Entry 0 is a band index. Each later entry holds a column index,
								// a group-by flag and a sort code, separated by char 2.
								String[] sConditions = dataParts[4].Split(new char[]{'|'});
								b = Bands[int.Parse(sConditions[0])];
								for (int j = 1; j < sConditions.Length; j++)
								{
									String[] conditionParts = sConditions[j].Split((char)2);
									UltraGridColumn cln = b.Columns[int.Parse(conditionParts[0])];
									if (conditionParts[1] == "true")
									{
										cln.IsGroupByColumn = true;
									}
									else
									{
										// Columns that are not group-by columns are added to the
										// band's sorted columns in the posted order.
										b.SortedColumns.Add(cln);
									}

									// Sort code "1" means ascending, "2" descending and "3"
									// disabled; any other code clears the indicator.
									switch (conditionParts[2])
									{
										case "1":
											cln.SortIndicator = SortIndicator.Ascending;
											break;
										case "2":
											cln.SortIndicator = SortIndicator.Descending;
											break;
										case "3":
											cln.SortIndicator = SortIndicator.Disabled;
											break;
										default:
											cln.SortIndicator = SortIndicator.None;
											break;
									}
								}
							}
						}
						if (dataParts.Length > 1)
						{
							sqlWhere = dataParts[1];
						}

						if (dataParts.Length > 2)
						{
							sortOrder = dataParts[2];
						}
						if (dataParts.Length > 3)
						{
							if (b != null)
								b.columnsOrder = dataParts[3];
						}
						// A handler that returns true owns the response, so the controls are
						// cleared and no further binding or rendering happens.
						if (OnXmlHTTPRequest(type, b, c, rowIndex, dataKey, value))
						{
							Page.Controls.Clear();
							return false;
						}
						// Binding runs after the sort, filter and expand state is set, so the
						// fetched rows reflect it.
						if (!bInitializeDataSource)
						{
							DataBind();
						}
						break;
					case "NeedMoreRows":
						type = XmlHTTPRequestType.LoadMoreRows;
						// Arguments are start row, start index, an optional column order and an
						// optional sort order; the request always targets band 0.
						String[] inParts = xmlHTTPData[1].Split((char)2);
						if (inParts.Length > 3)
						{
							sortOrder = inParts[3];
						}
						rowToStart = int.Parse(inParts[0]);
						indexToStart = int.Parse(inParts[1]);
						b = Bands[0];
						rowIndex = rowToStart;
						if (inParts.Length > 2)
						{
							if (b != null)
								b.columnsOrder = inParts[2];
						}
						if (OnXmlHTTPRequest(type, b, c, rowIndex, dataKey, value))
						{
							Page.Controls.Clear();
							return false;
						}
						if (!bInitializeDataSource)
						{
							DataBind();
						}
						break;
					case "UpdateCell":
						type = XmlHTTPRequestType.UpdateCell;

						// always databind, if data source is set and the grid is not modified
						if(!bInitializeDataSource)
						{
							DataBind();
						}

						// Arguments are band index, column index, row index, data key, new value
						// and cell level path.
						String[] inCellParts = xmlHTTPData[1].Split((char)2);
						b = Bands[int.Parse(inCellParts[0])];
						if (b != null)
							c = b.Columns[int.Parse(inCellParts[1])];
						rowIndex = int.Parse(inCellParts[2]);
						if (inCellParts[3].Length > 0)
						{
							_ = inCellParts[3];
							// Data key parts are separated by char 7 and converted by
							// CreateDataKeyArray for band b.
							dataKey = CreateDataKeyArray(b, inCellParts[3].Split((char)7));
						}
						if (inCellParts[4].Length > 0)
						{
							value = inCellParts[4];
						}
						UltraGridCell activeCell = ResolveCellLevel(inCellParts[5]);

						if (activeCell != null)
							ClientResponse.Row = activeCell.Row;

						// Fire before updating
						if (OnXmlHTTPRequest(type, b, c, rowIndex, dataKey, value))
						{
							Page.Controls.Clear();
							return false;
						}
						// The old value is captured before SetCellValue so that OnUpdateCell can
						// compare. Parsing uses en-US so the posted text is read the same way
						// whatever the server culture is.
						if (activeCell != null)
						{
							isCellUpdated = true;
							Object oldValue = activeCell.Value;
							SetCellValue(activeCell, inCellParts[4], CultureInfo.CreateSpecificCulture("en-US"));
							// Fire after updating
							OnUpdateCell(activeCell, oldValue);
						}
						break;
					case "UpdateRow":
						type = XmlHTTPRequestType.UpdateRow;
						// Part 0 carries row state, band index, row level, data key and rows
						// range, separated by char 2. Each later part is a change record: a name
						// and data separated by char 6.
						String[] inRowParts = xmlHTTPData[1].Split((char)4);
						UltraGridRow clientActiveRow = null;
						UltraGridRow orowParent = null;
						UltraGridRow oClone = null;
						UltraGridRow newRow = null;
						String[] inParts1 = inRowParts[0].Split((char)2);

						// always databind, if data source is set and the grid is not modified
						if(!bInitializeDataSource)
						{
							// For the bind, rowToStart is set to 0 and RowsRange to the posted
							// count so rows load from the top and cover the client's row. Both
							// values are restored afterwards.
							int iRowAtStart = this.rowToStart;
							this.rowToStart = 0;
							int irr = lo.RowsRange;
							lo.RowsRange = int.Parse(inParts1[4]);
							DataBind();
							this.rowToStart = iRowAtStart;
							lo.RowsRange = irr;
						}
						int rowState1 = int.Parse(inParts1[0]);
						b = Bands[int.Parse(inParts1[1])];
						_ = inParts1[3];
						dataKey = CreateDataKeyArray(b, inParts1[3].Split((char)7));
						// When the low bit of the row state is clear, the existing row is
						// resolved. If it cannot be found, a detached placeholder row is created
						// in a new collection for band b and given the posted data key. When the
						// bit is set, OnAddRow is called later.
						if ((rowState1 & 1) == 0)
						{
							orowParent = ResolveRowLevel(inParts1[2]);
							if (orowParent == null)
							{
								RowsCollection rows = new RowsCollection();
								rows.Band = b;
								orowParent = new UltraGridRow();
								rows.Add(orowParent, false, false); orowParent.setParentCollection(rows);
								orowParent.DataKey = inParts1[3];
								dataKey = CreateDataKeyArray(b, inParts1[3].Split((char)7));
							}
							orowParent.DataChanged = DataChanged.Modified;
						}
						for (int rowDataChangesCount = 1; rowDataChangesCount < inRowParts.Length; rowDataChangesCount++)
						{
							String[] rowDataChangesParts = inRowParts[rowDataChangesCount].Split((char)6);
							String[] changeParts = rowDataChangesParts[1].Split((char)2);
							switch (rowDataChangesParts[0])
							{
								// Entries are separated by char 3 and each holds key, index and
								// value separated by char 5. A cell is matched by key, otherwise
								// by index, and Cells grows as needed: index 5 with 3 cells adds
								// three. A cell is written only when its current value string
								// differs.
								case "CellValues":
									String[] inValues = rowDataChangesParts[1].Split((char)3);
									foreach (String value1 in inValues)
									{
										String[] spltValue = value1.Split((char)5);
										UltraGridCell ocell = orowParent.Cells.FromKey(spltValue[0]);
										//If there is not CellKey
										if (ocell == null)
										{
											int index = int.Parse(spltValue[1]);
											while (index >= orowParent.Cells.Count)
											{
												//create extra cells, if grid columns count is increased
												orowParent.Cells.Add(new UltraGridCell());
											}
											ocell = orowParent.Cells[index];
										}
										String oldCellValue = ocell.Text;
										if (ocell.Value != null)
										{
											oldCellValue = ocell.Value.ToString();
										}
										if (ocell != null && oldCellValue != spltValue[2])
										{
											SetCellValue(ocell, spltValue[2], CultureInfo.CreateSpecificCulture("en-US"));
										}
									}
									break;
								// On the first update, the target row's cell values are copied
								// into oClone under the same parent collection. The clone becomes
								// the value passed to OnUpdateRow and supplies old values to
								// OnUpdateCell. If a row was added earlier in this request, edits
								// go to that row and no clone is made.
								case "UpdateCell":                              
									if (b != null)
										c = b.Columns.FromKey(changeParts[0]);
									if (newRow != null)
									{
										orowParent = newRow;
									}
									else if (oClone == null)
									{
										oClone = new UltraGridRow();
										oClone.setParentCollection(orowParent.ParentCollection);
										for (int j = 0; j < orowParent.Cells.Count; j++)
										{
											oClone.Cells.Add();
											oClone.Cells[j].Value = orowParent.Cells[j].Value;
										}
										value = oClone;  
									}
									SetCellValue(orowParent.Cells[c.Index], changeParts[1], CultureInfo.CreateSpecificCulture("en-US"));
									orowParent.Cells[c.Index].DataChanged = true;
									break;
								// Band 0 uses the band's AddNew, and a null result ends the
								// request. A child band appends the new row to the resolved
								// parent's Rows, or to a placeholder owner row when no parent is
								// found, and the value becomes the data key.
								case "AddNewRow":                                
									if (changeParts[0].Length > 0)
									{
										orowParent = ResolveRowLevel(changeParts[0]);
									}
									// if data key is specified
									if (changeParts[1].Length > 0)
									{
										_ = changeParts[1];
										dataKey = CreateDataKeyArray(b, changeParts[1].Split((char)7));
									}
									RowsCollection parRows;
									if (b.Index == 0)
									{
										newRow = b.AddNew();
										if (newRow == null)
										{
											Page.Controls.Clear();
											return false;
										}
									}
									else
									{
										if (orowParent != null)
										{
											parRows = orowParent.Rows;
										}
										else
										{
											clientActiveRow = new UltraGridRow();
											parRows = clientActiveRow.Rows;
											parRows.setOwner(clientActiveRow);
											parRows.Band = b;
										}
										newRow = new UltraGridRow();
										parRows.Add(newRow, false, true);
										newRow.setParentCollection(parRows);
										value = dataKey;
									}
									newRow.DataChanged = DataChanged.Added;
									orowParent = newRow;
									break;
							}
						}
						// The final target row becomes both the row passed to the handler and the
						// response row.
						clientActiveRow = orowParent;
						ClientResponse.Row = clientActiveRow;
						if (OnXmlHTTPRequest(XmlHTTPRequestType.UpdateRow, b, null, -1, dataKey, clientActiveRow))
						{
							Page.Controls.Clear();
							return false;
						}
						// When OnAddRow returns true, the cell and row update events are skipped.
						bool addedRow = false;
						if ((rowState1 & 1) != 0)
						{
							addedRow = OnAddRow(clientActiveRow);
						}
						if (addedRow)
							break;
						// OnUpdateCell fires only for cells flagged DataChanged. The old value
						// comes from the clone at the same index, or is null when no clone exists.
						for (int ci = 0; ci < clientActiveRow.Cells.Count; ci++)
						{
							if (clientActiveRow.Cells[ci].DataChanged)
							{
								OnUpdateCell(clientActiveRow.Cells[ci], oClone == null ? null : oClone.Cells[ci].Value);
							}
						}
						OnUpdateRow(clientActiveRow, value);
						isCellUpdated = true;
						break;
					// This path only parses the band and row index and raises the request event;
					// it creates no row.
					case "AddNewRow":
						type = XmlHTTPRequestType.AddNewRow;
						String[] newRowParts = xmlHTTPData[1].Split((char)2);
						b = Bands[int.Parse(newRowParts[0])];
						if (newRowParts[1].Length > 0)
						{
							rowIndex = int.Parse(newRowParts[1]);
						}
						if (newRowParts[2].Length > 0)
						{
							_ = newRowParts[2];
						}
						if (OnXmlHTTPRequest(type, b, c, rowIndex, dataKey, value))
						{
							Page.Controls.Clear();
							return false;
						}
						break;
					case "DeleteRow":
						type = XmlHTTPRequestType.DeleteRow;

						// Part 0 carries band, row index, data key and row level. If the row
						// cannot be resolved, the later CellValues records rebuild a detached row,
						// and a one-element key is unwrapped to its single value.
						String[] deleteParts = xmlHTTPData[1].Split((char)4);
						String[] deleteParts1 = deleteParts[0].Split((char)2);
						if (deleteParts1[1].Length > 0)
						{
							rowIndex = int.Parse(deleteParts1[1]);
						}
						// always databind, if data source is set and the grid is not modified
						if(!bInitializeDataSource)
						{
							DataBind();
						}
						b = Bands[int.Parse(deleteParts1[0])];
						if (deleteParts1[2].Length > 0)
						{
							dataKey = CreateDataKeyArray(b, deleteParts1[2].Split((char)7));
						}
						clientActiveRow = ResolveRowLevel(deleteParts1[3]);
						if (clientActiveRow == null)
						{
							for (int j = 1; j < deleteParts.Length; j++)
							{
								if (deleteParts[j] == null || deleteParts[j] == "")
									break;
								String[] changeParts = deleteParts[j].Split((char)6);
								changeParts[1].Split((char)2);
								clientActiveRow = new UltraGridRow();
								RowsCollection deletedRows = new RowsCollection();
								deletedRows.Band = b;
								deletedRows.Add(clientActiveRow, false, false);
								clientActiveRow.setParentCollection(deletedRows);
								switch (changeParts[0])
								{
									case "CellValues":
										String[] inValues = changeParts[1].Split((char)3);
										foreach (String value1 in inValues)
										{
											String[] spltValue = value1.Split((char)5);
											UltraGridCell ocell = clientActiveRow.Cells.FromKey(spltValue[0]);
											//If there is not CellKey
											if (ocell == null)
											{
												int index = int.Parse(spltValue[1]);
												while (index >= clientActiveRow.Cells.Count)
												{
													//create extra cells, if grid columns count is increased
													clientActiveRow.Cells.Add(new UltraGridCell());
												}
												ocell = clientActiveRow.Cells[index];
											}
											String oldCellValue = ocell.Text;
											if (ocell.Value != null)
											{
												oldCellValue = ocell.Value.ToString();
											}
											if (ocell != null && oldCellValue != spltValue[2])
											{
												SetCellValue(ocell, spltValue[2], CultureInfo.CreateSpecificCulture("en-US"));
											}
										}
										break;
								}
							}
							if (clientActiveRow != null)
								clientActiveRow.DataKey = dataKey!=null && dataKey.Length == 1 ? dataKey[0] : dataKey;
						}
						ClientResponse.Row = clientActiveRow;
						value = clientActiveRow;
						// Unlike the other paths, a true result here clears Rows and the response
						// row but still rebuilds the page.
						if (OnXmlHTTPRequest(type, b, c, rowIndex, dataKey, value))
						{
							Rows.Clear();
							ClientResponse.Row = null;
							break;
						}
						if (clientActiveRow != null)
						{
							OnDeleteRow(clientActiveRow, rowIndex);
							isCellUpdated = true;
						}
						break;

				} // end of switch

				// The first top-level HtmlForm and the grid's parent are saved as OriginalForm and
				// OriginalParent before the form is removed.
				HtmlForm oClientSideHtmlform = null;
				for (int i = 0; i < Page.Controls.Count; i++)
				{
					oClientSideHtmlform = Page.Controls[i] as HtmlForm;
					if (oClientSideHtmlform != null)
					{
						this.OriginalParent = this.Parent;
						Page.Controls.Remove(oClientSideHtmlform);
						this.OriginalForm = oClientSideHtmlform;
						break;
					}
				}

				// The page is emptied and given a new form with view state off that holds only the
				// grid, so only the grid renders.
				Page.Controls.Clear();

				oClientSideHtmlform = new HtmlForm();
				oClientSideHtmlform.EnableViewState = false;
				Page.Controls.Add( oClientSideHtmlform );
				oClientSideHtmlform.Controls.Add(this);

				// send the response

				if(isCellUpdated)
				{						
                    this.OnUpdateGrid(this);
				}
				// Returns false, so no data-changed notification follows an asynchronous request.
				return false;
			}
			else
			{
				// This normal postback path runs only when the hidden field has content.
				if (_value != null && _value.Length > 0)
				{
					try
					{
						// Each "+" is rewritten as an escaped sequence before
						// RenderDHTMLGrid.UrlDecode runs.
						String value = _value.Replace("+", "%2b-");                                           
						StringBuilder sb = new StringBuilder(RenderDHTMLGrid.UrlDecode(value).Trim());
						// The text is wrapped in a grid root element and StateChange tags get the
						// igtbl prefix so that Serializer.LoadFromXml reads it as grid markup.
						sb.Insert(0, "<igtbl:UltraWebGrid>");
						sb.Append("</igtbl:UltraWebGrid>");
						sb = sb.Replace("<StateChange ", "<igtbl:StateChange ");
						sb = sb.Replace("</StateChange>", "</igtbl:StateChange>");
						Serializer.LoadFromXml(this, sb.ToString(), false); 

						// The previous selections are kept in the oldSel fields, and empty
						// collections replace them before the changes are processed.
						oldSelRows = lo.SelectedRows;
						oldSelCells = lo.SelectedCells;
						oldSelCols = lo.SelectedColumns;
						lo.selectedRows = new SelectedRowsCollection(lo);
						lo.selectedCells = new SelectedCellsCollection(lo);
						lo.selectedColumns = new SelectedColsCollection(lo);
				        // The grid binds when it has no rows and no initialized data source. It
				        // does not bind when view state is on and the first change is
				        // SortedColumns or ColumnGroup; ProcessChanges handles those cases and can
				        // set needDataBind.
				        if ( lo.Rows.Count == 0 && !OnInitializeDataSource() )
				        {
				            if (!this.lo.Grid.EnableViewState || lo.StateChanges.Count <= 0 ||
				                (lo.StateChanges[0].Type != "SortedColumns" && 
                                lo.StateChanges[0].Type != "ColumnGroup"))
                            {
                                DataBind();
                            }
				        }

                        // Resetting the flag before and after ProcessChanges means only that
                        // call's requests trigger the second bind.
                        needDataBind = false;
						ProcessChanges(lo.StateChanges, false);  
				        if ( needDataBind && !OnInitializeDataSource() )
				            DataBind();
				        needDataBind = false;
				    }
					catch (Exception ex)
                    {
						// Any failure is rethrown as a new Exception that carries the same
						// message.
						throw new Exception(ex.Message); 
					}
					
					// Returns true once posted data has been loaded; an empty field falls through
					// to false.
					return true;
				}
			}
			return false;
		}
		#endregion IPostBackDataHandler Members
	}
}
