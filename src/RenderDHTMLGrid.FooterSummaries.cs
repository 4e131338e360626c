/*
 * Builds the HTML footer cells of a grid band and computes the summary text shown in them.
 * RenderColumnFooter writes each cell. RenderColumnFooterPreArea supplies the cell's id, class or
 * style and width, and scrolling columns get extra wrapper divs when fixed headers are in use. The
 * cell text is either a templated footer item, fed by ColumnFooterSummary, or footer text already
 * stored on the rows collection. ColumnFooterSummary flattens group-by rows with GetNGRowsCount
 * and GetNGRow, converts each cell to a numeric or date type chosen from the column's data type,
 * and aggregates. The FormatValueByColumn overloads then turn the result into text.
 */
using System;
using System.Web.UI;
using System.Globalization;
using System.Collections;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Shared;
using System.Xml;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid: GridRendererBase
	{
		#region footer part

		/// <summary>
		/// Renders one footer cell. Server-only columns produce nothing. In OutlookGroupBy view a
		/// group-by column is rendered only when it is the last sorted column and every column of
		/// the band is grouped.
		/// </summary>
		protected override void RenderColumnFooter(RowsCollection rows, UltraGridColumn column)
		{
			// don't render server only column
			if(column.ServerOnly)
				return;

			// don't render last column in group by row
			if(column.IsGroupByColumn && lo.ViewType == Infragistics.WebUI.UltraWebGrid.ViewType.OutlookGroupBy)
			{
				// Both conditions must hold, or the cell is skipped. Example: sorted columns [A,
				// B] and column A gives index 0, not 1, so A is skipped. If B is last but the band
				// has 3 columns and only 2 are grouped, B is skipped as well.
				if(currentBand.SortedColumns.IndexOf(column) != currentBand.SortedColumns.Count - 1
					|| currentBand.GrouppedColumnsCount() != currentBand.Columns.Count )
					return;
			}

			// header or footer cell
			siw( "<th");
			// The attributes must be written after "<th" and before the ">" that closes the
			// opening tag, so the pre-area call has to stay between these two writes.
			RenderColumnFooterPreArea( rows, column);
			w( ">");

			// fixed column
			string divClass, divStyle;
			// For a scrolling column under fixed headers, the content is wrapped in two divs,
			// which are closed again under the same condition after the text. The styling then
			// goes on the inner div instead of the cell.
			if( this.useFixedHeaders && !column.Header.Fixed)
			{
				w( "<div class='" + lo.Name + "-" + cellDivScr + "'>");
				// The 0 overload result is used as the class list, and a trailing space is added
				// only when it is non-empty so it stays separate from the band- and
				// column-specific class that follows.
				divClass = this.ResolveColumnFooterStyleString( column, 0);
				if( divClass.Length>0) divClass = divClass + " ";
				// The 1 overload result is used as inline style and becomes a style attribute only
				// when non-empty, so an empty style writes no attribute at all.
				divStyle = this.ResolveColumnFooterStyleString( column, 1);
				if( divStyle.Length>0) divStyle = " style='"+divStyle+"'";
				w( "<div class='" + divClass + lo.Name + "-" + footDivFix + "-" + column.Band.Index + "-" + column.Index + "'" + divStyle + ">");
			}

			// render before text
			this.RenderColumnFooterBeforeText( rows, column);

			// text
			if( column is TemplatedColumn && ((TemplatedColumn)column).FooterItem!=null && !this.noTemplateRendering)
			{
				((TemplatedColumn)column).FooterItem.FooterSummary = ColumnFooterSummary( rows, column, column.FooterTotal);
				((TemplatedColumn)column).FooterItem.RenderControl( o);
			}
			else
			{
				// Non-template footers show the text already held by the rows collection. Empty or
				// single-space text writes nothing. Null text does not match the first test and
				// goes to the else branch.
				string footerText = rows.GetFooterText( column.Index);
				if( footerText!=null && (footerText.Length==0 || footerText.Equals(" ")))
					w("");
				else
				{
					// When the merged footer style does not wrap, the text is enclosed in nobr so
					// the browser keeps it on one line.
					if(!column.FooterStyleMerged.Wrap)
						w("<nobr>");
					w( footerText);
					if(!column.FooterStyleMerged.Wrap)
						w("</nobr>");
				}
			}

			// render after text
			this.RenderColumnFooterAfterText( rows, column);

			// fixed column
			if( this.useFixedHeaders && !column.Header.Fixed)
			{
				// Closes the two divs opened above; this condition must stay identical to the
				// opening one or the markup becomes unbalanced.
				w( "</div></div>");
			}
			swl("");
		}

		/// <summary>
		/// Writes the cell attributes. The id joins the layout name, "f_", the band index and the
		/// column index; band 0, column 3 gives "&lt;name&gt;f_0_3".
		/// </summary>
		protected override void RenderColumnFooterPreArea( RowsCollection rows, UltraGridColumn column)
		{
			w( " id='" + lo.Name + "f_" + currentBand.Index + "_" + column.Index + "'");
			this.ResolveColumnFooterStyle( column);

			// The class or style goes on the cell itself only when fixed headers are off or the
			// column is fixed. A hidden scrolling column gets only display:none here, because its
			// styling is placed on the inner div instead.
			if(!this.useFixedHeaders || column.Header.Fixed)
				this.RenderColumnFooterStyleClass( column);
			else if(column.Hidden && this.useFixedHeaders && !column.Header.Fixed)
				w(" style='display:none;'");

			// An explicit width is written only when footers are stationary margins, and never for
			// an empty Unit.
			if( lo.StationaryMargins==Infragistics.WebUI.UltraWebGrid.StationaryMargins.Footer
				|| lo.StationaryMargins==Infragistics.WebUI.UltraWebGrid.StationaryMargins.HeaderAndFooter)
			{
				if( column.WidthResolved!=System.Web.UI.WebControls.Unit.Empty)
					w( " width='" + column.WidthResolved + "'");
			}
		}
		#endregion

		#region Summary calculation
		
		/// <summary>
		/// Counts the data rows under a collection, descending through group-by rows. Example: two
		/// groups holding 3 and 4 rows give 7. The first row decides the mode, so rows[0] is read
		/// before anything else.
		/// </summary>
		private static int GetNGRowsCount(RowsCollection rows)
		{
			if(rows[0] is GroupByRow)
			{
				int result = 0;
				for(int i = 0; i < rows.Count; i++)
				{
					result += GetNGRowsCount( rows[i].Rows);
				}
				return result;
			}
 
			// For band 0 loaded on demand through XML, the server-side row count is returned
			// instead of the loaded count. Summaries then iterate over that many positions.
			UltraGridLayout lo = rows.Band.Layout;
			if(rows.Band.Index == 0 && lo.LoadOnDemand == LoadOnDemand.Xml)
			{
				return lo.Grid.serverRowsLength;
			}

			return rows.Count;
		}

		/// <summary>
		/// Maps a flat row index onto nested group-by rows by walking the groups in order and
		/// subtracting each group's leaf count. Example: groups of 3 and 4 with rowNo 5 leave 5 - 3
		/// = 2, so the result is row 2 of the second group.
		/// </summary>
		private static UltraGridRow GetNGRow(RowsCollection rows, int rowNo )
		{
			if(rows[0] is GroupByRow)
			{
				for(int i = 0; i < rows.Count; i++)
				{
					int rc = GetNGRowsCount( rows[i].Rows );
					if(rowNo < rc) 
					{
						return GetNGRow( rows[i].Rows, rowNo );
					}

					rowNo -= rc;
				}
			}

			return rows[rowNo];
		}

		/// <summary>
		/// Returns the summary text for one column. It returns null when the column has no data
		/// type, the stored footer text for formulas, and an empty string when there are no rows or
		/// no case matches. Otherwise the requested aggregate is formatted through
		/// FormatValueByColumn.
		/// </summary>
		internal static string ColumnFooterSummary( RowsCollection rows, UltraGridColumn column, SummaryInfo si)
		{
			// Decimal, single and double conversions parse with the en-US culture, so text such as
			// "1.5" uses '.' as the decimal separator whatever the server culture is. Integer and
			// DateTime conversions do not pass this provider.
			CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US"); 

			string str = null;
			if( column.DataType==null)
				return str;

			// Formula totals are not computed here; the text comes from rows.Footer, and a footer
			// marked in error is wrapped in a span.
			if( SummaryInfo.Formula == column.Footer.Total)
			{
				int columnIndex = column.Index;
				if(rows.Footer.IsError(columnIndex))
				{
					UltraGridBand band = column.Band;
					// The class joins layout name, band index, column index and the error class,
					// for example "<name>-0-2-<errorClass>", and the footer text becomes the span
					// content.
					string footerErrorIconMask = "<span style='height:100%;width:100%' class='{0}-{1}-{2}-{3}'>{4}</span>";
					return String.Format(footerErrorIconMask, band.Layout.Name, band.Index.ToString(), columnIndex.ToString(), footerErrorClassStr, rows.Footer.GetFooterText(columnIndex));
				}
				return rows.Footer.GetFooterText(column.Index);
			}

			// The row count is taken once and used as the loop bound for every aggregate. It
			// includes rows whose cell is null.
			int rowCount = GetNGRowsCount(rows);
			if( rowCount<1)
				return String.Empty;

			// The Sum table numbers Double 10, String 11 and Boolean 12, with no DateTime. The Min
			// and Max tables number String 10, Double 11 and DateTime 12, with no Boolean. Each
			// switch must use its own table for the case labels to match.
			Hashtable dataTypes= new Hashtable(26, 0.5f);
			dataTypes.Add( "System.SByte", 0); 
			dataTypes.Add( "System.Byte", 1); 
			dataTypes.Add( "System.Int16", 2); 
			dataTypes.Add( "System.UInt16", 3); 
			dataTypes.Add( "System.Int32", 4); 
			dataTypes.Add( "System.UInt32", 5); 
			dataTypes.Add( "System.Int64", 6); 
			dataTypes.Add( "System.UInt64", 7); 
			dataTypes.Add( "System.Decimal", 8); 
			dataTypes.Add( "System.Single", 9); 
			dataTypes.Add( "System.Double", 10); 
			dataTypes.Add( "System.String", 11);
			dataTypes.Add( "System.Boolean", 12);

			Hashtable dataTypesMin= new Hashtable(26, 0.5f);
			dataTypesMin.Add( "System.SByte", 0);
			dataTypesMin.Add( "System.Byte", 1); 
			dataTypesMin.Add( "System.Int16", 2); 
			dataTypesMin.Add( "System.UInt16", 3); 
			dataTypesMin.Add( "System.Int32", 4); 
			dataTypesMin.Add( "System.UInt32", 5); 
			dataTypesMin.Add( "System.Int64", 6); 
			dataTypesMin.Add( "System.UInt64", 7); 
			dataTypesMin.Add( "System.Decimal", 8); 
			dataTypesMin.Add( "System.Single", 9); 
			dataTypesMin.Add( "System.String", 10); 
			dataTypesMin.Add( "System.Double", 11);
			dataTypesMin.Add( "System.DateTime", 12);
			
			Hashtable dataTypesMax= new Hashtable(26, 0.5f);
			dataTypesMax.Add( "System.SByte", 0); 
			dataTypesMax.Add( "System.Byte", 1); 
			dataTypesMax.Add( "System.Int16", 2); 
			dataTypesMax.Add( "System.UInt16", 3); 

			dataTypesMax.Add( "System.Int32", 4); 
			dataTypesMax.Add( "System.UInt32", 5); 
			dataTypesMax.Add( "System.Int64", 6); 
			dataTypesMax.Add( "System.UInt64", 7); 
			dataTypesMax.Add( "System.Decimal", 8); 
			dataTypesMax.Add( "System.Single", 9); 
			dataTypesMax.Add( "System.String", 10); 
			dataTypesMax.Add( "System.Double", 11);
			dataTypesMax.Add( "System.DateTime", 12);

			switch( si)
			{
				case SummaryInfo.Sum:
				{
					// A missing key unboxes to null and becomes -1, which matches no case, so an
					// unlisted data type leaves str null and the method returns an empty string.
					switch( (int?)dataTypes[ column.DataType.ToString()] ?? -1)
					{
						case 0://"System.SByte":
						case 1://"System.Byte":
						case 2://"System.Int16":
						case 3://"System.UInt16":
						case 4://"System.Int32":
						case 5://"System.UInt32":
						case 6://"System.Int64":
						case 7://"System.UInt64":
						{
							// All integral types are added as long. A cell whose conversion
							// throws, such as a UInt64 above Int64.MaxValue, contributes 0 instead
							// of stopping the sum.
							long sum = 0;
							for( int i=0; i<rowCount; i++)
							{ 
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								long tempSum = 0;
								try 
								{
									tempSum = Convert.ToInt64(row.GetCellValue(column));
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}

							str = FormatValueByColumn(column, sum );
						}
							break;
						case 8://"System.Decimal":
						{
							decimal sum = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								decimal tempSum = 0;
								try 
								{
									tempSum = Convert.ToDecimal( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							str = FormatValueByColumn(column, sum );
						}
							break;
						case 9://"System.Single":
						{
							float sum = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								float tempSum = 0;
								try 
								{
									tempSum = Convert.ToSingle( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							str = FormatValueByColumn(column, sum );
						}
							break;
						// String columns are summed as doubles. Each value is parsed with en-US,
						// and text that does not parse adds 0.
						case 11://"System.String":
						case 10://"System.Double":
						{

							double sum = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								double tempSum = 0;
								try 
								{
									tempSum = Convert.ToDouble(  row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							str = FormatValueByColumn(column, sum);
						}
							break;
						// For Boolean columns the result is a count of rows whose cell text,
						// lower-cased, equals "true". It is written as a plain number and not
						// passed through the column format.
						case 12://"System.Boolean":
						{
							int i = 0;
							for( int j=0; j<rowCount; j++)
							{
								UltraGridRow row = GetNGRow( rows, j);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								if(row.GetCellText(column).ToString().ToLower().Equals("true"))
									i += 1;
							}
							str = i.ToString();
						}
							break;						
					}
				}
				break;
				// Avg reuses the Min lookup table. itemsCt counts every non-null cell, including
				// ones whose conversion failed and added 0. Values 4, "x" and 8 give 12 / 3 = 4.
				case SummaryInfo.Avg:
				{
					switch( (int?)dataTypesMin[ column.DataType.ToString()] ?? -1)
					{
						case 0://"System.SByte":
						case 1://"System.Byte":
						case 2://"System.Int16":
						case 3://"System.UInt16":
						case 4://"System.Int32":
						case 5://"System.UInt32":
						case 6://"System.Int64":
						case 7://"System.UInt64":
						{
							long sum = 0;
							int itemsCt = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;
								itemsCt += 1;

								long tempSum = 0;
								try 
								{
									tempSum = Convert.ToInt64(row.GetCellValue(column));
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							// Math.Max keeps the divisor at least 1, so when every cell is null
							// the average is 0. Integer division truncates: 7 / 2 gives 3.
							sum = sum / Math.Max( itemsCt, 1);
							str = FormatValueByColumn( column, sum );
						}
							break;
						case 8://"System.Decimal":
						{
							decimal sum = 0;
							int itemsCt = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;
								itemsCt += 1;

								decimal tempSum = 0;
								try 
								{
									tempSum = Convert.ToDecimal( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							sum = sum / Math.Max( itemsCt, 1);
							str = FormatValueByColumn(column, sum );
						}
							break;
						case 9://"System.Single":
						{
							float sum = 0;
							int itemsCt = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;
								itemsCt += 1;

								float tempSum = 0;
								try 
								{
									tempSum = Convert.ToSingle( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							sum = sum / Math.Max( itemsCt, 1);
							str = FormatValueByColumn( column, sum );
						}
							break;
						case 10://"System.String":
						case 11://"System.Double":
						{
							double sum = 0;
							int itemsCt = 0;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;
								itemsCt += 1;

								double tempSum = 0;
								try 
								{
									tempSum = Convert.ToDouble( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								sum += tempSum;
							}
							sum = sum / Math.Max( itemsCt, 1);
							str = FormatValueByColumn(column, sum );
						}
							break;
						// The DateTime average adds tick counts into a decimal, which can hold
						// totals larger than a long. Cells that fail to convert stay at MinValue
						// and are left out of both sum and count.
						case 12://"System.DateTime":
						{
							decimal sum = 0;
							int itemsCt = 0;

							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								DateTime tempSum = DateTime.MinValue;
								try 
								{
									tempSum = Convert.ToDateTime( row.GetCellValue(column) );
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}

								if(!tempSum.Equals( DateTime.MinValue) )
								{
									sum += tempSum.Ticks;
									itemsCt += 1;
								}
							}
							// When no date qualified, control falls to break with str still null,
							// so an empty string is returned.
							if(itemsCt!=0)
								return FormatValueByColumn( column, new DateTime((long)(sum/itemsCt)));
						}
							break;						
					}
				}
				break;
				// Min starts each accumulator at its type's MaxValue and reports nothing if it
				// never moved. A real minimum equal to MaxValue therefore also shows empty.
				case SummaryInfo.Min:
				{
					switch( (int?)dataTypesMin[ column.DataType.ToString()] ?? -1)
					{
						case 0://"System.SByte":
						case 1://"System.Byte":
						case 2://"System.Int16":
						case 3://"System.UInt16":
						case 4://"System.Int32":
						case 5://"System.UInt32":
						case 6://"System.Int64":
						case 7://"System.UInt64":
						{
							long min = Int64.MaxValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								// A failed conversion leaves 0, which still competes for the
								// minimum. Values 5 and "x" give 0.
								long tempMin = 0;
								try 
								{
									tempMin = Convert.ToInt64(row.GetCellValue(column));
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMin < min) min = tempMin;
							}
							if(min != Int64.MaxValue)
								str = FormatValueByColumn( column, min );
						}
							break;
						case 8://"System.Decimal":
						{
							decimal min = Decimal.MaxValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								decimal tempMin = 0;
								try 
								{
									tempMin = Convert.ToDecimal( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMin < min) min = tempMin;
							}
							if(min != Decimal.MaxValue)
								str = FormatValueByColumn( column, min );
						}
							break;
						case 9://"System.Single":
						{
							float min = Single.MaxValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								float tempMin = 0;
								try 
								{
									tempMin = Convert.ToSingle( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								// The NaN check keeps NaN from becoming the minimum.
								if(tempMin < min && !Single.IsNaN(tempMin) ) min = tempMin;
							}
							if(min != Single.MaxValue)
								str = FormatValueByColumn( column, min );
						}
							break;
						case 10://"System.String":
						case 11://"System.Double":
						{
							double min = Double.MaxValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								double tempMin = 0;
								try 
								{
									tempMin = Convert.ToDouble( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMin < min && !Double.IsNaN(tempMin)) min = tempMin;
							}
							if(min != Double.MaxValue)
								str = FormatValueByColumn( column, min );
						}
							break;
						case 12://"System.DateTime":
						{
							DateTime min = DateTime.MaxValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								// Failed date conversions keep MaxValue, and MinValue results are
								// skipped, so neither affects the minimum.
								DateTime tempMin = DateTime.MaxValue;
								try 
								{
									tempMin = Convert.ToDateTime( row.GetCellValue(column) );
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMin<min && !tempMin.Equals(DateTime.MinValue))min = tempMin;
							}
							if(min != DateTime.MaxValue)
								str = FormatValueByColumn( column, min );
						}
							break;						
					}
				}
				break;
				// Max mirrors Min, starting from MinValue sentinels. A column whose only values
				// equal MinValue shows empty.
				case SummaryInfo.Max:
				{
					switch( (int?)dataTypesMax[ column.DataType.ToString()] ?? -1)
					{
						case 0://"System.SByte":
						case 1://"System.Byte":
						case 2://"System.Int16":
						case 3://"System.UInt16":
						case 4://"System.Int32":
						case 5://"System.UInt32":
						case 6://"System.Int64":
						case 7://"System.UInt64":
						{
							long max = Int64.MinValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								// As in Min, a failed conversion contributes 0, so text that does
								// not convert among negative numbers yields a maximum of 0.
								long tempMax = 0;
								try 
								{
									tempMax = Convert.ToInt64(row.GetCellValue(column));
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMax > max) max = tempMax;
							}
							if(max != Int64.MinValue)
								str = FormatValueByColumn( column, max );
						}
							break;
						case 8://"System.Decimal":
						{
							decimal max = Decimal.MinValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								decimal tempMax = 0;
								try 
								{
									tempMax = Convert.ToDecimal( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMax > max) max = tempMax;
							}
							if(max != Decimal.MinValue)
								str = FormatValueByColumn( column, max );
						}
							break;
						case 9://"System.Single":
						{
							float max = Single.MinValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);
								if(row == null || row.GetCellValue(column) == null)
									continue;

								float tempMax = 0;
								try 
								{
									tempMax = Convert.ToSingle( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMax > max &&  !Single.IsNaN(tempMax) ) max = tempMax;
							}
							if(max != Single.MinValue)
								str = FormatValueByColumn( column, max );
						}
							break;
						case 10://"System.String":
						case 11://"System.Double":
						{
							double max = Double.MinValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								double tempMax = 0;
								try 
								{
									tempMax = Convert.ToDouble( row.GetCellValue(column),provider);
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMax > max && !Double.IsNaN(tempMax)) max = tempMax;
							}
							if(max != Double.MinValue)
								str = FormatValueByColumn( column, max );
						}
							break;
						case 12://"System.DateTime":
						{
							DateTime max = DateTime.MinValue;
							for( int i=0; i<rowCount; i++)
							{
								UltraGridRow row = GetNGRow( rows, i);

								if(row == null || row.GetCellValue(column) == null)
									continue;

								// A failed date conversion keeps MinValue, which never exceeds the
								// starting max and so is ignored.
								DateTime tempMax = DateTime.MinValue;
								try 
								{
									tempMax = Convert.ToDateTime( row.GetCellValue(column) );
								}
								catch(InvalidCastException){}
								catch(ArgumentException){}
								catch(FormatException){}
								catch(OverflowException){}
								if(tempMax>max)max = tempMax;
							}
							if(max != DateTime.MinValue)
								str = FormatValueByColumn( column, max );
						}
							break;						
					}
				}
					break;
				case SummaryInfo.Count:
					// Count reports the leaf row count, including rows with null cells and, for
					// band 0 loaded through XML on demand, the server row count.
					str =  rowCount.ToString();
					break;
			}
			// A null result from unsupported types or empty aggregates becomes an empty string, so
			// callers never receive null past the data-type check.
			if(str != null)
				return str;
				
			return String.Empty;
		}
		#endregion

		/// <summary>
		/// Writes the footer style string from the one-argument overload directly onto the cell.
		/// </summary>
		protected override void RenderColumnFooterStyleClass( UltraGridColumn column)
		{
			w( this.ResolveColumnFooterStyleString( column));
		}

		/// <summary>
		/// The formatting order is: a custom column editor that can render double and returns
		/// non-null text, then the column's format string inside a composite format, then plain
		/// ToString. Format "N2" with 1234.5 gives "1,234.50" under the current culture, which may
		/// differ from the en-US culture used when parsing.
		/// </summary>
		private static string FormatValueByColumn( UltraGridColumn column, double val)
		{
			if(column.Type==ColumnType.Custom && column.editorControl!=null && column.editorControl.CanRenderType(typeof(double)))
			{
				string result = column.editorControl.RenderValue(val);
				if(result!=null)
					return result;
			}
			if( column.Format!=null && column.Format.Length>0)
				return String.Format( "{0:" + column.Format + "}", val);

			return val.ToString();
		}

		/// <summary>
		/// Same order as the double overload, but the editor is asked about float.
		/// </summary>
		private static string FormatValueByColumn( UltraGridColumn column, float val)
		{
			if(column.Type==ColumnType.Custom && column.editorControl!=null && column.editorControl.CanRenderType(typeof(float)))
			{
				string result = column.editorControl.RenderValue(val);
				if(result!=null)
					return result;
			}
			if( column.Format!=null && column.Format.Length>0)
				return String.Format( "{0:" + column.Format + "}", val);

			return val.ToString();
		}

		/// <summary>
		/// Same order, for long. Sums, averages, minimums and maximums of all integral column types
		/// arrive here.
		/// </summary>
		private static string FormatValueByColumn( UltraGridColumn column, long val)
		{
			if(column.Type==ColumnType.Custom && column.editorControl!=null && column.editorControl.CanRenderType(typeof(long)))
			{
				string result = column.editorControl.RenderValue(val);
				if(result!=null)
					return result;
			}
			if( column.Format!=null && column.Format.Length>0)
				return String.Format( "{0:" + column.Format + "}", val);

			return val.ToString();
		}

		/// <summary>
		/// Same order, for decimal results.
		/// </summary>
		private static string FormatValueByColumn( UltraGridColumn column, decimal val)
		{
			if(column.Type==ColumnType.Custom && column.editorControl!=null && column.editorControl.CanRenderType(typeof(decimal)))
			{
				string result = column.editorControl.RenderValue(val);
				if(result!=null)
					return result;
			}
			if( column.Format!=null && column.Format.Length>0)
				return String.Format( "{0:" + column.Format + "}", val);

			return val.ToString();
		}

		/// <summary>
		/// Same order, for DateTime. This is used by the date average, minimum and maximum, and
		/// falls back to the current culture's default date text.
		/// </summary>
		private static string FormatValueByColumn( UltraGridColumn column, System.DateTime val)
		{
			if(column.Type==ColumnType.Custom && column.editorControl!=null && column.editorControl.CanRenderType(typeof(DateTime)))
			{
				string result = column.editorControl.RenderValue(val);
				if(result!=null)
					return result;
			}
			if( column.Format!=null && column.Format.Length>0)
				return String.Format( "{0:" + column.Format + "}", val);

			return val.ToString();
		}
	}
}
