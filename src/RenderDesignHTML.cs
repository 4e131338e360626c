using Microsoft.Win32;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal class RenderDesignHTML : RenderDHTMLGrid
	{
		// Constructor
		public RenderDesignHTML(UltraGridLayout lo) : base(lo)
		{
		}


		protected override void RenderCSSClasses()
		{
		}


		public override string RenderGeneralJavaScript(Page page)
		{
			return null;
		}

		public override void RenderSpecificJavaScript()
		{
		}



		protected override void PreBuildAll()
		{
			ResetMergedStyles();
			base.PreBuildAll();
		}

		private void ResetMergedStyles()
		{
			lo.FooterStyleMerged = null;
			lo.GroupByRowStyleMerged = null;
			lo.HeaderStyleMerged = null;
			lo.RowAlternateStyleMerged = null;
			lo.RowExpAreaStyleMerged = null;
			lo.RowSelectorStyleMerged = null;
			lo.RowStyleMerged = null;
			lo.SelectedGroupByRowStyleMerged = null;
			lo.SelectedHeaderStyleMerged = null;
			lo.SelectedRowStyleMerged = null;

			if (lo.Bands != null)
			{
				for (int i = 0; i < lo.Bands.Count; i++)
				{
					lo.Bands[i].EditCellStyleMerged = null;
					lo.Bands[i].FooterStyleMerged = null;
					lo.Bands[i].GroupByRowStyleMerged = null;
					lo.Bands[i].HeaderStyleMerged = null;
					lo.Bands[i].RowAlternateStyleMerged = null;
					lo.Bands[i].RowExpAreaStyleMerged = null;
					lo.Bands[i].RowSelectorStyleMerged = null;
					lo.Bands[i].RowStyleMerged = null;
					lo.Bands[i].RowTemplateStyleMerged = null;
					lo.Bands[i].SelectedGroupByRowStyleMerged = null;
					lo.Bands[i].SelectedHeaderStyleMerged = null;
					lo.Bands[i].SelectedRowStyleMerged = null;

					for (int j = 0; j < lo.Bands[i].Columns.Count; j++)
					{
						lo.Bands[i].Columns[j].CellStyleMerged = null;
						lo.Bands[i].Columns[j].FooterStyleMerged = null;
						lo.Bands[i].Columns[j].HeaderStyleMerged = null;
						lo.Bands[i].Columns[j].SelectedCellStyleMerged = null;
						lo.Bands[i].Columns[j].SelectedHeaderStyleMerged = null;
					}
				}
			}

			lo.AddNewBox.ButtonStyleMerged = null;
			lo.AddNewBox.StyleMerged = null;
			lo.GroupByBox.BandLabelStyleMerged = null;
			lo.GroupByBox.StyleMerged = null;
			lo.Pager.PagerStyleMerged = null;
		}

		#region Rendering

		protected override void RenderTableFrameStyle()
		{
			w(" Style=\"overflow:hidden;");
			w("table-layout:fixed;");
			if (lo.Position == "absolute")
			{
				if (!this.DesignTime)
				{
					w("position:absolute;");
				}
				w("left:" + lo.Left + ";top:" + lo.Top + ";");
			}
			if (lo.FrameStyle.Width==Unit.Empty)
			{
				w("width:400px;");
			}
			else
			{
				this.writeStyle(lo.FrameStyle, "width");
			}
			if (lo.FrameStyle.Height==Unit.Empty||lo.FrameStyle.Height.ToString()=="100%")
			{
				w("height:250px;");
			}
			else
			{
				this.writeStyle(lo.FrameStyle, "height");			
			}

			this.writeStyle(lo.FrameStyle, "font");
			this.writeStyle(lo.FrameStyle, "background");
			this.writeStyle(lo.FrameStyle, "border-color");
			this.writeStyle(lo.FrameStyle, "border-left-color");
			this.writeStyle(lo.FrameStyle, "border-top-color");
			this.writeStyle(lo.FrameStyle, "border-right-color");
			this.writeStyle(lo.FrameStyle, "border-bottom-color");
			this.writeStyle(lo.FrameStyle, "color");
			this.writeStyle(lo.FrameStyle, "border-style");
			this.writeStyle(lo.FrameStyle, "border-width");
			this.writeStyle(lo.FrameStyle, "border-left-width");
			this.writeStyle(lo.FrameStyle, "border-top-width");
			this.writeStyle(lo.FrameStyle, "border-right-width");
			this.writeStyle(lo.FrameStyle, "border-bottom-width");
			this.writeStyle(lo.FrameStyle, "margin");
			this.writeStyle(lo.FrameStyle, "padding");
			this.writeStyle(lo.FrameStyle, "cursor");
			this.writeStyle(lo.FrameStyle, "background-image");
			this.writeStyle(lo.FrameStyle, "");
			w("\"");
		}


		#region Row edit templates

		protected override void RenderRowEditTemplates()
		{
		}

		#endregion

		#region Column headers
		protected override void RenderColumnNonSelHeaderStyleClass()
		{
			w(" style=\"");
			w(writeStyles(lo.HeaderStyleMerged, ""));
			w("\"");
		}


		protected override void RenderColumnNonSelHeaderBandStyleClass(UltraGridBand band)
		{
			GridItemStyle style = new GridItemStyle();
			style.CopyFrom(band.HeaderStyleMerged);
			w(" style=\"");
			w(writeStyles(style, ""));
			w("\"");
		}

		protected override void RenderRowExpAreaStyleClass()
		{
			w(" style=\"");
			writeStyle(lo.HeaderStyleMerged, "background");
			wl("border-width:0px;");
			wl("text-align:center;");
			w("\"");
		}

		protected override void RenderRowLabelStyleClass(UltraGridRow row)
		{
			w(" style=\"");
			w(writeStyles(ResolveRowLabelStyle(row), ""));
			w("\"");
		}

		protected override void RenderColumnHeaderBeforeText(UltraGridColumn column)
		{
		}
		
		#endregion

		#region Column footers
		protected override void RenderColumnFooterStyleClass(UltraGridColumn column)
		{
			w(" style=\"");
			w(writeStyles(ResolveColumnFooterStyle(column), ""));
			w("\"");
		}

		protected override void RenderColumnNonSelFooterStyleClass()
		{
			w(" style=\"");
			w(writeStyles(lo.FooterStyleMerged, ""));
			w("\"");
		}


		protected override void RenderColumnNonSelFooterBandStyleClass(UltraGridBand band)
		{
			GridItemStyle style = new GridItemStyle();
			style.CopyFrom(band.FooterStyleMerged);
			w(" style=\"");
			w(writeStyles(style, ""));
			w("\"");
		}
		#endregion


		#region Cell rendering methods

        protected override GridItemStyle ResolveStyle(object obj)
        {
            GridItemStyle style = new GridItemStyle();

            if (obj is UltraGridCell)
            {
                UltraGridCell cell = (UltraGridCell)obj;

                // If the cell is selected,
                if (lo.SelectedCells.Contains(cell) || lo.SelectedRows.Contains(cell.Row) || lo.SelectedColumns.Contains(cell.Column))
				{
					// Use the selected style if there is a selected style specified.
					if (cell.Column.HasSelectedCellStyle)
						style.CopyFrom(cell.Column.SelectedCellStyleMerged);

						// Else if band has selectedrowstyle specified, use band.selectedrowstyle
					else if (cell.Column.Band.HasSelectedRowStyle)
						style.CopyFrom(cell.Column.Band.SelectedRowStyleMerged);

						// Else use the default grid selectedrow style.
					else
						style.CopyFrom(lo.SelectedRowStyleMerged);
				}

					// Else if the cell has style specified, use the cell's style.
				else if (cell.HasStyle || cell.Row.HasStyle || cell.Column.HasCellStyle)
				{
                    style.CopyFrom(cell.StyleMerged);
				}

				// Else if the cell does not have row specified, but the band does, user the band's row alternate style.
				else if (cell.Row.Band.HasRowAlternateStyle && cell.Row.IsAlternate())
				{
                    style.CopyFrom(cell.Row.Band.RowAlternateStyleMerged);
				}

				// Else if the cell does not have row specified, just band, user the band's row style.
				else if (cell.Row.Band.HasRowStyle)
				{
                    style.CopyFrom(cell.Row.Band.RowStyleMerged);
				}


				// Else, no row alternate style at the band level, and no row style for the band means
				// that we'd like grid level row alternate and row styles to be used for the band.
					// If grid-level has row alternate set, and row is an alternate row, use the grid-level row alternate.
					// If grid-level row alternate not set, just use the row style
				else if (lo.HasRowAlternateStyleDefault && cell.Row.IsAlternate()) 
				{
                    style.CopyFrom(lo.RowAlternateStyleMerged);
				}
					// Just use the row style.
				else
				{
                    style.CopyFrom(lo.RowStyleMerged);
				}
            }
			
				// Else if the object is a UltraGridColumn, We must be resolving for a column header/footer.
                // Find the appropriate style and use it.
            else if (obj is UltraGridColumn)
            {
                UltraGridColumn col = (UltraGridColumn)obj;

                if (lo.SelectedColumns.Contains(col))
                {
                    // Same logic as in cells above,  except using header styles instead.
					if (col.HasSelectedCellStyle)
						style.CopyFrom(col.SelectedHeaderStyleMerged);

					else if (col.Band.HasSelectedHeaderStyle)
						style.CopyFrom(col.Band.SelectedHeaderStyleMerged);

					else
						style.CopyFrom(lo.SelectedHeaderStyleMerged);
                }
                else if (col.HasHeaderStyle)
				{
                    style.CopyFrom(col.HeaderStyleMerged);
				}
				else if (col.Band.HasHeaderStyle)
				{
                    style.CopyFrom(col.Band.HeaderStyleMerged);
				}
				else
				{
                    style.CopyFrom(lo.HeaderStyleMerged);
				}
            }
            else
            {
                return null;
            }

            return style;
        }

        protected override string ResolveStyleString(object obj)
        {
			string str = "";
            GridItemStyle style = ResolveStyle(obj);
            if (!style.IsEmpty())
            {
                str = " style='"; 
				
				// Write out style values 
				str += writeStyles(style, "");

                if (obj is UltraGridCell)
                {
                    UltraGridCell cell = (UltraGridCell)obj;
                    string s = "";
                    if (cell.Band.GridLinesResolved != UltraGridLines.Both)
                    {
                        switch (cell.Band.GridLinesResolved)
                        {
                            case UltraGridLines.None:
                                s = "border-left-width:0px;border-top-width:0px;border-right-width:0px;border-bottom-width:0px;";
                                break;
                            case UltraGridLines.Horizontal:
                                s = "border-left-width:0px;border-right-width:0px;";
                                break;
                            case UltraGridLines.Vertical:
                                s = "border-top-width:0px;border-bottom-width:0px;";
                                break;
                        }
                    }
                    str += s;

                    // Take care of hidden columns.
                    if (cell.Column.Hidden && !cell.Column.ServerOnly)
                        str += "display:none;";
                }
                
                // Take care of hidden columns.
                else if (obj is UltraGridColumn)
                {
                    UltraGridColumn col = (UltraGridColumn)obj;
                    if (col.Hidden && !col.ServerOnly)
                        str += "display:none;";
                }
            
                str += "'";
            }
            return str;
		}

		#endregion

		#region GroupByBox methods

		protected override void RenderGroupByBoxItemColumnStyleClass()
		{
			w(" style='");
			w(writeStyles(lo.HeaderStyleMerged, ""));
			w("'");
		}

		protected override void RenderGroupByBoxBandLabelStyleClass()
		{
			w(" style='");
			w(writeStyles(lo.GroupByBox.BandLabelStyleMerged, ""));
			w("'");
		}

		#endregion

		#region AddNewBox rendering methods

		protected override void RenderAddNewBoxItemBandStyleClass()
		{
			w(" style='");
			w(writeStyles(lo.AddNewBox.ButtonStyleMerged, ""));
			w("'");
		}
		#endregion

		#region Column header pre area
		protected override void RenderColumnHeaderPreArea(UltraGridColumn column)
		{
			base.RenderColumnHeaderPreArea(column);
			w(" width='" + column.WidthResolved.ToString() + "'");
		}
		#endregion

		#region Cell button rendering
		protected override string RenderCellButton(UltraGridCell cell)
		{
			return "<input type=button style='width:100%;height:100%;"
				 + ((cell.Column.HasCellButtonStyle) ? writeStyles(cell.Column.CellButtonStyle, "") : "")
				 + "' value=\"" + System.Web.HttpUtility.HtmlEncode(cell.GetText()) + "\">";
		}
		#endregion

		#region Checkbox rendering

		protected override string RenderCellCheckbox(UltraGridCell cell, bool cellValue)
		{
			string checkBoxString = "<input type=checkbox"
				+ (cell.Column.IsEditable() ? "" : " disabled")
				+ (cellValue ? " checked" : "")
				+ ""
				+ ((cell.Column.HasCellButtonStyle) ? " style='" + writeStyles(cell.Column.CellButtonStyle, "") + "'" : "")
				+ ">";

			return checkBoxString;
		}

		#endregion
		
		#region JavaScript rendering

		protected override void RenderPostJavaScript()
		{
		}

		protected override GridItemStyle ResolveColumnFooterStyle(UltraGridColumn column)
		{
			GridItemStyle style = new GridItemStyle();

			// If this column has footer style without merging of the Band and Grid,
			// just use the merged column's footer style.
			if ((column.Band != null) && column.HasFooterStyle)
			{
				style.CopyFrom(column.FooterStyleMerged);
			}

				// No footer style set for the column, but there's something -
				// where does it come from? The band or the grid level?
			else if (column.Band != null)
			{
				// If the Band has style for footers or headers, use the band's footer style.
				if (column.Band.HasFooterStyle || column.Band.HasHeaderStyle)
				{
					style.CopyFrom(column.Band.FooterStyleMerged);
				}

					// Else use the grid-level footer style.
				else
				{
					style.CopyFrom(lo.FooterStyleMerged);
				}
			}

				// No band - we are in the row selector and the norma style is grid-level
			else
			{
				style.CopyFrom(lo.FooterStyleMerged);
			}

			return style;
		}

		protected override GridItemStyle ResolveRowLabelStyle(UltraGridRow row)
		{
			// Same logic as in ResolveRowLabelStyleString, only returning a copy of the style itself instead
			// of the class name string.
			GridItemStyle style = new GridItemStyle();
			if (row != null)
			{
				string level = row.GetRowLevel();

				if (row.HasRowSelectorStyle)
				{
					style.CopyFrom(row.RowSelectorStyleMerged);
					return style;
				}
				else if (row.Band != null)
				{
					if (row.Band.HasRowSelectorStyle || row.Band.HasHeaderStyle)
					{
						style.CopyFrom(row.Band.RowSelectorStyleMerged);
						return style;
					}
				}
			}
			style.CopyFrom(lo.RowSelectorStyleMerged);
			return style;
		}
		
		protected override void RenderRowLabel(UltraGridRow row)
		{
			base.RenderRowLabel(row);
		}

		protected override void RenderColumnsHeaders(RowsCollection rows)
		{
			base.RenderColumnsHeaders(rows);
		}
	
		#endregion

		#endregion
	}
}
