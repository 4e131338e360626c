/*
 * Writes one line of client script that declares the JavaScript array igtbl_<grid name>_GridProps,
 * holding the grid layout's defaults, CSS class names, pager state, image URLs, activation border
 * settings, culture separators and client identifiers. RenderGridPropertiesArray first walks every
 * band and column. It works out the value sent as the group count, and it turns off the shared
 * allowClientSort flag when any column merges cells. It then emits a JavaScript comment line
 * naming the fields, followed by the array itself. The array's values are read by position, so the
 * order in which they are joined is what the client script depends on.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Security.Permissions;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// Changes allowClientSort as a side effect before writing, so any code that reads that
		/// flag later sees the result of the merge-cell check.
		/// </summary>
		protected override void RenderGridPropertiesArray()
		{
			// Sent in the slot that follows the group-by row class, which the header line names
			// GroupCount. It stays 0 unless the view type is OutlookGroupBy.
			int iHasMergeTotals = 0;
			if (lo.ViewType == ViewType.OutlookGroupBy)
			{
				// Counts every group-by column across all bands, plus possibly one extra for each
				// band label, depending on ShowBandLabels. Example with three bands holding 2, 0
				// and 1 group-by columns: Default gives 3, 3, then 4, because the last band gets
				// no label; All gives 3, 4, then 6.
				for (int i = 0; i < lo.Bands.Count; i++)
				{
					// Snapshot of the running total, used to tell whether this band added any
					// group-by columns.
					int hasMergeTotalsPrev = iHasMergeTotals;
					for (int j = 0; j < lo.Bands[i].Columns.Count; j++)
					{
						if (lo.Bands[i].Columns[j].IsGroupByColumn )
							iHasMergeTotals++;
							
						// In this branch the loop does not stop early, because it still has to
						// count the remaining group-by columns.
						if (lo.Bands[i].Columns[j].MergeCells )
							allowClientSort = false;
					}
					// All adds a label for every band, even one with no group-by columns.
					if (lo.GroupByBox.ShowBandLabels == ShowBandLabels.All)
						iHasMergeTotals++;
					else if (lo.GroupByBox.ShowBandLabels == ShowBandLabels.AllWithGroupByColumnsOnly)
					{
						// Adds a label only when this band added at least one group-by column.
						if ( iHasMergeTotals != hasMergeTotalsPrev )
							iHasMergeTotals++;
					}
					else if (lo.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly ||
						lo.GroupByBox.ShowBandLabels == ShowBandLabels.Default )
					{
						// Same as above, but the last band never gets a label.
						if (iHasMergeTotals != hasMergeTotalsPrev && 
							i < lo.Bands.Count - 1 )
							iHasMergeTotals++;
					}
				}

			}
			else
			{
				// Both loop conditions test allowClientSort, so the scan stops at the first merged
				// column once the flag is false.
				for (int i = 0; i < lo.Bands.Count&& allowClientSort; i++)
					for (int j = 0; j < lo.Bands[i].Columns.Count && allowClientSort; j++)
					{
						if (lo.Bands[i].Columns[j].MergeCells )
							allowClientSort = false;

					}
				
			}
			// Emitted as a JavaScript comment that names the leading array slots in order, as a
			// reading aid for the generated script.
			iwl("// AddNewBoxVisible, AddNewBoxView, AllowAddNew, AllowColSizing, AllowDelete, " +
				"AllowSort, ItemClass, AltItemClass, AllowUpdate, CellClickAction, EditCellClass, " +
				"Expandable, FooterClass, GroupByRowClass, GroupCount, HeaderClass, " +
				"HeaderClickAction, Indentation, NullText, ExpAreaClass, RowLabelClass, " +
				"SelGroupByRowClass, SelHeadClass, SelCellClass, " +
				"RowSizing, SelectTypeCell, SelectTypeColumn, " +
				"SelectTypeRow, ShowBandLabels, ViewType, AllowPaging, PageCount, CurrentPageIndex, " +
				"PageSize, ImageDirectory, CollapseRowImage, ExpandRowImage, CurrentRowImage, NewRowImage, " +
				"BlankImage, ActiveRect, CultureInfo, RowSelectors, UniqueID, StationaryMargins, " +
				"LoadOnDemand, RowLabelBlankImage, EIRM, TabDirection, ClientID, DefaultCentury");
			
			// Booleans are lowered to JavaScript literals, enums are cast to their integer values,
			// and strings are wrapped in QUOTE. The alternate-row and edit-cell classes are empty
			// unless a style default exists; otherwise they are that style's CssClass plus a
			// space, then the generated name. Activation border data is a nested array. Culture
			// separators are joined as "group|decimal". StationaryMargins is sent only for IE5,
			// IE6 or uplevel Netscape, and is 0 otherwise. A row label image left at
			// ig_tblBlank.gif is sent as an empty string. The array ends with a trailing comma
			// before its closing bracket.
			iwl( "igtbl_" + lo.Name + "_GridProps = [" + 
				addNewIncl.ToString().ToLower(CultureInfo.CurrentCulture) + COMMA + 
				(int)lo.AddNewBox.View + COMMA + 
				(int)lo.AllowAddNewDefault + COMMA +
				
				(int)lo.AllowColSizingDefault + COMMA +
				(int)lo.AllowDeleteDefault + COMMA +
				
				(int)lo.AllowSortingDefault + COMMA + QUOTE + 
				GetStyleName(lo.RowStyleMerged, lo.Name + DASH + itemClassStr) + QUOTE + COMMA + QUOTE +
				(!lo.HasRowAlternateStyleDefault ? "" : (((System.Web.UI.WebControls.Style)lo.RowAlternateStyleMerged).CssClass != null && ((System.Web.UI.WebControls.Style)lo.RowAlternateStyleMerged).CssClass.Length != 0 ? ((System.Web.UI.WebControls.Style)lo.RowAlternateStyleMerged).CssClass + " " : "") + lo.Name + DASH + altItemClassStr) + QUOTE + COMMA +
				(int)lo.AllowUpdateDefault + COMMA +
				(int)lo.CellClickActionDefault + COMMA + QUOTE +
				(!lo.HasEditCellStyleDefault ? "" : (((System.Web.UI.WebControls.Style)lo.EditCellStyleDefault).CssClass != null && ((System.Web.UI.WebControls.Style)lo.EditCellStyleDefault).CssClass.Length != 0 ? ((System.Web.UI.WebControls.Style)lo.EditCellStyleDefault).CssClass + " " : "") + lo.Name + DASH + editCellClassStr) + QUOTE + COMMA +
				(int)lo.ExpandableDefault + COMMA + QUOTE +
				GetStyleName(lo.FooterStyleMerged, lo.Name + DASH + footerClassStr) + QUOTE + COMMA + QUOTE +
				GetStyleName(lo.GroupByRowStyleMerged, lo.Name + DASH + groupByRowClassStr) + QUOTE + COMMA +
				iHasMergeTotals + COMMA + QUOTE +
				
				GetStyleName(lo.HeaderStyleMerged, lo.Name + DASH + headerClassStr) + QUOTE + COMMA +
				(int)lo.HeaderClickActionDefault + COMMA +
				lo.IndentationDefault + COMMA + QUOTE +
				lo.NullTextDefault + QUOTE + COMMA + QUOTE +
				
				GetStyleName(lo.RowExpAreaStyleMerged, lo.Name + DASH + expAreaClassStr) + QUOTE + COMMA + QUOTE +
				
				GetStyleName(lo.RowSelectorStyleMerged, lo.Name + DASH + rowLabelClassStr) + QUOTE + COMMA + QUOTE +
				GetStyleName(lo.SelectedGroupByRowStyleMerged, lo.Name + DASH + selectedGroupByRowClassStr) + QUOTE + COMMA + QUOTE +
				GetStyleName(lo.SelectedHeaderStyleMerged, lo.Name + DASH + selectedHeaderClassStr) + QUOTE + COMMA + QUOTE +
				GetStyleName(lo.SelectedRowStyleMerged, lo.Name + DASH + selectedItemClassStr) + QUOTE + COMMA +
				(int)lo.RowSizingDefault + COMMA +
				(int)lo.SelectTypeCellDefault + COMMA +
				(int)lo.SelectTypeColDefault + COMMA +
				(int)lo.SelectTypeRowDefault + COMMA +
				(int)lo.GroupByBox.ShowBandLabels + COMMA +
				(int)lo.ViewType + COMMA +
				// Pager
				lo.Pager.AllowPaging.ToString().ToLower(CultureInfo.CurrentCulture) + COMMA +
				lo.Pager.PageCount + COMMA +
				lo.Pager.CurrentPageIndex + COMMA +
				lo.Pager.PageSize + COMMA +
				// end Pager
				QUOTE +
				lo.ImageUrls.CollapseImageResolved + QUOTE + COMMA + QUOTE +
				lo.ImageUrls.ExpandImageResolved + QUOTE + COMMA + QUOTE +
				lo.ImageUrls.CurrentRowImageResolved + QUOTE + COMMA + QUOTE +
				lo.ImageUrls.CurrentEditRowImageResolved + QUOTE + COMMA + QUOTE +
				lo.ImageUrls.NewRowImageResolved + QUOTE + COMMA + QUOTE + 
				lo.ImageUrls.BlankImageResolved + QUOTE + COMMA + QUOTE + 
				lo.ImageUrls.SortAscendingResolved + QUOTE + COMMA + QUOTE +
				lo.ImageUrls.SortDescendingResolved + QUOTE + COMMA + "[" +
				lo.ActivationObject.AllowActivation.ToString().ToLower(CultureInfo.CurrentCulture) + COMMA + QUOTE +
				"#" + ColorUtils.CreateRGBString( lo.ActivationObject.BorderColor, true ) + QUOTE + COMMA + QUOTE +
				(lo.ActivationObject.BorderStyle != BorderStyle.NotSet ? lo.ActivationObject.BorderStyle.ToString() : "") + QUOTE + COMMA + QUOTE + 
				lo.ActivationObject.BorderWidth.ToString() + QUOTE + COMMA + "[" + QUOTE +
 				(!lo.ActivationObject.BorderDetails.ColorLeft.IsEmpty ? "#" + ColorUtils.CreateRGBString( lo.ActivationObject.BorderDetails.ColorLeft, true ) : "") + QUOTE + COMMA + QUOTE +
				(!lo.ActivationObject.BorderDetails.ColorTop.IsEmpty ? "#" + ColorUtils.CreateRGBString( lo.ActivationObject.BorderDetails.ColorTop, true ) : "") + QUOTE + COMMA + QUOTE +
				(!lo.ActivationObject.BorderDetails.ColorRight.IsEmpty ? "#" + ColorUtils.CreateRGBString( lo.ActivationObject.BorderDetails.ColorRight, true ) : "") + QUOTE + COMMA + QUOTE +
				(!lo.ActivationObject.BorderDetails.ColorBottom.IsEmpty ? "#" + ColorUtils.CreateRGBString( lo.ActivationObject.BorderDetails.ColorBottom, true ) : "") + QUOTE + COMMA + QUOTE +
				(lo.ActivationObject.BorderDetails.StyleLeft != BorderStyle.NotSet ? lo.ActivationObject.BorderDetails.StyleLeft.ToString() : "") + QUOTE + COMMA + QUOTE +
				(lo.ActivationObject.BorderDetails.StyleTop != BorderStyle.NotSet ? lo.ActivationObject.BorderDetails.StyleTop.ToString() : "") + QUOTE + COMMA + QUOTE +
				(lo.ActivationObject.BorderDetails.StyleRight != BorderStyle.NotSet ? lo.ActivationObject.BorderDetails.StyleRight.ToString() : "") + QUOTE + COMMA + QUOTE +
				(lo.ActivationObject.BorderDetails.StyleBottom != BorderStyle.NotSet ? lo.ActivationObject.BorderDetails.StyleBottom.ToString() : "") + QUOTE + COMMA + QUOTE +
				lo.ActivationObject.BorderDetails.WidthLeft.ToString() + QUOTE + COMMA + QUOTE +
				lo.ActivationObject.BorderDetails.WidthTop.ToString() + QUOTE + COMMA + QUOTE +
				lo.ActivationObject.BorderDetails.WidthRight.ToString() + QUOTE + COMMA + QUOTE +
				lo.ActivationObject.BorderDetails.WidthBottom.ToString() + QUOTE +
				"]" +
				"]" + COMMA + QUOTE +
				CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator +
				"|" + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + 
				QUOTE + COMMA +
				(int)lo.RowSelectorsDefault + COMMA +
				QUOTE + ((Control)lo.Grid).UniqueID + QUOTE + COMMA + 
				(lo.Browser ==BrowserTarget.IE6 || lo.Browser ==BrowserTarget.IE5 ||  lo.IsNetscapeUpLevelBrowser() ? (int)lo.StationaryMargins : 0 ) + COMMA +
				(int)lo.LoadOnDemand + COMMA +
				QUOTE + ( lo.ImageUrls.RowLabelBlankImage == "ig_tblBlank.gif" ? "" : lo.ImageUrls.RowLabelBlankImageResolved) + QUOTE + COMMA +
				lo.EnableInternalRowsManagement.ToString().ToLower(CultureInfo.CurrentCulture) + COMMA +
				(int)lo.TabDirection+ COMMA +
				QUOTE + ((Control)lo.Grid).ClientID + QUOTE + COMMA +
				lo.DefaultCentury + COMMA + 
				useFixedHeaders.ToString().ToLower() + COMMA +
				(int)lo.FixedHeaderIndicatorDefault + COMMA +
				QUOTE + lo.ImageUrls.FixedHeaderOnImageResolved + QUOTE + COMMA + 
				QUOTE + lo.ImageUrls.FixedHeaderOffImageResolved + QUOTE + COMMA +
				(int)lo.FixedColumnScrollType + COMMA +
				(int)lo.TableLayout + COMMA +
				"];" );

		
		}
	
	}
}
