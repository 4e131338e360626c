/*
 * Produces the CSS rules and HTML markup for a hierarchical grid's add-new box, and decides which
 * style objects and class/style attribute strings apply to cells, column headers and column
 * footers. The two expansion-area methods each write one CSS rule block whose selector is built
 * from the grid name, an optional band index and a class suffix. RenderAddNewBox writes a table
 * row that holds a prompt cell and a nested table of per-band add buttons, laid out as a staircase
 * (Full view) or in a single row (inline). Each button cell's attributes and caption are written
 * by RenderAddNewBoxItemBand. The ResolveStyleString and ResolveColumnFooterStyleString pairs each
 * call their worker twice, with part 0 for class names and part 1 for inline declarations, then
 * wrap the two results into class='' and style='' attributes.
 */
#region Using directives

using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Resources;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;

using Infragistics.WebUI.Shared;

using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters;


namespace Infragistics.WebUI.UltraWebGrid
#endregion
{	
	/// 
	/// Generates DHTM style output for our grid controls
	/// 
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		#region RenderExpAreaCSSClass
		///		
		/// Renders the Row Expansion Area css class
		/// 
		protected void RenderExpAreaCSSClass() 
		{
			// Nothing is written when the merged expansion-area style has no settings, when the
			// grid has fewer than two bands, or in flat view, so this rule is only produced for
			// hierarchical layouts.
			if (lo.RowExpAreaStyleMerged.IsEmpty(true) ||
				lo.Bands.Count < 2 || 
				ViewType.Flat == lo.ViewType) return;

			// The selector is "." followed by the grid name, DASH and the expansion-area suffix;
			// in compact rendering the declarations are joined with an empty separator, otherwise
			// with newlines.
			swl(String.Concat(".",lo.Name,DASH,expAreaClassStr)); 
			swl("{");
			w(writeStyles(lo.RowExpAreaStyleMerged, UseCompactRendering() ? "" : "\n"));
			swl("}");
		}
		#endregion

		#region RenderExpAreaBandCSSClass
		/// 
		/// Renders the Row Expansion Area css class for the given band
		/// 
		protected void RenderExpAreaBandCSSClass(UltraGridBand band)
		{
			// Besides the grid-wide conditions, the band must itself set an expansion-area or
			// header style, so a band that only inherits its look gets no rule of its own.
			if (band.RowExpAreaStyleMerged.IsEmpty(true) || 
				(!band.HasRowExpAreaStyle && !band.HasHeaderStyle) || 
				lo.Bands.Count < 2 ||
				ViewType.Flat == lo.ViewType) return;

			// The band index sits between the grid name and the suffix, so band 2 gets a different
			// selector from band 0 and from the grid-wide rule written by RenderExpAreaCSSClass.
			swl(String.Concat(".",lo.Name,DASH, band.Index.ToString(), DASH, expAreaClassStr)); 
			swl("{");
			w(writeStyles(band.RowExpAreaStyleMerged, UseCompactRendering() ? "" : "\n"));
			swl("}");
		}
		#endregion
 
		#region RenderAddNewBox
		/// <summary>
		/// Writes the whole add-new box as one table row: an outer cell styled from the merged box
		/// style, holding a table with a prompt cell and a cell with the button table; the
		/// indentation opened here is closed again by the two outdents at the end.
		/// </summary>
		protected override void RenderAddNewBox() 
		{
			siw("<tr");
			// With no frame height, the row gets a style only when the box sets its own height.
			// With a frame height, the row always gets a style: the box height if set, otherwise
			// height:1%.
			if ( lo.FrameStyle.Height == Unit.Empty ) 
			{
				if ( lo.AddNewBox.Style.Height != Unit.Empty ) 
				{
					w(" style='");
					writeStyle(lo.AddNewBox.StyleMerged, "height");
					w("'");
				}
			} 
			else 
			{
				w(" style='");
				if ( lo.AddNewBox.Style.Height != Unit.Empty ) 
				{
					writeStyle(lo.AddNewBox.StyleMerged, "height");
				} 
				else 
				{
					w("height:1%;");
				}
				w("'");
			}

			// The cell id is the grid name plus "_addBox"; each following call writes one named
			// property from the merged box style.
			w(String.Concat("><td id=\"", lo.Name,"_addBox\" style=\"overflow:auto;"));
			writeStyle(lo.AddNewBox.StyleMerged, "font");
			writeStyle(lo.AddNewBox.StyleMerged, "background");
			writeStyle(lo.AddNewBox.StyleMerged, "border-color");
			writeStyle(lo.AddNewBox.StyleMerged, "border-left-color");
			writeStyle(lo.AddNewBox.StyleMerged, "border-top-color");
			writeStyle(lo.AddNewBox.StyleMerged, "border-right-color");
			writeStyle(lo.AddNewBox.StyleMerged, "border-bottom-color");
			writeStyle(lo.AddNewBox.StyleMerged, "color");
			writeStyle(lo.AddNewBox.StyleMerged, "border-style");
			writeStyle(lo.AddNewBox.StyleMerged, "border-width");
			writeStyle(lo.AddNewBox.StyleMerged, "border-left-width");
			writeStyle(lo.AddNewBox.StyleMerged, "border-top-width");
			writeStyle(lo.AddNewBox.StyleMerged, "border-right-width");
			writeStyle(lo.AddNewBox.StyleMerged, "border-bottom-width");
			writeStyle(lo.AddNewBox.StyleMerged, "margin");
			writeStyle(lo.AddNewBox.StyleMerged, "padding");
			writeStyle(lo.AddNewBox.StyleMerged, "cursor");
			writeStyle(lo.AddNewBox.StyleMerged, "background-image");
			writeStyle(lo.AddNewBox.StyleMerged, "text-align");
			writeStyle(lo.AddNewBox.StyleMerged, "vertical-align");
			writeStyle(lo.AddNewBox.StyleMerged, "text-overflow");

			// A hidden box is still emitted, only with display:none, so its markup is present in
			// the page.
			if ( lo.AddNewBox.Hidden ) 
			{
				w("display:none;");
			}

			// clear any unwritten style info - output style buffer
			writeStyle(lo.AddNewBox.StyleMerged, "");
			// Width and padding are appended after the buffered style output, inside the same
			// style attribute.
			w("width:100%;padding:5;\"");
			if ( lo.AddNewBox.Style.CssClass.Length > 0 ) 
			{
				w(String.Concat(" class=\"", lo.AddNewBox.Style.CssClass, "\""));
			}

			// Focusing the box calls the client function igtbl_activate with the grid name.
			w(String.Concat(" onfocus=\"igtbl_activate('",lo.Name,"');\"" ));

			w(">");

			// When Section508Compliant is set, each layout table carries an empty summary
			// attribute.
			swl(String.Concat("<table border='0' cellpadding='0' cellspacing='0'", lo.Section508Compliant ? " summary=''" : "" , ">")); 
			indent();
			siw("<tr>");

			// The prompt cell repeats the box's font, color and cursor, and adds 5px right padding
			// to separate it from the buttons.
			w("<td valign=middle style='");
			writeStyle(lo.AddNewBox.StyleMerged, "font");
			writeStyle(lo.AddNewBox.StyleMerged, "color");
			writeStyle(lo.AddNewBox.StyleMerged, "cursor");
			w("padding-right:5px;'");
			if ( lo.AddNewBox.Style.CssClass.Length > 0 ) 
			{
				w(String.Concat(" class=\"", lo.AddNewBox.Style.CssClass, "\""));
			}

			swl(">"); indent();
			// A null or empty prompt is replaced by a non-breaking space, so the cell always has
			// content.
			if ( lo.AddNewBox.Prompt == null || lo.AddNewBox.Prompt.Length == 0 ) 
			{
				siwl("&nbsp;");
			} 
			else 
			{
				siwl(lo.AddNewBox.Prompt);
			}
			outdent();
			siwl("</td>");

			siw("<td>");

			// Mouse down, up and out on the button table call client functions that receive the
			// event and the grid name.
			swl(String.Concat("<table border='0' cellpadding='0' cellspacing='0'", lo.Section508Compliant ? " summary=''" : "" , " onmousedown='igtbl_addNewClickDown(event,\"",
				lo.Name, "\")' onmouseup='igtbl_addNewClickUp(event,\"", lo.Name,
				"\")' onmouseout='igtbl_addNewMouseOut(event,\"", lo.Name, "\")'>")); 
			indent();

			// Full view builds an N by N cell grid, N being the band count or 1 in flat view. Band
			// k's button sits at row k, column k, and a connector sits at row k, column k-1. For 3
			// bands, row 0 is button 0 and two blanks; row 1 is connector, button 1, blank; row 2
			// is blank, connector, button 2, which forms a staircase.
			if ( lo.AddNewBox.View == AddNewBoxView.Full ) 
			{
				// The bound is re-evaluated on each pass; in flat view only band 0 is used,
				// whatever the band count.
				for( int row = 0; row < (( lo.ViewType == ViewType.Flat) ? 1 : lo.Bands.Count); row++ ) 
				{
					siw("<tr>");

					for( int col = 0; 
						col < (( lo.ViewType == ViewType.Flat) ? 1 : lo.Bands.Count);
						col++ ) 
					{
						w("<td");
				
						if ( row == col ) 
						{
							// The diagonal cell gets the band's button, with right padding passed
							// as extra inline style.
							UltraGridBand band = (UltraGridBand)this.lo.Bands[row];
							RenderAddNewBoxItemBand(band,
								"padding-right:5;");
						} 
						else if ( row - 1 == col ) 
						{
							// the connector piece
							w(">");

							// if ButtonConnectorStyle is none, do nothing
							if (BorderStyle.None != lo.AddNewBox.ButtonConnectorStyle)
							{
								// The connector is a 2 by 2 table whose top-right cell draws only
								// a left and a bottom border, giving an elbow between the button
								// above and the next one. A border color is written only when the
								// connector color is neither Empty nor Transparent.
								w("<table width='100%' height='100%' border='0' cellpadding='0' cellspacing='0'" + (lo.Section508Compliant ? " summary=''" : "" ) + " style='font-size:XX-Small;'><tr height=50%><td width=50%></td><td style='border-style:"+ lo.AddNewBox.ButtonConnectorStyle.ToString() + ";"+
									((lo.AddNewBox.ButtonConnectorColor != System.Drawing.Color.Empty && 
									  lo.AddNewBox.ButtonConnectorColor != System.Drawing.Color.Transparent) ? "border-color:"+ writeColor(lo.AddNewBox.ButtonConnectorColor) + ";" : "") +
									"border-left-width:1;border-top-width:0;border-right-width:0;border-bottom-width:1;'>&nbsp;</td></tr><tr><td></td><td></td></tr></table>");
							}
						} 
						else 
						{
							w(">");
						}
						w("");
					}
					swl("");
				}
			} 
			else 
			{
				// inline
				siw("<tr>");
				// Inline view writes one row: a button cell per band and a connector cell between
				// each pair, so N bands give N buttons and N-1 connectors.
				for ( int index = 0;
					index < (( lo.ViewType == ViewType.Flat) ? 1 : lo.Bands.Count);
					index++ ) 
				{
					UltraGridBand band = (UltraGridBand)this.lo.Bands[index];

					w("<td");
					RenderAddNewBoxItemBand(band, "");
					w("");
				
					// The test against count minus one leaves out a connector after the last
					// button.
					if ( index < (( lo.ViewType == ViewType.Flat) ? 1 : lo.Bands.Count) - 1) 
					{
						w("<td>");

						// if ButtonConnectorStyle is none, do nothing
						if (BorderStyle.None != lo.AddNewBox.ButtonConnectorStyle)
						{
							// The inline connector is a single cell showing only a bottom border,
							// which draws a horizontal line between two buttons.
							w("<table width='100%' height='100%' border='0' cellpadding='0' cellspacing='0'" + (lo.Section508Compliant ? " summary=''" : "" ) + " style='font-size:XX-Small;'><tr height=50%><td width=100% style='border-style:"+ lo.AddNewBox.ButtonConnectorStyle.ToString() + ";"+
								((lo.AddNewBox.ButtonConnectorColor != System.Drawing.Color.Empty && 
								lo.AddNewBox.ButtonConnectorColor != System.Drawing.Color.Transparent) ? "border-color:"+ writeColor(lo.AddNewBox.ButtonConnectorColor) + ";" : "") +
								"border-left-width:0;border-top-width:0;border-right-width:0;border-bottom-width:1;'>&nbsp;&nbsp;</td></tr><tr><td></td></tr></table>");
						}
						else
						{
							w("");
						}

						w("");

					}
				}
				swl("");
			}

			// The first closing pairs with the button table and the second with the table that
			// holds the prompt and the buttons.
			outdent();
			siw("</table>");
			swl("");
			outdent();
			siw("</table>");
			swl("");
		}
		#endregion

		#region RenderAddNewBoxItemBand
		/// <summary>
		/// Writes the attributes and caption of one button cell after the caller has written
		/// "&lt;td"; stStr is extra inline style from the caller and may be null or empty.
		/// </summary>
		protected override void RenderAddNewBoxItemBand(UltraGridBand band, 
			string stStr) 
		{
			// The id is the grid name, "an_" and the band index; the addNew and bandNo attributes
			// then mark the cell and its band.
			w(String.Concat(" id='", lo.Name, "an_", band.Index.ToString(), "'"));
			RenderAddNewBoxItemBandStyleClass();

			// The button is enabled only for band 0 when it is not grouped and AllowAdd is Yes, or
			// when AllowAdd is not No and the grid default is Yes; every other band is rendered
			// disabled.
			w(String.Concat(" addNew='true' bandNo='", band.Index.ToString(), "'"));

			// If adding is not allowed, display the add caption as disabled.
			if ( 0 == band.Index && ! band.IsGrouped( ) &&
				( band.AllowAdd == AllowAddNew.Yes ||
				  ( band.AllowAdd != AllowAddNew.No && 
					lo.AllowAddNewDefault == AllowAddNew.Yes ) ) )
			{
				w("");
			} 
			else
			{
				// For Netscape the disabled look comes from gray text added to stStr instead of a
				// disabled attribute.
				if(lo.IsNetscape())
				{
					if (stStr == null)
						stStr = string.Empty;

					// enough to give color for netscape
					stStr += "color:graytext;";
				}
				else
					w(" disabled");
			} 
		
			// A title is added from the band's tool tip text unless that text is an empty string;
			// a style attribute is added only when stStr ends up non-empty.
			w(String.Concat(
				((band.AddButtonToolTipText != null && band.AddButtonToolTipText.Length == 0) ? "" : (String.Concat(" title='", band.AddButtonToolTipText, "'"))),
				((stStr != null && stStr.Length > 0) ? (String.Concat(" style='", stStr, "'")) : string.Empty),
				">"));

			// The caption is padded with a non-breaking space on each side.
			w(String.Concat("&nbsp;", band.AddButtonCaption, "&nbsp;"));
		}


		/// 
		/// Renders the style class for the AddNewBoxItemBand
		/// 
		protected override void RenderAddNewBoxItemBandStyleClass() 
		{
			// The class name comes from GetStyleName for the merged button style, with the grid
			// name, DASH and the button suffix as the name; an empty result means no class
			// attribute.
			GridItemStyle style = lo.AddNewBox.ButtonStyleMerged;
			string areaName = GetStyleName(style, 
				String.Concat(lo.Name, DASH, addNewBoxButtonClassStr));

			if ( areaName.Length > 0 ) 
			{
				w(String.Concat(" class='", areaName, "'"));
			}
		}
		#endregion

		#region ResolveStyle

		/// 
		/// Returns a style object to be used on the given object depending on the object.
		/// It resolves to the appropriate style object.
		/// 
		protected override GridItemStyle ResolveStyle(object obj)         
		{
			// Objects that are neither cells nor columns return null.
			GridItemStyle style = null;

			if ( obj is UltraGridCell ) 
			{
				// Cell precedence, first match wins: selection of the cell, its row or its column;
				// then the cell's or row's own style; fixed-column band style; fixed-column grid
				// style; band alternate style for alternate rows; band row style; grid alternate
				// style; grid row style.
				UltraGridCell cell = (UltraGridCell)obj;

				// if the row or column is selected, apply the selected styles
				if ( lo.SelectedCells.Contains( cell ) || lo.SelectedRows.Contains(cell.Row) || lo.SelectedColumns.Contains(cell.Column) ) 
				{
					// A selected cell starts from the grid's selected row style; a column
					// selected-cell style replaces it, otherwise a band selected-row style does.
					style = lo.SelectedRowStyleMerged;
					if( cell.Column.HasSelectedCellStyle ) 
					{
						style = cell.Column.SelectedCellStyleMerged;
					} 
					else if ( cell.Column.Band.HasSelectedRowStyle ) 
					{
						style = cell.Column.Band.SelectedRowStyleMerged;
					}
				} 

				// item and alt item styles
				else if((cell.HasStyle) || ( cell.Row.HasStyle ) ) 
				{
					// StyleMerged is used when either the cell or its row sets a style.
					style = cell.StyleMerged;
				}
				else if ((cell.Column.Header.IsFixed) && 
					cell.Row.Band.HasFixedCellStyle)
				{
					style = cell.Row.Band.FixedCellStyleMerged;
				}
				else if ((cell.Column.Header.IsFixed) && 
					lo.HasFixedCellStyleDefault) 
				{
					style = lo.FixedCellStyleMerged;
				}
				else if ( cell.Row.Band.HasRowAlternateStyle && cell.Row.IsAlternate() ) 
				{
					// The alternate style applies only when the band defines one and the row
					// reports itself as alternate; otherwise the band row style is checked next.
					style = cell.Row.Band.RowAlternateStyleMerged;
					
				} 
				else if ( cell.Row.Band.HasRowStyle ) 
				{
					style = cell.Row.Band.RowStyleMerged;
				} 
				else if ( lo.HasRowAlternateStyleDefault && cell.Row.IsAlternate() ) 
				{
					style = lo.RowAlternateStyleMerged;
				} 
				else 
				{
					style = lo.RowStyleMerged;
				}

			} 
			else if ( obj is UltraGridColumn ) 
			{
				// Column precedence: selected, band fixed header, grid fixed header, column
				// header, band header, then grid header style.
				UltraGridColumn col = (UltraGridColumn)obj;

				if ( lo.SelectedColumns.Contains( col ) ) 
				{
					style = lo.SelectedHeaderStyleMerged;
					if( col.HasSelectedCellStyle ) 
					{
						style = col.SelectedHeaderStyleMerged;
					} 
					else if ( col.Band.HasSelectedHeaderStyle ) 
					{
						style = col.Band.SelectedHeaderStyleMerged;
					}
				} 
				else if (col.Header.IsFixed && col.Band.HasFixedHeaderStyle) 
				{
					style = col.Band.FixedHeaderStyleMerged;
				}
				else if (col.Header.IsFixed && lo.HasFixedHeaderStyleDefault) 
				{
					style = lo.FixedHeaderStyleMerged;
				}
				else if ( col.HasHeaderStyle ) 
				{
					style = col.HeaderStyleMerged;
				} 
				else if ( col.Band.HasHeaderStyle ) 
				{
					style = col.Band.HeaderStyleMerged;
				} 
				else 
				{
					style = lo.HeaderStyleMerged;
				}
			}

			return style;
		}
		#endregion

		#region ResolveStyleString
		// gets a class and style string for the given cell
		protected override string ResolveStyleString(object obj)
		{
			// Empty parts are left out; a class "a" with no inline style gives " class='a'", and
			// two empty parts give an empty string.
			string classPart, stylePart;

			// get these from 2 different calls to make the logic easier to follow
			classPart = ResolveStyleString(obj, 0);
			stylePart = ResolveStyleString(obj, 1);

			StringBuilder buffer = new StringBuilder();

			if ( classPart.Length > 0 ) 
			{
				buffer.Append(" class='");
				buffer.Append(classPart);
				buffer.Append("'");
			}

			if ( stylePart.Length > 0 ) 
			{
				buffer.Append(" style='");
				buffer.Append(stylePart);
				buffer.Append("'");
			}

			return buffer.ToString();
		}

		// Takes a cell or a column object and returns its class (part 0) or style (part 1) string
		protected string ResolveStyleString(object obj, int part) 
		{
			// Only staticPart is returned; csspart and stylePart, and stylin for cells, collect
			// pieces that are copied into it at the end.
			StringBuilder staticPart = new StringBuilder();
			StringBuilder csspart = new StringBuilder();
			StringBuilder stylePart = new StringBuilder();

			// determine the className and style for the item based on parent column and row
			// style
			if ( obj is UltraGridCell ) 
			{
				UltraGridCell cell = (UltraGridCell)obj;

				StringBuilder stylin = new StringBuilder();
				// When the cell's calc reference has an error, part 0 adds the column's error
				// class and part 1 leaves out the row, column and cell inline declarations.
				bool hasError = (cell.HasCalcReference && cell.CalcReference.HasError);

				// Part 0 resolves a single computed class in order: band fixed, grid fixed, error,
				// band alternate, grid alternate, band row, grid row. Because every later step
				// runs only while stylin is empty, an error class on a non-fixed cell also stops
				// the alternate and row classes.
				if (0 == part)
				{
					//	DATA ITEM STYLES		

					if (cell.Column.Header.IsFixed)
					{
						// The band fixed class is used when the band sets a fixed cell style, or
						// when the layout has a default fixed cell style and the band's grid lines
						// are not None.
						if ( (cell.Row.Band.HasFixedCellStyle ||
							(cell.Row.Band.Layout.HasFixedCellStyleDefault && 
							cell.Row.Band.GridLines != UltraGridLines.None)) ) 
						{
							stylin.Append(
								GetStyleName(cell.Row.Band.FixedCellStyleMerged,
									String.Concat(lo.Name, DASH, cell.Row.Band.Index.ToString(), DASH, fixedCellClassStr)));
						}
					}

					if (cell.Column.Header.IsFixed && stylin.Length ==0 && 
						lo.HasFixedCellStyleDefault) 
					{
						stylin.Append(GetStyleName(lo.FixedCellStyleMerged, 
							String.Concat(lo.Name,DASH,fixedCellClassStr)));
					}

					// Render cell error style of the column if the cell has cell error.
					if ( hasError )
					{
						stylin.Append( (stylin.Length == 0) ? "" : " " );
						stylin.Append(GetStyleName( cell.Column.FormulaErrorStyleMerged,
							String.Concat( lo.Name, DASH, cell.Row.Band.Index.ToString(),
							DASH, cell.Column.Index.ToString(), DASH, calcErrorClassStr) ) );
					}
				
					if ( 0 == stylin.Length ) 
					{
						// The same grid-lines rule applies to the band alternate class, and the
						// class is used only for alternate rows.
						if ( cell.Row.Band.HasRowAlternateStyle || 
							( cell.Row.Band.Layout.HasRowAlternateStyleDefault && 
							  cell.Row.Band.GridLines != UltraGridLines.None ) )
						{
							if (cell.Row.IsAlternate())
							{
								stylin.Append(
									GetStyleName(cell.Row.Band.RowAlternateStyleMerged,
										String.Concat(lo.Name,DASH,cell.Row.Band.Index.ToString(),DASH,altItemClassStr)));
							}
						}
					}

					// The layout-level alternate class carries no band index in its name.
					if (stylin.Length == 0 && cell.Row.Band.Layout.HasRowAlternateStyleDefault &&
						cell.Row.IsAlternate())
					{
						stylin.Append(GetStyleName(cell.Row.Band.Layout.RowAlternateStyleMerged, 
							String.Concat(lo.Name,DASH,altItemClassStr)));
					}

					if (0 == stylin.Length) 
					{
						// The band row class is used when the band sets a row style, or when the
						// layout row style is non-empty and grid lines are not None.
						if ( cell.Row.Band.HasRowStyle || ( ! cell.Row.Band.Layout.RowStyleMerged.IsEmpty( true ) && 
														 cell.Row.Band.GridLines != UltraGridLines.None ) ) 
						{
							stylin.Append(GetStyleName(cell.Row.Band.RowStyleMerged, 
								String.Concat(lo.Name,DASH,cell.Row.Band.Index.ToString(),DASH,itemClassStr)));
						}
					}

					// Fall back on the grid's row style.
					if ( 0 == stylin.Length && ! lo.RowStyleMerged.IsEmpty( ) )
					{
						stylin.Append(GetStyleName(lo.RowStyleMerged, 
							String.Concat(lo.Name,DASH,itemClassStr)));
					}


				}

				// Explicit CssClass values of the row, the column cell style and the cell are
				// joined with spaces in that order; in part 1 their inline declarations are
				// appended in the same order, so cell declarations come last in the style string.
				if (cell.Row.HasStyle) 
				{
					if (0 == part && cell.Row.Style.CssClass != null && 
						cell.Row.Style.CssClass.Length > 0) 
					{
						csspart.Append(cell.Row.Style.CssClass);
					}

					if (1 == part && ! hasError) 
					{
						stylePart.Append(writeStyles(cell.Row.Style, ""));
					}
				}

				// apply any column styles - overrides row style	
				if ( cell.Column.HasCellStyle ) 
				{
					if ( 0 == part) 
					{
						if ( cell.Column.CellStyle.CssClass != null && 
							cell.Column.CellStyle.CssClass.Length > 0 ) 
						{
							csspart.Append( (csspart.Length == 0) ? "" : " " );
							csspart.Append( cell.Column.CellStyle.CssClass );
						}
					}

					if ( 1 == part && ! hasError ) 
					{
						stylePart.Append(writeStyles(cell.Column.CellStyle, ""));
					}
				}
				
				if ( cell.HasStyle ) 
				{
					if (0 == part && cell.Style.CssClass != null && 
						cell.Style.CssClass.Length > 0)
					{
						csspart.Append( (csspart.Length == 0) ? "" : " " );
						csspart.Append(cell.Style.CssClass);
					}

					if (1 == part && ! hasError) 
					{
						stylePart.Append(writeStyles(cell.Style, ""));
					}
				}

				if (0 == part) 
				{
					// The final class string puts the computed class before the explicit ones; a
					// computed "x" and explicit "a b" give "x a b".
					if ((csspart.Length > 0) || (stylin.Length>0)) 
					{
						staticPart.Append(stylin.ToString());
						if (csspart.Length > 0) 
						{
							staticPart.Append((stylin.Length > 0) ? " " : "");
							staticPart.Append(csspart.ToString());
						}
					}
				}

				// Even for hidden columns (or columns that are resolved hidden), we output
				// a style="display:none;".
				//
				if (1 == part) 
				{
					// Columns marked ServerOnly never receive display:none here.
					if( ( cell.Column.Hidden ) && (!cell.Column.ServerOnly) )
					{
						// When fixed headers are used, only the fixed columns' cells are hidden here.
						if ( ! this.useFixedHeaders || cell.Column.Header.Fixed )
							stylePart.Append("display:none;");
					}

					if (stylePart.Length > 0) 
					{
						staticPart.Append(stylePart.ToString());
					}
				}	
			} 
			else if ( obj is UltraGridColumn ) 
			{
				// For a header, part 0 takes the first class among band fixed header, grid fixed
				// header, band header and grid header, then appends the column header's CssClass;
				// part 1 writes the column header's inline declarations and display:none.
				UltraGridColumn col = (UltraGridColumn)obj;

				// STATIC PART

				// the fixed header style is applied by class name
				if (0 == part) 
				{
					if (col.Header.IsFixed && col.Band.HasFixedHeaderStyle)
					{
						staticPart.Append(GetStyleName(col.Band.FixedHeaderStyleMerged, 
							String.Concat(lo.Name,DASH,col.Band.Index.ToString(),DASH,fixedHeaderClassStr)));
					}

					if (col.Header.IsFixed && staticPart.Length == 0 && 
						lo.HasFixedHeaderStyleDefault) 
					{
						staticPart.Append(GetStyleName(lo.FixedHeaderStyleMerged, 
							String.Concat(lo.Name,DASH,fixedHeaderClassStr)));
					}

					if (staticPart.Length == 0 && col.Band.HasHeaderStyle) 
					{
						staticPart.Append(GetStyleName(col.Band.HeaderStyleMerged, 
							String.Concat(lo.Name,DASH,col.Band.Index.ToString(),DASH,headerClassStr)));
					}

					if (staticPart.Length == 0 && !lo.HeaderStyleMerged.IsEmpty())
					{
						staticPart.Append(GetStyleName(lo.HeaderStyleMerged, 
							String.Concat(lo.Name,DASH,headerClassStr)));
					}
				}

				//INLINE PART

				if (col.HasHeaderStyle) 
				{
					if (0 == part && col.HeaderStyle.CssClass != null && 
						col.HeaderStyle.CssClass.Length > 0)
					{
						staticPart.Append( (staticPart.Length > 0) ? " " : "" );
						staticPart.Append(col.HeaderStyle.CssClass);
					}

					if (1 == part) 
					{
						staticPart.Append(writeStyles(col.HeaderStyle, ""));
					}
				}

				// Even for hidden columns (or columns that are resolved hidden), we output
				// a style="display:none;".
				//
				if (1 == part) 
				{
					if( (col.Hidden)&& (!col.ServerOnly) ) 
					{
						if ( ! this.useFixedHeaders || col.Header.Fixed )
							staticPart.Append("display:none;");
					}
				}
				
			}
			
			// Any object other than a cell or a column yields an empty string for both parts.
			return staticPart.ToString();	
		}

		#endregion
		
		#region ResolveColumnFooterStyle
		/// 
		/// If a footer style hasn't been provided then it will look up the 
		/// heirarchy and return the first Header style (Band, Layout, etc...).
		/// Basically, the same logic is applied to header styles as the footer style.
		/// 
		/// Column
		/// A grid item style
		protected override GridItemStyle ResolveColumnFooterStyle(UltraGridColumn column)
		{
			// Footer precedence: column footer, band fixed footer, grid fixed footer, band footer,
			// grid footer. The band and grid branches are also taken when only the matching header
			// style is set, and a column without a band skips the band branches.
			GridItemStyle style = null;

			// If a column has a footer style and if its not empty then apply it.
			if (column.Band != null && column.HasFooterStyle)
			{
				style = column.FooterStyleMerged;
			}
			else if (column.Band != null && column.Header.IsFixed &&
				(column.Band.HasFixedFooterStyle || column.Band.HasFixedHeaderStyle))
			{
				style = column.Band.FixedFooterStyleMerged;
			}
			else if (column.Header.IsFixed &&
				(lo.HasFixedFooterStyleDefault || lo.HasFixedHeaderStyleDefault))
			{
				style = lo.FixedFooterStyleMerged;
			}
			else if (column.Band != null &&
				(column.Band.HasFooterStyle || column.Band.HasHeaderStyle))
			{
				style = column.Band.FooterStyleMerged;
			}
			else
			{
				style = lo.FooterStyleMerged;
			}

			return style;
		}

		#endregion

		#region ResolveColumnFooterStyleString 
		
		/// 
		/// Resolves a class and style string by column
		/// 
		/// A class and style string
		protected override string ResolveColumnFooterStyleString(UltraGridColumn column)
		{
			string classPart, stylePart;

			// get these from 2 different calls to make the logic easier to follow
			// and because we want the footer to absorb all its styles so its not dependent on other 
			// column styles that we probably don't want to apply to the footer such as:
			// Forecolor, Border, Font, Cursor, Table Style (margins, etc.), spacing, background.
			classPart = ResolveColumnFooterStyleString(column, 0);
			stylePart = ResolveColumnFooterStyleString(column, 1);

			StringBuilder buffer = new StringBuilder();

			if ( classPart.Length > 0 ) 
			{
				buffer.Append(" class='");
				buffer.Append(classPart);
				buffer.Append("'");
			}
        
			if ( stylePart.Length > 0 ) 
			{
				buffer.Append(" style='");
				buffer.Append(stylePart);
				buffer.Append("'");
			}
        
			return buffer.ToString();
		}
        /// <summary>
        /// Worker for both parts: a column with its own footer style returns early with that style;
        /// otherwise part 0 selects one cascaded class and part 1 writes only display:none.
        /// </summary>
        protected string ResolveColumnFooterStyleString(UltraGridColumn column, int part)
		{
			StringBuilder buffer = new StringBuilder();

			if (column.Band != null && column.HasFooterStyle) 
			{
				// for each possible style, use css 
				if (part == 0 && column.FooterStyleMerged.CssClass.Length > 0) 
				{
					buffer.Append(column.FooterStyleMerged.CssClass);
				} 

				// otherwise an inline definition
				if (part == 1) 
				{
					buffer.Append(writeStyles(column.FooterStyleMerged, ""));

					// Even for hidden columns (or columns that are resolved hidden), we output
					// a style="display:none;".
					//
					if( column.Hidden && (!column.ServerOnly) )
					{
						if ( ! this.useFixedHeaders || column.Header.Fixed )
							buffer.Append("display:none;");
					}
				}
			
				// The early return leaves out the band and grid classes, so a column footer style
				// replaces them instead of adding to them.
				return buffer.ToString();			
			}

			// check to see stored styles

			if (0 == part) 
			{
				// The branches check band fixed footer, grid fixed footer, band fixed header, grid
				// fixed header, band footer or header, then grid footer; the band fixed header
				// branch uses the fixed header class name, while the band footer branch uses the
				// footer name even when only a header style is set.
				if (column.Band != null && column.Header.IsFixed && 
					column.Band.HasFixedFooterStyle)
				{
					buffer.Append(GetStyleName(column.Band.FixedFooterStyleMerged, 
						String.Concat(lo.Name, DASH, column.Band.Index.ToString(),
						DASH, fixedFooterClassStr)));
				}
				else if (column.Header.IsFixed && 
					lo.HasFixedFooterStyleDefault)
				{
					buffer.Append(GetStyleName(lo.FixedFooterStyleMerged, 
						String.Concat(lo.Name, DASH, fixedFooterClassStr)));
				} 
				else if (column.Band != null && column.Header.IsFixed && 
					column.Band.HasFixedHeaderStyle) 
				{
					//header styles cascade to footer
					buffer.Append(GetStyleName(column.Band.FixedHeaderStyleMerged, 
						String.Concat(lo.Name, DASH, column.Band.Index.ToString(),
						DASH, fixedHeaderClassStr)));
				}
				else if (column.Header.IsFixed && lo.HasFixedHeaderStyleDefault)
				{
					//header styles cascade to footer
					buffer.Append(GetStyleName(lo.FixedHeaderStyleMerged, 
						String.Concat(lo.Name, DASH, fixedHeaderClassStr)));
				}
				else if ( column.Band != null && (column.Band.HasFooterStyle || column.Band.HasHeaderStyle) ) 
				{
					//header styles cascade to footer
					buffer.Append(GetStyleName(column.Band.FooterStyleMerged, 
						String.Concat(lo.Name, DASH, 
						column.Band.Index.ToString(), DASH, footerClassStr)));

				}
				else
				{
					//header styles cascade to footer
					buffer.Append(GetStyleName(lo.FooterStyleMerged, 
						String.Concat(lo.Name, DASH, footerClassStr)));					
				}
			}

			// Band and grid footer styles reach the footer only through the class name; part 1
			// here contributes only display:none for hidden columns.
			if (part == 1)
			{
				// Even for hidden columns (or columns that are resolved hidden), we output
				// a style="display:none;"
				//
				if( column.Hidden && (!column.ServerOnly) )
				{
					if ( ! this.useFixedHeaders || column.Header.Fixed )
						buffer.Append("display:none;");
				}
			}			
			return buffer.ToString();
		}
		#endregion

	}
}
