/*
 * Binds a data source to the grid's bands, columns and rows. DataBind reduces the source to a
 * DataView or other enumerable, points currentBand at band 0 and hands it to BindList; a source it
 * does not recognise instead strips bound columns, extra bands, selections and rows. BindList
 * calls FillColumns, which builds or matches bound columns and recurses into child bands through
 * DataSet relations or list-typed properties. It then instantiates templates and calls FillRows,
 * which creates or reuses rows and recurses into child row collections by moving currentBand down
 * one band and back. Calc manager notifications are suspended around each pass, and non-internal
 * paging trims the top rows to the current page afterwards.
 */
namespace Infragistics.WebUI.UltraWebGrid {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Globalization;
    using System.Collections;
    using System.Text;
    internal class DBBinding  {
    	/// <summary>
    	/// Sentinel ChildBandColumn value: a band whose ChildBandColumn equals it never gets a
    	/// child band from relations or list properties, and FillRows never looks for one either.
    	/// </summary>
    	private const string noChildBand = "NoChildBand";
        private UltraWebGrid grid;
        /// <summary>
        /// Shared between DataBind, BindList, FillColumns' callers and FillRows. FillRows
        /// temporarily moves it one band deeper while filling child rows, so its filters, key
        /// fields and columns always describe the rows being filled.
        /// </summary>
        private UltraGridBand currentBand = null;
        /// <summary>
        /// Set from getRowsRange after layout initialisation. In Xml load on demand, FillRows stops
        /// adding top-level rows once the collection holds this many. The starting value of -1
        /// never equals a row count.
        /// </summary>
        private int rowsRange = -1;

        internal DBBinding (UltraWebGrid control) {
            this.grid = control;
        }

