/*
 * Resolves underscore-separated level addresses into grid rows, cells and columns, writes posted
 * cell text into typed cell values, and replays posted row expand/collapse and changed-cell data
 * held in _valueXml. ResolveRowLevel and ResolveCellLevel start at the top-level row collection
 * and walk down through child Rows collections, adding a page offset when paging is on.
 * ResolveColumnLevel indexes a band and then a column. SetCellValue converts a string according to
 * the column's DataType, using a lazily built static lookup table. On bad input it falls back to
 * zero or null, and it then maps the result onto a drop-down value-list item.
 * ApplyPostBackAttribute and GetChangedPostBackValue both read the children of the first child
 * node of _valueXml, so that document must already be loaded when they are called.
 */
#region Using directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Drawing.Design;
using Infragistics.WebUI.Shared;
using System.Xml;
using System.Security.Cryptography;
using System.Globalization;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.CalcEngine;

#endregion // Using directives


#region Namespace

namespace Infragistics.WebUI.UltraWebGrid
{
	#region UltraWebGrid class

	/// <summary>
	/// The UltraWebGrid is an ASP.NET server control that provides multi-tiered data display and editing functionality within the World Wide Web environment. 
	/// </summary>
	public partial class UltraWebGrid : BaseDataList, IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, INamingContainer, IGetClientSideEvents, IPlugInConsumer, IProvideDesignTimeHtml, ICanEditNavBar, ISupportPresetSerialization, IUltraCalcParticipant, IResolveStyles
	{

		#region Methods

		/// <summary>
		/// Returns an instance of GridRow that represents the row in the grid addressed by the row level
		/// </summary>
		/// <param name="level">Row level address</param>
		/// <returns>An instance of UltraGridRow representing the row or null if the row does not exist</returns>
		internal UltraGridRow ResolveRowLevel(string level)
		{
			// Splits the address on underscores. The first segment is a top-level row index and
			// each later segment indexes the previous row's child Rows, so "2_0_3" means top-level
			// row 2, then its child 0, then that child's child 3. A non-numeric segment makes
			// int.Parse throw.
			string[] rowPath = level.Split('_');
			int idx = int.Parse(rowPath[0]);
			// The posted index is relative to the current page and is shifted to an absolute row
			// index only when all of these hold: paging is on, rows are managed internally, paging
			// is not custom, and the page index is above 1.
			if(this.lo.Pager.AllowPaging && this.lo.EnableInternalRowsManagement && !this.lo.Pager.AllowCustomPaging && this.lo.Pager.CurrentPageIndex > 1)
			{
				// Worked example: on page 3 with PageSize 20, a posted index of 2 becomes 2 + (3 -
				// 1) * 20 = 42. Page 1 would add nothing, so the check above skips it.
				idx = idx + (lo.Pager.CurrentPageIndex - 1) * this.lo.Pager.PageSize;
			}
			UltraGridRow rw = lo.Rows[idx];

			// Descends one child level per remaining segment. The loop stops as soon as a lookup
			// yields null, so a missing row gives a null result instead of a dereference error.
			for(int j = 1; j < rowPath.Length && rw != null; j++)
			{
				rw = rw.Rows[int.Parse(rowPath[j])];
			}
			// A row missing at any level comes back as null.
			if(rw == null)
				return null;
			return rw;
		}

		/// <summary>
		/// Returns an instance of UltraGridCell that represents the cell in the grid addressed by the cell level
		/// </summary>
		/// <param name="level">Cell level address</param>
		/// <returns>An instance of UltraGridCell representing the cell or null if the cell does not exist</returns>
		internal UltraGridCell ResolveCellLevel(string level)
		{
			// Uses the same address format as ResolveRowLevel, except that the last segment is a
			// cell index, so "1_4_2" is top-level row 1, its child row 4, cell 2.
			string[] rowPath = level.Split('_');
			int idx = int.Parse(rowPath[0]);
			// Applies the same page shift as ResolveRowLevel under the same four conditions. For
			// example, page 2 with PageSize 10 adds 10 to the first segment.
			if(this.lo.Pager.AllowPaging && this.lo.EnableInternalRowsManagement && !this.lo.Pager.AllowCustomPaging && this.lo.Pager.CurrentPageIndex > 1)
			{
				idx = idx + (lo.Pager.CurrentPageIndex - 1) * this.lo.Pager.PageSize;
			}
			UltraGridRow rw = lo.Rows[idx];
			// Stops one segment short of the end because the final segment names a cell, not a
			// row.
			for(int j = 1; j < rowPath.Length - 1 && rw != null; j++)
			{
				rw = rw.Rows[int.Parse(rowPath[j])];
			}
			// A GroupByRow gives null instead of having its Cells indexed, so an address that
			// lands on a grouping row resolves to no cell.
			if(rw == null || rw is GroupByRow )
				return null;
			return rw.Cells[int.Parse(rowPath[rowPath.Length - 1])];
		}

