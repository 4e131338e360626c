/*
 * Emits the client-side script data that describes each band of the grid: a JavaScript array
 * literal with one positional sub-array of band settings per band, and, through RenderColumnArray,
 * one column array per band. Both emitters use the same band count, which is one in Flat view
 * (only the first band) and the full band collection otherwise. CSS class values are built from
 * the band's own CssClass plus a generated grid- and band-specific class name, and have any
 * "!important" markers stripped before they are quoted into the script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Globalization;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{ 
		/// <summary>
		/// Writes the bands array as a single JavaScript statement, opening with "igtbl_&lt;grid
		/// name&gt;_Bands = [" and closing with "];", one bracketed entry per rendered band.
		/// </summary>
		protected override void RenderBandsArray()
		{
			iwl("igtbl_" + lo.Name + "_Bands = [");
			// This comment line is written into the generated script, not into the C# source, so
			// the page output lists the band fields.
			iwl("// Key, AllowAdd, AllowColSizing, AllowDelete, AllowSort, BandItemClass, BandAltItemClass, AllowUpdate, " +
				"CellClickAction, ColHeadersVisible, ColFootersVisible, CollapseImage, CurrentRowImage, " +

			"DefRowHeight, EditCellClass, Expandable, ExpandImage, FooterClass, GroupByRowClass, GroupCount, " +
				"HeaderClass, HeaderClickAction, Visible, IsGroupped, ExpAreaClass, NonSelHeaderClass, RowLabelClass, " +
				"SelGroupByRowClass, SelHeadClass, SelCellClass, RowSizing, SelectTypeCell, SelectTypeColumn, " +
				"SelectTypeRow, RowSelectors, NullText, RowTemplateName, RowExpandEffects, ColumnMove, ClientSideSort, " +
				"Indentation, RowLabelWidth, DataKeyField");
			// Indents the band entries; the matching outdent() at the end restores the level
			// before the closing "];".
			indent();

			// i is the band index and also feeds the row template name; in Flat view the loop
			// condition evaluates to 1, so only one entry is written.
			int i = 0;
			// iterate through the bands
			while (i < (lo.ViewType == ViewType.Flat ? 1 : lo.Bands.Count))
			{
				//get to the current band
				UltraGridBand band;
				// In Flat view i is always 0 here, so both branches pick the same band; the
				// explicit Bands[0] just makes the Flat case independent of i.
				if (lo.ViewType == ViewType.Flat)
				{
					band = lo.Bands[0];
				}
				else
				{
					band = lo.Bands[i];
				}

				// The group-by column count is only computed in OutlookGroupBy view; in every
				// other view the entry carries 0.
				int groupByCount = 0;
				if (lo.ViewType == ViewType.OutlookGroupBy)
				{
					// calculate number of grouped cols
					for (int k = 0; k < band.Columns.Count; k++)
						if (band.Columns[k].IsGroupByColumn)
							groupByCount++;
				}

				// Writes one band entry whose values are positional, so their order defines the
				// client's field layout. Style classes follow one pattern: when the band has the
				// relevant style, the value is the merged CssClass plus a space (if non-empty)
				// followed by "<grid name>-<band index>-<suffix>"; otherwise an empty string. For
				// a grid named G1, band 2 and row CssClass "x", the item class becomes "x G1-2-"
				// plus itemClassStr. NonSelHeaderClass differs: without a band header style it
				// falls back to the grid's header class without the band index. Booleans are
				// lowercased so the script receives true/false literals. The row effects sub-array
				// is "[]" unless the band has both a row edit template and row expand effects, and
				// client sorting is reported true only when sorting resolves to OnClient and
				// allowClientSort is set. An empty DefaultRowHeight is replaced by the layout's
				// RowHeightDefault, and a null DataKeyField is written as an empty string.
				iw(
					"[" 
					+ GridRendererBase.QUOTE + band.Key + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ (int)band.AllowAdd + GridRendererBase.COMMA
					+ (int)band.AllowColSizing + GridRendererBase.COMMA
					+ (int)band.AllowDelete + GridRendererBase.COMMA
					+ (int)band.AllowSorting + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasRowStyle ||(band.Layout.RowStyleDefault.IsEmpty(true) == false && band.GridLines != UltraGridLines.None) ? 
							((band.RowStyleMerged.CssClass.Length == 0) 
								? "" 
								: band.RowStyleMerged.CssClass + " ") 
							+ lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ itemClassStr
							: "") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasRowAlternateStyle ||(band.Layout.HasRowAlternateStyleDefault && band.GridLines != UltraGridLines.None) 
							? 
							(band.RowAlternateStyleMerged.CssClass != null && band.RowAlternateStyleMerged.CssClass.Length != 0
								? band.RowAlternateStyleMerged.CssClass + " " 
								: "")
							+ lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ altItemClassStr
							: "")+
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ (int)band.AllowUpdate + GridRendererBase.COMMA
					+ (int)band.CellClickAction + GridRendererBase.COMMA
					+ (int)band.ColHeadersVisibleResolved + GridRendererBase.COMMA
					+ (int)band.ColFootersVisibleResolved + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.CollapseImageResolved + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.CurrentRowImageResolved + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.CurrentEditRowImageResolved + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + (band.DefaultRowHeight == System.Web.UI.WebControls.Unit.Empty ? lo.RowHeightDefault : band.DefaultRowHeight).ToString() + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasEditCellStyle ? 
							(band.EditCellStyle.CssClass != null && band.EditCellStyle.CssClass.Length != 0 
								? band.EditCellStyle.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ editCellClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ (int)band.Expandable + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.ExpandImageResolved + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasFooterStyle || band.HasHeaderStyle ?
							(band.FooterStyleMerged.CssClass != null && band.FooterStyleMerged.CssClass.Length != 0
								? band.FooterStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ footerClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasGroupByRowStyle ?
							(band.GroupByRowStyleMerged.CssClass != null && band.GroupByRowStyleMerged.CssClass.Length != 0
								? band.GroupByRowStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ groupByRowClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ groupByCount + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasHeaderStyle ?
							(band.HeaderStyleMerged.CssClass != null && band.HeaderStyleMerged.CssClass.Length != 0
								? band.HeaderStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ headerClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ (int)band.HeaderClickAction + GridRendererBase.COMMA
					+ (!band.Hidden).ToString().ToLower(CultureInfo.CurrentCulture) + GridRendererBase.COMMA
					+ band.IsGrouped().ToString().ToLower(CultureInfo.CurrentCulture) + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasHeaderStyle || band.HasRowExpAreaStyle ?
							(band.RowExpAreaStyleMerged.CssClass != null && band.RowExpAreaStyleMerged.CssClass.Length != 0
								? band.RowExpAreaStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ expAreaClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(!band.HasHeaderStyle 
							? ((lo.HeaderStyleMerged.CssClass.Length != 0
								? lo.HeaderStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ headerClassStr)
							: ((band.HeaderStyleMerged.CssClass != null && band.HeaderStyleMerged.CssClass.Length != 0
								? band.HeaderStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ headerClassStr))+
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasRowSelectorStyle || band.HasHeaderStyle? 
							(band.RowSelectorStyleMerged.CssClass != null && band.RowSelectorStyleMerged.CssClass.Length != 0
								? band.RowSelectorStyleMerged.CssClass + " " 
								: "") +
							lo.Name + GridRendererBase.DASH
							+ band.Index + GridRendererBase.DASH
							+ rowLabelClassStr
							:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasSelectedGroupByRowStyle ?
							(band.SelectedGroupByRowStyleMerged.CssClass != null && band.SelectedGroupByRowStyleMerged.CssClass.Length != 0
								? band.SelectedGroupByRowStyleMerged.CssClass + " " 
								: "") +
								lo.Name + GridRendererBase.DASH
								+ band.Index + GridRendererBase.DASH
								+ selectedGroupByRowClassStr
								:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasSelectedHeaderStyle ?
							(band.SelectedHeaderStyleMerged.CssClass != null && band.SelectedHeaderStyleMerged.CssClass.Length != 0
								? band.SelectedHeaderStyleMerged.CssClass + " " 
								: "") +
								lo.Name + GridRendererBase.DASH
								+ band.Index + GridRendererBase.DASH
								+ selectedHeaderClassStr
								:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + this.RemoveStyleImportantFromJavaScriptString(band.HasSelectedRowStyle ?
							(band.SelectedRowStyleMerged.CssClass != null && band.SelectedRowStyleMerged.CssClass.Length != 0
								? band.SelectedRowStyleMerged.CssClass + " " 
								: "") +
								lo.Name + GridRendererBase.DASH
								+ band.Index + GridRendererBase.DASH
								+ selectedItemClassStr
								:"") +
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ (int)band.RowSizing + GridRendererBase.COMMA
					+ (int)band.SelectTypeCell + GridRendererBase.COMMA
					+ (int)band.SelectTypeCol + GridRendererBase.COMMA
					+ (int)band.SelectTypeRow + GridRendererBase.COMMA
					+ (int)band.RowSelectors + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.NullText + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + (band.RowEditTemplate == null ? "" : 
							lo.Name + "_rowtempl_" + i ) + 
					GridRendererBase.QUOTE + GridRendererBase.COMMA
					// start row effects
					+"[" + (band.RowEditTemplate == null || !band.HasRowExpandEffects ? "" : 
							band.RowExpandEffects.Delay + GridRendererBase.COMMA +
							band.RowExpandEffects.Duration + GridRendererBase.COMMA +
							band.RowExpandEffects.Opacity + GridRendererBase.COMMA +
							"\"#" + this.tohex(band.RowExpandEffects.ShadowColor.ToArgb())  + GridRendererBase.QUOTE  + GridRendererBase.COMMA +
							band.RowExpandEffects.ShadowWidth + GridRendererBase.COMMA +
							GridRendererBase.QUOTE + band.RowExpandEffects.Type.ToString() + "\""
						) + "]" + GridRendererBase.COMMA
					// end row effects
					+ (int)band.AllowColumnMovingResolved + GridRendererBase.COMMA
					+ ((band.AllowSortingResolved == AllowSorting.OnClient && allowClientSort).ToString()).ToLower(CultureInfo.CurrentCulture) + GridRendererBase.COMMA
					+ band.IndentationResolved + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + band.RowSelectorStyleMerged.Width.ToString() + GridRendererBase.QUOTE + GridRendererBase.COMMA
					+ GridRendererBase.QUOTE + (band.DataKeyField == null ? "" : band.DataKeyField ) + GridRendererBase.QUOTE   + GridRendererBase.COMMA +
					(int)band.FixedHeaderIndicator
					+ "]");
        
					// Adds a comma after every entry except the last, using the same count as the
					// loop, so the array literal has no trailing comma.
					if (i < (lo.ViewType == ViewType.Flat ? 1 : lo.Bands.Count) - 1)
						w(GridRendererBase.COMMA);
					// Each band entry ends its own output line whether or not a comma was written.
					wl();
					i++;
			}
			// Restores the indentation raised before the entries so the closing "];" lines up with
			// the opening statement.
			outdent();
			iwl("];");
		}

		/// <summary>
		/// Writes one column array per band by calling RenderColumnArray with each band index,
		/// using the same Flat-view rule as the bands array so both cover the same bands.
		/// </summary>
		protected override void RenderColumnsArrays()
		{
			// In Flat view the loop runs once with index 0; otherwise it runs once per band in
			// lo.Bands, in collection order.
			int i = 0;
			// iterate through the bands
			while (i < (lo.ViewType == ViewType.Flat ? 1 : lo.Bands.Count))
			{
				RenderColumnArray(i);
				i++;
			}
		}

		/// <summary>
		/// Removes the CSS "!important" markers from a string that goes into a client-side JavaScript string.
		/// </summary>
		private string RemoveStyleImportantFromJavaScriptString(string s)
		{
			// Strings without '!' cannot contain the marker and are returned unchanged, which also
			// passes null through instead of handing it to Regex.Replace.
			if (s == null || s.IndexOf('!') < 0)
				return s;
			// The pattern takes optional whitespace before and after the '!' and ignores case, so
			// "red ! IMPORTANT" becomes "red" and "a !important b" becomes "a b".
			return System.Text.RegularExpressions.Regex.Replace(s, @"\s*!\s*important", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
	}
}