		public void DataBind(object dataSource, string dataMember) {
            // Every branch below indexes Bands[0], so a grid with no bands gets one first.
            if (grid.lo.Bands.Count <= 0)
                grid.lo.Bands.Add(new UltraGridBand(grid.lo.IsTrackingViewState));

			// A string names a component in the design-time container reached through the
			// control's Site. Only a DataSet component is bound; with no site, no container or any
			// other component type nothing changes.
			if (dataSource is string) {
                string component = (string)dataSource;
				ISite site = ((Control)grid).Site;
				if (site != null) {
					IContainer container = (IContainer)site.GetService(typeof(IContainer));
					if (container != null) {
						IComponent component1 = container.Components[component];
						if (component1 is DataSet) {
							DataSet dataSet = ((DataSet)component1);
							if (dataSet.Tables.Count == 0) {
								return;
							}
							// An unknown dataMember falls back to the first table. A DataSet with
							// no tables returns early without touching the grid.
							DataTable dataTable = dataSet.Tables[dataMember];
							if (dataTable == null)
								dataTable = dataSet.Tables[0];
							this.currentBand = this.grid.lo.Bands[0];
							this.BindList(dataTable.DefaultView);
							return;
						}
					}
				}
				return;
			}
			else if (dataSource is System.Data.DataSet) {
				DataSet dataSet = (DataSet)dataSource;
				if (dataSet.Tables.Count==0)
					return;
				DataTable dataTable=dataSet.Tables[dataMember];
				if (dataTable==null)
					dataTable=dataSet.Tables[0];
                
                this.currentBand = this.grid.lo.Bands[0];
				this.BindList(dataTable.DefaultView);
                return;
			}
            else if (dataSource is System.Data.DataView) {
                this.currentBand = this.grid.lo.Bands[0];
                this.BindList((DataView)dataSource);
			    return;
            }
			else if (dataSource is System.Data.DataTable) {
				DataTable dataTable=(DataTable)dataSource;
				this.currentBand = this.grid.lo.Bands[0];
				this.BindList(dataTable.DefaultView);
                return;
			}
            else if (dataSource is System.Collections.IEnumerable) {
                System.Collections.IEnumerable ie = (System.Collections.IEnumerable)dataSource;
                this.currentBand = this.grid.lo.Bands[0];
				this.BindList(ie);
                return;
            }
			// Unbind path: with no usable source, every band after band 0 is removed (the loop
			// relies on the Bands indexer yielding null past the end), bound columns are dropped
			// while unbound ones stay, and keys, selections and rows are cleared.
			this.grid.lo.SuspendCalcManagerNotifications();
            this.grid.lo.SelectedColumns.Clear();
            while (this.grid.Bands[1]!=null) {
                this.grid.Bands.Remove(this.grid.Bands[1]);
            }
            for (int i = 0; i < this.grid.Bands[0].Columns.Count; i++) {
                if (this.grid.Bands[0].Columns[i].IsBound) {
                    // The post-decrement makes the loop revisit the same index, which now holds
                    // the column that followed the removed one.
                    this.grid.Bands[0].Columns.Remove(this.grid.Bands[0].Columns[i--]);
                }
            }
            this.grid.Bands[0].BaseTableName=null;
            this.grid.Bands[0].DataKeyField=null;
            this.grid.lo.SelectedRows.Clear();
            this.grid.lo.SelectedCells.Clear();
            this.grid.lo.Rows.Clear();
			this.grid.lo.ResumeCalcManagerNotifications();
        }
        /// <summary>
        /// Order matters: columns must exist before templates and layout events run, and both must
        /// be in place before FillRows creates cells.
        /// </summary>
        private void BindList(IEnumerable datasource) {
            UltraWebGrid grid = this.grid;
            grid.lo.SuspendCalcManagerNotifications();
            
            FillColumns(grid, this.currentBand, datasource);
            if(datasource is DataView)
			{
				DataView dv = (DataView)datasource;
				if(grid.sqlWhere != null && grid.sqlWhere.Length > 0)
				{
					// One ';'-separated filter per band index; empty entries leave that band
					// alone. Example: "A;;C" on three bands sets band 0 to "A" and band 2 to "C".
					// More entries than bands discards grid.sqlWhere entirely.
					string[] sqlWhere = grid.sqlWhere.Split(';');
					if (sqlWhere.Length <= grid.Bands.Count) 
					{
						for(int i=0;i<sqlWhere.Length;i++)
						{
							if(sqlWhere[i].Length >0)
							{
								grid.Bands[i].sqlWhere = sqlWhere[i];
							}
						}
					}
					else
					{
						grid.sqlWhere = null;
					}
				}
				if(grid.sortOrder != null && grid.sortOrder.Length > 0)
				{
					// Same per-band split for sort orders, but surplus entries only leave every
					// band unchanged instead of clearing the grid-level value.
					string[] sortOrder = grid.sortOrder.Split(';');
					if (sortOrder.Length <= grid.Bands.Count) 
					{
						for(int i=0;i<sortOrder.Length;i++)
						{
							if(sortOrder[i].Length >0)
							{
								grid.Bands[i].sortOrder = sortOrder[i];
							}
						}
					}
				}
			}
            // Per-band expand indexes are copied only when there are fewer entries than bands, and
            // a band with its own filter keeps its current rowToExpand.
            if(grid.rowToExpand != null && grid.rowToExpand.Length < grid.Bands.Count)
            {
            	for(int i=0;i<grid.rowToExpand.Length;i++)
				{
					if(grid.Bands[i].sqlWhere == null || grid.Bands[i].sqlWhere.Length <=0)
					{
						grid.Bands[i].rowToExpand = grid.rowToExpand[i];
					}
				}
            }


            grid.DisplayLayout.Rows.Band = this.currentBand;

			// Templates are instantiated only outside design mode. Each edit, header and footer
			// template item is created, added to grid.Controls and data-bound here, and each
			// templated column's cell items are cleared before rows are filled.
			if (grid.Page==null || grid.Page.Site==null || !grid.Page.Site.DesignMode)
				for(int i=0;i<grid.Bands.Count;i++) {
					if (grid.Bands[i].RowEditTemplate!=null) {
						grid.Bands[i].RowEditItem = new RowEditItem (grid.Bands[i]);
						grid.Bands[i].RowEditTemplate.InstantiateIn(grid.Bands[i].RowEditItem);
						grid.Controls.Add(grid.Bands[i].RowEditItem);
						grid.Bands[i].RowEditItem.DataBind ();
					}
					foreach (UltraGridColumn col in grid.Bands[i].Columns) {
						if (col is TemplatedColumn) {
							TemplatedColumn tl = (TemplatedColumn)col;
							tl.CellItems.Clear ();
							if (tl.HeaderTemplate!=null) {
								tl.HeaderItem = new HeaderItem (tl);
								tl.HeaderTemplate.InstantiateIn (tl.HeaderItem);
								grid.Controls.Add (tl.HeaderItem);
								tl.HeaderItem.DataBind ();
							}
							if (tl.FooterTemplate!=null) {
								tl.FooterItem = new FooterItem (tl);
								tl.FooterTemplate.InstantiateIn (tl.FooterItem);
								grid.Controls.Add (tl.FooterItem);
								tl.FooterItem.DataBind ();
							}
						} // if
					} // foreach
				} // for

			// The layout event runs after columns and templates exist but before any rows, and
			// rowsRange is read only after it.
			grid.OnInitializeLayout(grid.DisplayLayout); 
            this.rowsRange = grid.lo.getRowsRange();
            
			// FillRows may AND the band filter into the view's RowFilter; saving and restoring it
			// leaves the caller's top-level view filter as it was. The view's Sort is not
			// restored.
			string rowFilter = "";

			if(datasource is DataView)
			{
				rowFilter = ((DataView)datasource).RowFilter;
			}

            FillRows(grid, grid.Rows, datasource);
            if (datasource is DataView) 
			{
				DataView dv = (DataView)datasource;
                dv.RowFilter = rowFilter;
            }
            // Grouping is done unless load on demand is Automatic, in which case only the page
            // count is computed.
            if (grid.lo.LoadOnDemand != LoadOnDemand.Automatic)    
                grid.PerformGroupRows();
            else
                grid.CalculatePageCount();

            
			// Manual paging with a 1-based page index. Example: page 3, size 10 gives start 20 and
			// end 30; with 45 rows, 15 are removed from the end first, then 20 from the front,
			// leaving rows 20–29. Trimming the tail first keeps the front removals at index 0
			// simple.
			if (!grid.lo.EnableInternalRowsManagement && !grid.lo.Pager.AllowCustomPaging && grid.lo.Pager.AllowPaging ) {
				int start = (grid.DisplayLayout.Pager.CurrentPageIndex - 1) * grid.DisplayLayout.Pager.PageSize;
				if (grid.DisplayLayout.Pager.AllowCustomPaging)
					start = 0;
				int end = start + grid.DisplayLayout.Pager.PageSize;
				if (end > grid.DisplayLayout.Rows.Count || grid.DisplayLayout.Pager.AllowCustomPaging)
					end = grid.DisplayLayout.Rows.Count;
				int excess = grid.lo.Rows.Count - end;
				for (int i = 0; i < excess; i++)
					grid.lo.Rows.RemoveAt (grid.lo.Rows.Count - 1);
				for (int i = 0; i < start; i++)
					grid.lo.Rows.RemoveAt (0);
				if (grid.DisplayLayout.Rows!=null && grid.DisplayLayout.Rows.Count > 0)
					StraightenRowsColumnTemplates (grid.DisplayLayout.Rows);
			} // if
            grid.lo.ResumeCalcManagerNotifications();
        }
		/// <summary>
		/// Removes the cell template items for rows end-1 down to start, including their child
		/// rows. Each removal shifts later items down, so the same CellItemIndex, the collection
		/// index of the start row, is used for every row; for example removing rows 4–6 removes
		/// item 4 three times. When start is past the end the index stays 0.
		/// </summary>
		internal void RemoveRowsColumnTemplates (RowsCollection rows, int start, int end) {
			int CellItemIndex=0;
			if (start<rows.Count)
				CellItemIndex = rows[start].CollectionIndex;
			for (int i = end - 1; i >= start; i--) {
				for (int c = 0; c < rows.Band.Columns.Count; c++) {
					if (rows.Band.Columns[c] is TemplatedColumn && ((TemplatedColumn)rows.Band.Columns[c]).CellTemplate != null) {
						TemplatedColumn tl = (TemplatedColumn)rows.Band.Columns[c];
						if (CellItemIndex < tl.CellItems.Count) {
							grid.Controls.Remove ((CellItem)tl.CellItems[CellItemIndex]);
							tl.CellItems.RemoveAt (CellItemIndex);
						}
					}
				}
				if (rows[i].HasChildRows)
					this.RemoveRowsColumnTemplates (rows[i].Rows, 0, rows[i].Rows.Count);
			}
		}
		/// <summary>
		/// Gives each row's templated cells consecutive CellItemIndex values starting from the
		/// first row's collection index, e.g. 5, 6, 7 for three rows. Child collections are
		/// numbered from their own first row. rows must be non-empty because rows[0] is read;
		/// BindList checks the count first.
		/// </summary>
		internal void StraightenRowsColumnTemplates (RowsCollection rows) {
			int cnt = rows[0].CollectionIndex;
			for (int i = 0; i < rows.Count; i++) {
				for (int c = 0; c < rows.Band.Columns.Count; c++) {
					if (rows.Band.Columns[c] is TemplatedColumn && ((TemplatedColumn)rows.Band.Columns[c]).CellTemplate != null) {
						rows[i].Cells[c].CellItemIndex = cnt;
					}
				}
				if (rows[i].HasChildRows)
					this.StraightenRowsColumnTemplates (rows[i].Rows);
				cnt++;
			}
		}



   
        /// <summary>
        /// Returns false when no columns can be worked out: an empty source that is not a DataView
        /// or DataTable, or a first item with no properties that cannot be shown as a single
        /// column. The list-property search in this method uses that result to try the next item.
        /// </summary>
        internal bool FillColumns(UltraWebGrid grid, UltraGridBand currentBand, IEnumerable datasource) 
        {
			currentBand.Layout=grid.DisplayLayout;
            if(datasource is DataView)
            {
                DataView dv = (DataView)datasource;
                // The table name is compared case-insensitively. Only when it changes is the band
                // reset: key, base table name and add-button caption take the table name, bound
                // columns are dropped, and DataKeyField is rebuilt from the primary key, e.g.
                // "OrderID,ProductID". Binding the same table again keeps the existing columns.
                if (String.Compare(currentBand.BaseTableName, dv.Table.TableName, true, CultureInfo.InvariantCulture ) != 0) {
                    currentBand.Key = dv.Table.TableName;
                    currentBand.BaseTableName = currentBand.Key;
                    currentBand.AddButtonCaption = currentBand.Key;
                    for (int i = 0; i < currentBand.Columns.Count; i++) {
                        if (currentBand.Columns[i].IsBound)
                            currentBand.Columns.Remove(currentBand.Columns[i--]);
                    }
                    if (dv.Table.PrimaryKey!=null && dv.Table.PrimaryKey.Length>0)	{
                        currentBand.DataKeyField=string.Empty;
                        foreach(DataColumn dc in dv.Table.PrimaryKey)
						{
                            if(currentBand.DataKeyField.Length>0)
                                currentBand.DataKeyField+=",";
                            currentBand.DataKeyField+=dc.ColumnName;
                        }
                    }
                }
            }
            else
                if(currentBand.Key == null || currentBand.Key.Length==0)
                    currentBand.Key = "Band " + currentBand.Index;
            
            // colNum stays true only if the band has no bound column; new columns are generated
            // only then, so rebinding does not duplicate them. The loop stops at the first bound
            // column.
            bool colNum = true;
            int i2 = 0;
            for(i2 = 0 ;i2<currentBand.Columns.Count && colNum == true;i2++)
            {
                if(currentBand.Columns[i2].IsBound)
                {
                    colNum = false;
                }
            }
            // For a reader the schema table supplies ColumnName and DataType. Existing columns are
            // matched on Key with an exact, case-sensitive comparison, unlike the case-insensitive
            // matches elsewhere; Boolean columns become check boxes.
            if(datasource is System.Data.IDataReader)            
            {
                grid.OnInitializeBand(currentBand);
                System.Data.IDataReader dr = (System.Data.IDataReader)datasource;
                System.Data.DataTable dtSchema = dr.GetSchemaTable();
                foreach (DataRow dRow in dtSchema.Rows) 
				{
					for (int i = 0; i < currentBand.Columns.Count; i++) {
						if (currentBand.Columns[i].Key == (string)dRow["ColumnName"])
							currentBand.Columns[i].internalDataType = (System.Type)dRow["DataType"];
					} // for
					if (grid.lo.AutoGenerateColumns)
					{
						if(colNum)
						{
							UltraGridColumn column = new UltraGridColumn(((IStateManager)currentBand.Columns).IsTrackingViewState);
							column.internalDataType = (System.Type)dRow["DataType"];
							if (column.DataType.ToString().Equals("System.Boolean"))
								column.Type = ColumnType.CheckBox;
							column.BaseColumnName = (string)dRow["ColumnName"];
							column.HeaderText = (string)dRow["ColumnName"];
							column.Key = column.BaseColumnName;
							column.IsBound = true;
							currentBand.Columns.Add(column);
						}
					}
				}
            }
            else
            {
                // The first item is used to discover the columns; an empty source falls back to
                // the table schema.
                System.Collections.IEnumerator datasourceEnumerator = datasource.GetEnumerator();
                datasourceEnumerator.Reset();
                if(!datasourceEnumerator.MoveNext())
                {
                    DataTable dataTable=null;
                    if(datasource is System.Data.DataView)
                        dataTable = ((System.Data.DataView)datasource).Table;
                    else if(datasource is System.Data.DataTable)
                        dataTable = (System.Data.DataTable) datasource;
                    else
                        return false;
                    grid.OnInitializeBand(currentBand);
                    DataColumnCollection dcc=dataTable.Columns;
                    for (int i=0; i<dcc.Count ; i++) {
                        // List-typed table columns never become grid columns.
                        if (!typeof(System.Collections.IList).IsAssignableFrom(dcc[i].DataType)) {
							for (int j = 0; j < currentBand.Columns.Count; j++) {
								if (currentBand.Columns[j].Key == dcc[i].ColumnName) {
									currentBand.Columns[j].internalDataType = dcc[i].DataType;
                                    // The descriptor is cleared so FillRows looks it up again by
                                    // name against the actual row items.
                                    currentBand.Columns[j].propertyDescriptor = null;
								}
							}
							if (grid.lo.AutoGenerateColumns) {
								if (colNum) {
									UltraGridColumn column = new UltraGridColumn(((IStateManager)currentBand.Columns).IsTrackingViewState);
									column.internalDataType = dcc[i].DataType;
									if (dcc[i].DataType.FullName.Equals("System.Boolean"))
										column.Type = ColumnType.CheckBox;
									column.BaseColumnName = dcc[i].ColumnName;
									column.HeaderText = dcc[i].Caption;
									column.Key = column.BaseColumnName;
									column.IsBound = true;
									currentBand.Columns.Add(column);
								}
							}
						}
                    }
                    // Picks the first relation whose parent is this table and which is not
                    // self-referencing, and whose name matches ChildBandColumn (an empty value
                    // accepts any). The next band is created if missing and filled from the child
                    // table's view; with no match every deeper band is removed.
                    if (dataTable.DataSet!=null) {
                        int i;
                        for (i=0; i<dataTable.DataSet.Relations.Count ; i++)
                        {
                            DataRelation rl = dataTable.DataSet.Relations[i];
                            if (rl.ParentTable == dataTable && rl.ParentTable != rl.ChildTable) {
								if (currentBand.ChildBandColumn.Length==0 || currentBand.ChildBandColumn==rl.RelationName)
									if (currentBand.ChildBandColumn!=noChildBand) {
										dataTable=rl.ChildTable;
										break;
									}
                            }
                        }
                        if (i<dataTable.DataSet.Relations.Count) {
                            if(grid.Bands[currentBand.Index + 1]==null) {
                                UltraGridBand uGridBnd = new UltraGridBand(grid.lo.IsTrackingViewState);
                                uGridBnd.Layout = grid.lo;
						        grid.lo.Bands.Add(uGridBnd);
						    }
						    FillColumns(grid, grid.Bands[currentBand.Index + 1], dataTable.DefaultView);
                        } else
                            while(grid.Bands[currentBand.Index +1]!=null) {
                                grid.Bands.Remove(grid.Bands[currentBand.Index + 1]);
						    }
                    }
                }
                else
                {
               		// TypeDescriptor is used so that items such as DataRowView expose their column
               		// values as properties.
               		Object objValue = datasourceEnumerator.Current;
                    bool singleColumn = false;
					PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(objValue);
                    // A top-band array of strings or of property-less items is shown as one column
                    // holding each item itself, e.g. new[] {"a", "b"} gives one column with two
                    // rows.
                    if ((properties.Count == 0 || objValue is string) && (datasource is Array && currentBand.Index == 0))
                        singleColumn = true;
					else if (properties.Count == 0) 
						return false;
                    grid.OnInitializeBand(currentBand);
   					int nCount = properties.Count;
					if (singleColumn)
						nCount = 1;
					// isob marks that a list property has claimed the child band in this pass, so
					// later list properties are skipped while it holds.
					bool isob = false;
					DataTable dt = null;
					if (datasource is DataView)
						dt = ((DataView)datasource).Table;
					else if (datasource is DataTable)
						dt = (DataTable)datasource;
					for (int i = 0; i < nCount; i++) {
						// In a non-flat view a list-typed property matching ChildBandColumn (empty
						// means the first one found) becomes the child band source.
						if (!singleColumn && typeof(System.Collections.IList).IsAssignableFrom(properties[i].PropertyType) &&
                       			(grid.lo.ViewType != ViewType.Flat)) {
							if (currentBand.ChildBandColumn.Length == 0 || currentBand.ChildBandColumn == properties[i].Name)
								if (currentBand.ChildBandColumn!=noChildBand) {
									if (isob) 
										continue;
									isob = true;
									bool b=false;
									// Walks the items until one has a non-null list for which
									// FillColumns on the next band succeeds; b turns true when the
									// enumerator runs out. An empty array, an array of strings or
									// property-less items, or DBNull ends the search with no child
									// band from this property.
									while (currentBand.nextLevelPropDescriptor == null && !b) {
										while (!b && properties[i].GetValue(datasourceEnumerator.Current)==null)
											b=!datasourceEnumerator.MoveNext();
										if (!b) {
											Object o = properties[i].GetValue(datasourceEnumerator.Current);
											if (((o as Array) != null && (((Array)o).Length == 0 || TypeDescriptor.GetProperties(((Array)o).GetValue(0)).Count==0 || ((Array)o).GetValue(0) is string) || o is DBNull))
												break;
											if(grid.Bands[currentBand.Index + 1]==null) {
												UltraGridBand uGridBnd = new UltraGridBand(grid.lo.IsTrackingViewState);
												uGridBnd.Layout = grid.lo;
												grid.lo.Bands.Add(uGridBnd);
											}
											currentBand.nextLevelPropDescriptor = properties[i];
											if(!FillColumns(grid, grid.Bands[currentBand.Index + 1], (System.Collections.IEnumerable)o))	{
												currentBand.nextLevelPropDescriptor = null;
												b =! datasourceEnumerator.MoveNext();
											}
										}
									}
									// If the search failed, isob is released so another list
									// property can try; if it also used up the enumerator, it is
									// rewound to the first item so Current is valid again for that
									// next search.
									if (currentBand.nextLevelPropDescriptor!=null)
										continue;
									isob = false;
									if (!b)
										continue;
									datasourceEnumerator.Reset();
									datasourceEnumerator.MoveNext();
									continue;
								}
                        }
                        // Scalar properties attach their descriptor and type to existing columns
                        // whose BaseColumnName matches case-insensitively, then may generate a new
                        // column.
                        if (singleColumn || !typeof(System.Collections.IList).IsAssignableFrom(properties[i].PropertyType)) {
							if (!singleColumn)
								for (int j = 0; j < currentBand.Columns.Count; j++) {
									if (String.Compare(currentBand.Columns[j].BaseColumnName, properties[i].Name, true, CultureInfo.InvariantCulture)==0) {
										currentBand.Columns[j].propertyDescriptor=properties[i];
										currentBand.Columns[j].internalDataType=properties[i].PropertyType;
									} // if
								} // for
							if (grid.lo.AutoGenerateColumns) {
								if (colNum) {
									UltraGridColumn column = new UltraGridColumn(((IStateManager)currentBand.Columns).IsTrackingViewState);
									if (!singleColumn) {
										column.propertyDescriptor = properties[i];
										column.internalDataType = column.propertyDescriptor.PropertyType;
									} // if
									if (column.DataType.ToString().Equals("System.Boolean"))
										column.Type = ColumnType.CheckBox;
									// Separate Base and Header names
									if (!singleColumn)
										column.BaseColumnName = column.propertyDescriptor.Name;
									// trying to find the same column in the parent table
									// and choose the caption from the parent table
									if (dt!=null) {
										int k;
										for (k=0; k<dt.Columns.Count; k++)
											if (String.Compare(column.BaseColumnName, dt.Columns[k].ColumnName, true, CultureInfo.InvariantCulture)==0) {
												column.HeaderText=dt.Columns[k].Caption;
												break;
											} // if
										if (k==dt.Columns.Count)
											column.HeaderText = column.propertyDescriptor.DisplayName;
									} else if (!singleColumn) {
										column.HeaderText = column.propertyDescriptor.DisplayName;
									} // if
									column.Key = column.BaseColumnName;
									column.IsBound = true;
									currentBand.Columns.Add(column);
								} // if
							} // if
						} // if
					} // for
                    // No list property claimed a child band, so every deeper band is removed.
                    if (!isob)
                		while(grid.Bands[currentBand.Index +1]!=null) {
							grid.Bands.Remove(grid.Bands[currentBand.Index + 1]);
						}
                }
            }
            return true;
        }