		/// <summary>
		/// Returns an instance of UltraGridColumn that represents the column in the grid addressed by the header level
		/// </summary>
		/// <param name="level">Header level address</param>
		/// <returns>An instance of UltraGridColumn representing the column or null if the column does not exist</returns>
		internal UltraGridColumn ResolveColumnLevel(string level)
		{
			// Needs at least two segments, band index then column index, so "0_5" is column 5 of
			// band 0. Extra segments are ignored, and fewer than two makes the array index throw.
			string[] columnPath = level.Split('_');
			return lo.Bands[int.Parse(columnPath[0])].Columns[int.Parse(columnPath[1])];
		}


		/// <summary>
		/// Static and shared by every grid instance; maps a full type name to the case number used
		/// in SetCellValue. It stays null until the first SetCellValue call fills it.
		/// </summary>
		static Hashtable hashDataTypes =  null;

		/// <summary>
		/// Writes posted text into a cell according to its column's DataType and returns false when
		/// the text cannot be converted. Null or empty text, or text equal to the column's resolved
		/// null text, becomes null when the column allows nulls and the type's zero otherwise.
		/// </summary>
		private bool SetCellValue(UltraGridCell cell, string cellValue, System.Globalization.CultureInfo usCulture)
		{
			if(hashDataTypes == null)
			{
				// The table is filled in a local variable and only then assigned to the static
				// field, so the field never refers to a partly filled table.
				Hashtable ht = new Hashtable(32);
    
				ht.Add("System.SByte", 0);
				ht.Add("System.Int16", 1);
				ht.Add("System.Int32", 2);
				ht.Add("System.Int64", 3);
				ht.Add("System.Byte", 4);
				ht.Add("System.UInt16", 5);
				ht.Add("System.UInt32", 6);
				ht.Add("System.UInt64", 7);
				ht.Add("System.Single", 8);
				ht.Add("System.Double", 9);
				ht.Add("System.Decimal", 10);
				ht.Add("System.Boolean", 11);
				ht.Add("System.Char", 12);
				ht.Add("System.DateTime", 13);
				ht.Add("System.Guid", 14);

				hashDataTypes = ht;
			}

			if (cellValue == null)
				cellValue = string.Empty;

			// DataType.ToString() gives the full type name, so System.Int32 selects case 2. Any
			// type not in the table, such as System.String, yields -1 and reaches the default
			// branch.
			object dataTypeIndex = hashDataTypes[cell.Column.DataType.ToString()];
			switch( dataTypeIndex != null ? (int) dataTypeIndex : -1)
			{
				// Each numeric case follows one pattern. A CheckBox column may post "true" or
				// "false" in any letter case, which becomes 1 or 0 of the column type; any other
				// text is parsed with the supplied culture.
				case 0: //typeof(System.SByte) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							// This break leaves the switch, so a checkbox value still passes
							// through the drop-down value-list matching after it.
							cell.Value = (Convert.ToSByte(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						// Empty text and the column's resolved null text are both treated as no
						// value.
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = SByte.Parse("0");
						}
						else
							cell.Value = Convert.ToSByte(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						// Each conversion failure resets the cell to zero and returns false, so
						// the value-list step at the end is skipped for bad input.
						cell.Value = SByte.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = SByte.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = SByte.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = SByte.Parse("0");
						return false;
					}
					break;
				// Follows the SByte pattern. An out-of-range text such as "40000" raises
				// OverflowException, and the cell gets 0.
				case 1:  //typeof(System.Int16) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToInt16(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Int16.Parse("0");
						}
						else
							cell.Value = Convert.ToInt16(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Int16.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Int16.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Int16.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Int16.Parse("0");
						return false;
					}
					break;
				// Same pattern as SByte, converting to Int32.
				case 2:  //typeof(System.Int32) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToInt32(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Int32.Parse("0");
						}
						else
							cell.Value = Convert.ToInt32(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Int32.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Int32.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Int32.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Int32.Parse("0");
						return false;
					}
					break;
				// Same pattern as SByte, converting to Int64.
				case 3:  //typeof(System.Int64) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToInt64(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Int64.Parse("0");
						}
						else
							cell.Value = Convert.ToInt64(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Int64.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Int64.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Int64.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Int64.Parse("0");
						return false;
					}
					break;
				// Same pattern for Byte, so a negative text such as "-1" overflows and the cell
				// becomes 0 with a false result.
				case 4:  //typeof(System.Byte) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToByte(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Byte.Parse("0");
						}
						else
							cell.Value = Convert.ToByte(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Byte.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Byte.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Byte.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Byte.Parse("0");
						return false;
					}
					break;
				// Same pattern as Byte, converting to UInt16.
				case 5:  //typeof(System.UInt16) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToUInt16(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = UInt16.Parse("0");
						}
						else
							cell.Value = Convert.ToUInt16(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = UInt16.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = UInt16.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = UInt16.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = UInt16.Parse("0");
						return false;
					}
					break;
				// Same pattern as Byte, converting to UInt32.
				case 6:  //typeof(System.UInt32) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToUInt32(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = UInt32.Parse("0");
						}
						else
							cell.Value = Convert.ToUInt32(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = UInt32.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = UInt32.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = UInt32.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = UInt32.Parse("0");
						return false;
					}
					break;
				// Same pattern as Byte, converting to UInt64.
				case 7:  //typeof(System.UInt64) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToUInt64(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = UInt64.Parse("0");
						}
						else
							cell.Value = Convert.ToUInt64(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = UInt64.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = UInt64.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = UInt64.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = UInt64.Parse("0");
						return false;
					}
					break;
				// Parses with the supplied culture, so the decimal separator must be that
				// culture's. The zero fallback is parsed from "0.0".
				case 8: //typeof(System.Single) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToSingle(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Single.Parse("0.0");
						}
						else
							cell.Value = Convert.ToSingle(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Single.Parse("0.0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Single.Parse("0.0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Single.Parse("0.0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Single.Parse("0.0");
						return false;
					}
					break;
				// Same pattern as Single, converting to Double.
				case 9:  //typeof(System.Double) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToDouble(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Double.Parse("0.0");
						}
						else
							cell.Value = Convert.ToDouble(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Double.Parse("0.0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Double.Parse("0.0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Double.Parse("0.0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Double.Parse("0.0");
						return false;
					}
					break;
				// Same pattern as SByte, converting to Decimal.
				case 10:  //typeof(System.Decimal) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToDecimal(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Decimal.Parse("0");
						}
						else
							cell.Value = Convert.ToDecimal(cellValue, usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Decimal.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Decimal.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Decimal.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Decimal.Parse("0");
						return false;
					}
					break;
				// Has no checkbox shortcut because Convert.ToBoolean itself accepts "true" and
				// "false" in any letter case. Other text, such as "1", throws FormatException and
				// sets the cell to false.
				case 11:  //typeof(System.Boolean) 
					try  //we really don't want errors to be thrown to the client.  Web UI grid needs to handle errors gracefully
					{
						if (cellValue == null || cellValue.Length == 0  || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = false;	
						}
						else
							cell.Value = Convert.ToBoolean(cellValue, usCulture);
					}
					catch(System.FormatException )
					{
						cell.Value = false;	
						return false;
					}
					catch (System.OverflowException )
					{
						cell.Value = false;	
						return false;
					}
					catch (System.ArgumentException )
					{
						cell.Value = false;
						return false;
					}
					catch (System.InvalidCastException )
					{
						cell.Value = false;
						return false;
					}
					break;			
				// Convert.ToChar on a string needs exactly one character. Text such as "ab" throws
				// FormatException, and the cell becomes the character '0'. The checkbox shortcut
				// yields the character with code 1 or 0.
				case 12:  //typeof(System.Char) 
					if(cell.Column.Type == ColumnType.CheckBox)
					{
						if( cellValue.ToLower().Equals("true") || 
							cellValue.ToLower().Equals("false"))
						{
							cell.Value = (Convert.ToChar(cellValue.ToLower().Equals("true")? 1:0));
							break;
						}
					}
					
					try 
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = '0';
						}
						else
							cell.Value = Convert.ToChar(cellValue,usCulture);
					}
					catch (System.FormatException)
					{
						cell.Value = Char.Parse("0");
						return false;
					}
					catch (System.OverflowException)
					{
						cell.Value = Char.Parse("0");
						return false;
					}
					catch (System.ArgumentException)
					{
						cell.Value = Char.Parse("0");
						return false;
					}
					catch (System.InvalidCastException)
					{
						cell.Value = Char.Parse("0");
						return false;
					}
					break;
				// Catches only FormatException, and on that failure the cell keeps its previous
				// value. Empty text on a non-nullable column becomes DateTime.MinValue.
				case 13: //typeof(System.DateTime)  
					try //we really don't want errors to be thrown to the client.  Web UI grid needs to handle errors gracefully
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = DateTime.MinValue;
						}
						else
							cell.Value = DateTime.Parse(cellValue,usCulture);
					}
					catch (System.FormatException )
					{
						return false;
					}
					break;
				// The text must be in a Guid string format. On FormatException the cell's value is
				// left unchanged, and empty text on a non-nullable column becomes Guid.Empty.
				case 14: //typeof(System.Guid) 
					try //we really don't want errors to be thrown to the client.  Web UI grid needs to handle errors gracefully
					{
						if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
						{
							if(cell.Column.AllowNull)
								cell.Value = null;
							else
								cell.Value = Guid.Empty;
						}
						else
							cell.Value = new Guid(cellValue);
					}
					catch (System.FormatException )
					{
						return false;
					}
					break;
				// Types outside the table are written through Text rather than Value, after
				// ConvertFromBrowserFriendly, and no exceptions are caught here. Empty text on a
				// non-nullable column clears the text.
				default:
					if (cellValue == null || cellValue.Length == 0 || cellValue.Equals(cell.Column.NullTextResolved))
					{
						if(cell.Column.AllowNull)
							cell.Value = null;
						else
							cell.Text = string.Empty;
					}
					else
						cell.Text = cell.Column.ConvertFromBrowserFriendly(cellValue);
					break;

			}

			// For DropDownList columns that have items, replaces the converted value with the
			// first matching item's own DataValue object, so the cell holds the list's instance
			// and type. An item matches when its DataValue string equals the cell's Value string,
			// or, in DataValue display style, the cell's Text. Example: an Int32 cell posted as
			// "3" matches an item whose DataValue prints as "3".
			if(cell.Column.Type == ColumnType.DropDownList && cell.Column.ValueList != null && cell.Column.ValueList.ValueListItems.Count > 0)
			{
				for(int j=0; j< cell.Column.ValueList.ValueListItems.Count; j++)
				{
					if (cell.Column.ValueList.ValueListItems[j].DataValue != null && 
						((cell.Column.ValueList.DisplayStyle == ValueListDisplayStyle.DataValue &&
						cell.Column.ValueList.ValueListItems[j].DataValue.ToString() == cell.Text) ||
						(cell.Value != null && cell.Column.ValueList.ValueListItems[j].DataValue.ToString() == cell.Value.ToString())))
					{
						cell.Value = cell.Column.ValueList.ValueListItems[j].DataValue;
						break;
					}
				}
			}
			// Also reached after a successful DateTime, Guid, Boolean or default conversion.
			return true;
		}


		/// <summary>
		/// Replays posted expand/collapse state. Each child of the first node of _valueXml whose
		/// name appears in the semicolon-separated attrList, such as "ExpandedRows;CollapsedRows",
		/// has its listed rows located and their Expanded flag changed. Nothing happens during a
		/// page change or when no posted XML or list is present.
		/// </summary>
		internal void ApplyPostBackAttribute(string attrList)
		{
			if(_valueXml == null || _valueXml.ChildNodes.Count == 0 || attrList == null || attrList.Length == 0 || bInsidePageChange)
			   return;

			string[] AttributesList = attrList.Split(';');
			XmlNodeList attrs = _valueXml.ChildNodes[0].ChildNodes;

			string[] rowPath;
			int idx;
			UltraGridRow rw;
			for(int i = 0; i < attrs.Count; i++)
			{
				XmlNode child = attrs[i];
				for(int j = 0; j < AttributesList.Length; j++)
				{
					if(child.Name == AttributesList[j])
					{
                        // string.IsInterned returns null for a name that was never interned, and
                        // null falls to default. The literal case labels are interned.
                        switch (string.IsInterned(AttributesList[j]))
                        {
                            case "ExpandedRows":
                                XmlNodeList expandedNodes = child.ChildNodes;
                                for (int k = 0; k < expandedNodes.Count; k++)
                                {
                                    rowPath = ExtractRowPath(expandedNodes[k].Name + (expandedNodes[k].Attributes["level"] != null ? "\u0005" + expandedNodes[k].Attributes["level"].Value : ""));
                                    idx = int.Parse(rowPath[0]);

                                    // The offset here applies only when rows are not managed
                                    // internally and the page index is above 0. Example: page 2
                                    // with PageSize 10 adds 10, and page 1 adds 0.
                                    if (!lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 0)
                                    {
                                        idx += (lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize;
                                    }
                                    rw = lo.Rows[idx];
                                    if(rw != null)
                                    {
                                        // Walks the child indexes and stops at the first missing
                                        // row.
                                        for (int l = 1; l < rowPath.Length; l++)
                                            if ((rw = rw.Rows[int.Parse(rowPath[l])]) == null)
                                                break;

                                        if (rw != null)
                                            if (AttributesList[j].Equals("ExpandedRows"))
                                            {
                                                // Expands only a collapsed row, and only when
                                                // OnExpandRow returns false for it. A true result
                                                // leaves the row collapsed.
                                                if (!rw.Expanded && !OnExpandRow(rw))
                                                    rw.Expanded = true;
                                            }
                                            else
                                            {
                                                if (rw.Expanded && !OnCollapseRow(rw))
                                                    rw.Expanded = false;
                                            }
                                    }                                    
                                }
                                break;
                            // Walks rows the same way as ExpandedRows. The attribute name here is
                            // "CollapsedRows", so the else branch runs and collapses an expanded
                            // row unless OnCollapseRow returns true.
                            case "CollapsedRows":
                                XmlNodeList collapsedNodes = child.ChildNodes;
                                for (int k = 0; k < collapsedNodes.Count; k++)
                                {
                                    rowPath = ExtractRowPath(collapsedNodes[k].Name + (collapsedNodes[k].Attributes["level"] != null ? "\u0005" + collapsedNodes[k].Attributes["level"].Value : ""));
                                    idx = int.Parse(rowPath[0]);

                                    // Uses the same page offset condition as in the ExpandedRows
                                    // branch.
                                    if (!lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 0)
                                    {
                                        idx += (lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize;
                                    }

                                    rw = lo.Rows[idx];

                                    if(rw != null)
                                    {
                                        for (int l = 1; l < rowPath.Length; l++)
                                            if ((rw = rw.Rows[int.Parse(rowPath[l])]) == null)
                                                break;

                                        if (rw != null)
                                            if (AttributesList[j].Equals("ExpandedRows"))
                                            {
                                                if (!rw.Expanded && !OnExpandRow(rw))
                                                    rw.Expanded = true;
                                            }
                                            else
                                            {
                                                if (rw.Expanded && !OnCollapseRow(rw))
                                                    rw.Expanded = false;
                                            }
                                    }                                    
                                }
                                break;
                            default:
                                break;
                        }
					}
				}
			}
		}

		/// <summary>
		/// Searches posted ChangedCells entries for one whose cell belongs to the given column.
		/// With cell null, the first such entry is returned with its value attribute. With a cell
		/// given, that cell's entry only clears the cell argument, and the next entry in the same
		/// column, for any cell, is returned.
		/// </summary>
		internal ChangedCellPair GetChangedPostBackValue(UltraGridColumn column, UltraGridCell cell)
		{
			if(_valueXml == null || _valueXml.ChildNodes.Count == 0 )
				return null;

			XmlNodeList attrs = _valueXml.ChildNodes[0].ChildNodes;

			for(int i = 0; i < attrs.Count; i++)
			{
				XmlNode child = attrs[i];
				switch (string.IsInterned(child.Name))
				{
					case "ChangedCells":
						XmlNodeList changedCells = child.ChildNodes;
						for (int j = 0; j < changedCells.Count; j++)
						{
							string[] rowPath = ExtractRowPath(changedCells[j].Name + (changedCells[j].Attributes["level"] != null ? "\u0005" + changedCells[j].Attributes["level"].Value : ""));
							int idx = int.Parse(rowPath[0]);
							// The posted index is used as it stands, with no page offset.
							UltraGridRow rw = lo.Rows[idx];
							if (rw != null)
							{
								// Stops one segment short because the last segment is the cell
								// index.
								for (int k = 1; k < rowPath.Length - 1; k++)
									if ((rw = rw.Rows[int.Parse(rowPath[k])]) == null)
										break;

								if (rw != null)
								{
									UltraGridCell cel = rw.Cells[int.Parse(rowPath[rowPath.Length - 1])];
									// This break leaves the loop over ChangedCells, so a missing
									// cell ends the scan of all the remaining entries.
									if (cel == null)
										break;

									if (cel.Column == column && (cell == null || cell == cel))
									{
										if (cell != null)
											cell = null;
										else
										{
											// A missing value attribute gives an empty string.
											string value = "";
											if (changedCells[j].Attributes["value"] != null)
												value = changedCells[j].Attributes["value"].Value;
											return new ChangedCellPair(cel, value);
										}
									}
								}
							}
						}

						break;
					default:
						break;
				}
			}
			// Reached when the ChangedCells node is missing or no entry matched the column.
			return null;
	
		}
		#endregion Methods
	}
	#endregion 



}
#endregion