        /// <summary>
        /// Fills rows for currentBand and, through recursion, for deeper bands. For a DataView the
        /// band filter is ANDed with the view's filter: RowFilter "Qty &gt; 5" and sqlWhere "Price
        /// &lt; 10" give "(Qty &gt; 5) AND (Price &lt; 10)", and rowToExpand becomes 0. Without a
        /// filter, bound sorted columns build the Sort, e.g. "Name,Date DESC".
        /// </summary>
        internal void FillRows(UltraWebGrid grid, RowsCollection rows, IEnumerable datasource) {
            if(datasource is DataView) {
                if(currentBand.sqlWhere != null && currentBand.sqlWhere.Length > 0) {
                    string doubleFilter=((DataView)datasource).RowFilter;
                    if (doubleFilter!=null && doubleFilter.Length>0)
                        doubleFilter = "(" + doubleFilter + ") AND (" + currentBand.sqlWhere + ")";
                    else doubleFilter = currentBand.sqlWhere;
                    ((DataView)datasource).RowFilter = doubleFilter;
                    currentBand.rowToExpand = 0;
                } else if (currentBand.SortedColumns.Count > 0) {
                    StringBuilder sb = new StringBuilder();
                    for ( int i = 0; i < currentBand.SortedColumns.Count; i++ ) {
                        if ( currentBand.SortedColumns[i].IsBound ) {
                            if ( sb.Length > 0 ) sb.Append(",");
                            sb.Append(currentBand.SortedColumns[i].BaseColumnName);
                            if (currentBand.SortedColumns[i].SortIndicator==SortIndicator.Descending)
                                sb.Append(" DESC");
                        }
                    }
                    ((DataView)datasource).Sort = sb.ToString();
                }
                // For the top band the count is the whole table's row count, not the filtered
                // view's.
                if (currentBand.Index==0)
                    grid.serverRowsLength=((DataView)datasource).Table.Rows.Count;
                if(currentBand.sortOrder != null && currentBand.sortOrder.Length > 0)
                {
                    // sortOrder is applied only if every comma-separated part names a table
                    // column, optionally with an ASC or DESC suffix. Example: "Name DESC, Id"
                    // checks "Name" and "Id"; a single unknown name leaves the view's sort
                    // unchanged.
                    string[] sortArray = currentBand.sortOrder.Split(',');
                    DataView dv = datasource as DataView;
                    bool allFieldExist = true;
                    foreach(string column in sortArray) 
                    {
                        if (!dv.Table.Columns.Contains(column))
                        {
                            string columnName = column.Trim();
                            string upperName = columnName.ToUpper(CultureInfo.InvariantCulture);
                            if (upperName.EndsWith(" DESC"))
                                columnName = columnName.Substring(0, columnName.Length - 5);
                            else if (upperName.EndsWith(" ASC"))
                                columnName = columnName.Substring(0, columnName.Length - 4);
                            if (!dv.Table.Columns.Contains(columnName.Trim()))
                                allFieldExist = false;
                        }
                    }
                    if(allFieldExist)
                    {
                        dv.Sort = currentBand.sortOrder;
                    }
                }
            }
            UltraGridRow row = null;

            // Existing rows are cleared unless load on demand is Automatic; in Xml mode only
            // during an XmlHttp request.
            if (this.grid.DisplayLayout.LoadOnDemand != LoadOnDemand.Automatic)    
                if (this.grid.DisplayLayout.LoadOnDemand != LoadOnDemand.Xml ||
                		grid.IsXmlHttpRequest) {
				    rows.Clear(true);
                } // if

			// With more than one key field each row gets an object[] DataKey filled by the field's
			// position in DataKeyField; a single key field stores the value itself.
			string[] dtKeyFields=null;
			if (currentBand.DataKeyField!=null) {
				dtKeyFields = currentBand.DataKeyField.Split(',');
				for (int i=0; i<dtKeyFields.Length; i++) {
					dtKeyFields[i]=dtKeyFields[i].Trim();
				}
			}
            
            if(datasource is IDataReader) {
                // A reader is forward-only, so in Automatic mode rows already present are kept and
                // the reader is not read.
                if (this.grid.DisplayLayout.LoadOnDemand == LoadOnDemand.Automatic && rows.Count > 0)
                    return;
                grid.serverRowsLength=0;
                System.Data.IDataReader reader = (System.Data.IDataReader)datasource;
                DataTable fields = reader.GetSchemaTable();
                while (reader.Read()) {
                	grid.serverRowsLength++;
                    row=new UltraGridRow(grid.lo.IsTrackingViewState);
					if (dtKeyFields!=null && dtKeyFields.Length>1)
						row.DataKey = new object[dtKeyFields.Length];
                    // One cell per band column, filled from the reader field whose name matches
                    // BaseColumnName case-insensitively; a column with no matching field leaves
                    // its cell unset, and DBNull becomes null.
                    for (int i = 0; i < currentBand.Columns.Count; i++) {
                        UltraGridCell ugCell=new UltraGridCell();
                        row.Cells.Add(ugCell);
						// Set cell's value which contains current column and current field
                        for (int j = 0; j < fields.Rows.Count; j++) {
                            if (String.Compare((string)fields.Rows[j]["ColumnName"], currentBand.Columns[i].BaseColumnName, true, CultureInfo.InvariantCulture )==0) {
                                ugCell.Value=reader.GetValue(j);
								break;
							}
						}
						if (ugCell.Value is DBNull)
							ugCell.Value = null;

                        if (dtKeyFields!=null) {
							for (int j=0; j<dtKeyFields.Length; j++) {
								if(String.Compare (dtKeyFields[j], currentBand.Columns[i].BaseColumnName, true, CultureInfo.InvariantCulture )==0) {
									if (row.DataKey==null) {
										row.DataKey=ugCell.Value;
									} else {
                                        ((object[])row.DataKey)[j]=ugCell.Value;
									} // if
									break;
								} // if
							} // for
						} // if

                    }
                    row.setParentCollection(rows);
                    rows.Add(row, true, false);
                    grid.OnInitializeRow(row, reader);
                }
            } else {
                // Empty sources return here, after any clearing above.
                System.Collections.IEnumerator datasourceEnumerator = datasource.GetEnumerator();
                datasourceEnumerator.Reset();
                if(!datasourceEnumerator.MoveNext()) return;
                // A child collection is filled only when needed. In Automatic mode a collapsed
                // parent just shows its expand indicator and loses old children. In Xml mode
                // filling is skipped during an XmlHttp request when the band has no row to expand,
                // or during a normal request when the parent is collapsed.
                if (rows.Owner!=null) {
                	UltraGridRow rowOwner = (UltraGridRow)rows.Owner;
                	if (grid.lo.LoadOnDemand==LoadOnDemand.Automatic) {
	                	if (rowOwner.Expanded==false) {
							rowOwner.ShowExpand=true;
							if (rows.Count>0)
					            rows.Clear();
							return;
							} 
                	} else if (grid.lo.LoadOnDemand==LoadOnDemand.Xml) {
                		if(!rowOwner.Expanded) rowOwner.ShowExpand = true;
                		if ((rowOwner.Band.rowToExpand == -1 && 
                				grid.IsXmlHttpRequest) ||
                			(!rowOwner.Expanded &&
                				!grid.IsXmlHttpRequest))	return;
                	} 
                } // if
                // For non-DataView top-band sources the total is counted while enumerating instead
                // of taken from a table.
                if (!(datasource is DataView) && (currentBand.Index == 0)) 
                	grid.serverRowsLength = 0;
                bool singleColumn = false;
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(datasourceEnumerator.Current);
                // Unlike FillColumns, an ArrayList also qualifies for the single-column layout
                // here.
                if ((properties.Count == 0 || datasourceEnumerator.Current is string) && (datasource is Array || datasource is ArrayList))
                    if (currentBand.Index == 0) singleColumn = true;
                if (!singleColumn && properties.Count == 0)
                    return;
   				int nCount = properties.Count;
				if (singleColumn)
					nCount = 1;
                int index = -1;
                foreach(object o in datasource) {
                    index++;
                	if (!(datasource is DataView) && (currentBand.Index == 0)) {
	                	grid.serverRowsLength++;
	                	// In Xml mode, once rowsRange rows exist, later items are only counted
	                	// toward serverRowsLength.
	                	if (grid.lo.LoadOnDemand == LoadOnDemand.Xml &&
	                			rows.Count == rowsRange)
	                		continue;
	                }
                	if (grid.lo.LoadOnDemand == LoadOnDemand.Xml) {
	                	// With a row to expand, only that item is processed: for rowToExpand 3,
	                	// items 0–2 are skipped, 3 is filled and 4 ends the loop. Otherwise the
	                	// top band skips items before grid.rowToStart.
	                	if (currentBand.rowToExpand != -1 && index != currentBand.rowToExpand) {
	                		if (index >= currentBand.rowToExpand)
	                			break;
	                		else continue;
	                	} else if (currentBand.Index == 0 &&
                				index < grid.rowToStart) continue;
                	} // if
					// When FillColumns set no child property but a deeper band exists, one is
					// picked from this item: a property named by ChildBandColumn, or with an empty
					// ChildBandColumn the first list property whose first element has properties.
					// An empty list stops the search for this item only.
					if (!singleColumn && (grid.lo.ViewType != ViewType.Flat) && currentBand.nextLevelPropDescriptor==null &&
								currentBand.Index < grid.Bands.Count - 1) {
						for (int i = 0; i < nCount; i++) {
							if (typeof(System.Collections.IList).IsAssignableFrom(properties[i].PropertyType)) {
								if (currentBand.ChildBandColumn == properties[i].Name && currentBand.ChildBandColumn!=noChildBand) {
									currentBand.nextLevelPropDescriptor = properties[i];
									break;			
								} else if (currentBand.ChildBandColumn.Length == 0 && currentBand.ChildBandColumn!=noChildBand)  {
		                    		IEnumerable NextlevelDS = (IEnumerable)properties[i].GetValue(o);
		                    		IEnumerator NextlevelDSEnum = NextlevelDS.GetEnumerator();
		                       		NextlevelDSEnum.Reset();
		                       		if(!NextlevelDSEnum.MoveNext()) // empty enumerator
		                       			break;
		                       		PropertyDescriptorCollection NextlevelProps = TypeDescriptor.GetProperties(NextlevelDSEnum.Current);
	  	              		    	if (NextlevelProps.Count != 0) {
		                    			currentBand.nextLevelPropDescriptor=properties[i];
			                    		break;
			                    	} // if
								} // if
			                } // if
						} // for
					} // if
					// Items past the existing row planes get new rows; otherwise the row plane at
					// this index is reused. Cells are created only for columns that are not
					// list-typed, and missing descriptors are resolved by DisplayName,
					// case-insensitively.
					if (index >= rows.CountPlanes) {
                        row = new UltraGridRow(grid.lo.IsTrackingViewState);
						if (dtKeyFields!=null && dtKeyFields.Length>1)
							row.DataKey = new object[dtKeyFields.Length];
						// Instantiate cells
						for (int i = 0; i < currentBand.Columns.Count; i++) {
							if (!typeof(System.Collections.IList).IsAssignableFrom(currentBand.Columns[i].internalDataType)) {
								 UltraGridCell ugCell = new UltraGridCell();
								   row.Cells.Add(ugCell);
								   if (!singleColumn && currentBand.Columns[i].propertyDescriptor==null) {
										for (int j=0; j<properties.Count; j++) {
											if (String.Compare(currentBand.Columns[i].BaseColumnName, properties[j].DisplayName, true, CultureInfo.InvariantCulture )==0) {
												currentBand.Columns[i].propertyDescriptor=properties[j];
											    currentBand.Columns[i].internalDataType=properties[j].PropertyType;
											    break;
											} // if
										} // for
									} // if
								
								if (singleColumn) {
									ugCell.Value=o;
									if (ugCell.Value is DBNull)
										ugCell.Value=null;
								} else if (currentBand.Columns[i].propertyDescriptor!=null) {
                                	ugCell.Value=currentBand.Columns[i].propertyDescriptor.GetValue(o);
									if (ugCell.Value is DBNull)
										ugCell.Value = null;
                                    if (dtKeyFields!=null) {
										for (int j=0; j<dtKeyFields.Length; j++) {
											if(String.Compare (dtKeyFields[j], currentBand.Columns[i].BaseColumnName, true, CultureInfo.InvariantCulture )==0) {
												if (row.DataKey==null) {
													row.DataKey=ugCell.Value;
												} else {
                                                    ((object[])row.DataKey)[j]=ugCell.Value;
												} // if
												break;
											} // if
										} // for
									} // if
								} // if
							} // if
                       	} // for
                        row.setParentCollection(rows);
                        rows.Add(row, true, false);
                    } else {
						// Reused rows only trigger descriptor lookup when the first column still
						// has none.
						if (currentBand.Columns.Count>0 && (currentBand.Columns[0].propertyDescriptor == null)) {
							for (int i = 0; i < currentBand.Columns.Count; i++) {
								if (!typeof(System.Collections.IList).IsAssignableFrom(currentBand.Columns[i].internalDataType) && !singleColumn && currentBand.Columns[i].propertyDescriptor==null) {
									for (int j=0; j<properties.Count; j++) {
										if (String.Compare(currentBand.Columns[i].BaseColumnName, properties[j].DisplayName, true, CultureInfo.InvariantCulture )==0) {
											currentBand.Columns[i].propertyDescriptor=properties[j];
											currentBand.Columns[i].internalDataType=properties[j].PropertyType;
											break;
										} // if
									} // for
								} // if
							} // for
						} // if
                        row = rows.GetRowPlane(index);
						// for Grid with paging, and limited number of pages
						// new row will be bound to existing one in compliance with
						// order of rows in datasource								 	
                        if (dtKeyFields!=null && !row.IsDataKeyEqual(o, dtKeyFields)) {
                       		RowsCollection rc = row.ParentCollection;
                       		for (int i=0; i<rc.Count; i++) {
                       			if (rc[i].IsDataKeyEqual(o, dtKeyFields)) {
                       				row = rc[i];
                       				break;
                       			} // if
                       		} // for
                        } // if
					} // if
                    if (grid.lo.LoadOnDemand == LoadOnDemand.Automatic) {
                    	// In Automatic mode the row at the band's expand index is expanded.
                    	if (index == currentBand.rowToExpand)
                    		row.Expanded = true;
                    }

                    // Child rows get the next band, and currentBand is moved down for the
                    // recursive call and back afterwards, because FillRows reads its filters, keys
                    // and columns from currentBand. If the top band has then reached rowsRange in
                    // Xml mode, a non-DataView source keeps enumerating only to count rows.
                    if(currentBand.nextLevelPropDescriptor != null && currentBand.nextLevelPropDescriptor.GetValue(o)!=null) {
						if (grid.lo.ViewType != ViewType.Flat) {
							PropertyDescriptor prop = currentBand.nextLevelPropDescriptor;
							row.Rows.Band = grid.Bands[rows.Band.Index + 1];
							currentBand = grid.Bands[currentBand.Index + 1];
							FillRows(grid, row.Rows, (IEnumerable)prop.GetValue(o));
							currentBand = grid.Bands[currentBand.Index - 1];
							if (grid.lo.LoadOnDemand == LoadOnDemand.Xml &&
	                					currentBand.Index == 0 &&
							 			rows.Count == rowsRange) {
							 	grid.OnInitializeRow(row, o);
							 	if (!(datasource is DataView)) 
							 		continue;
							 	break;
							 }
						}
					}
                    // Raised for each row after its child rows are filled.
                    grid.OnInitializeRow(row, o);
					// A DataView's total already came from its table, so enumeration can stop once
					// rowsRange top-level rows exist.
					if (grid.lo.LoadOnDemand == LoadOnDemand.Xml &&
                					currentBand.Index == 0 &&
						 			rows.Count == rowsRange &&
						 			datasource is DataView) break;
                }
            }
        }
    }
}
