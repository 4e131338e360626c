/*
 * Builds client-side script for one band of the grid, writing a JavaScript array literal that
 * holds one nested array of settings per column. RenderColumnArray runs through the band's columns
 * in order and emits each entry in several pieces through the shared writer helpers. Those pieces
 * are the scalar settings, the drop-down value list items, the editor and template data, the
 * client-enabled validators, and the styling and footer data. FindControlNearGrid and
 * FindControlOnPage resolve a column's EditorControlID to a control. The search starts at the
 * nearest user control, form or page that contains the grid.
 */
using System;
using System.Text;
using System.Globalization;
using System.Security;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Xml.Schema;


using Infragistics.WebUI.UltraWebGrid;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
    /// <summary>
    /// Render grid fully for DHTML version
    /// </summary>
    internal partial class RenderDHTMLGrid : GridRendererBase
	{
        //--------------------------------------------------
        // RenderColumnArray
        //--------------------------------------------------
        protected override void RenderColumnArray(int bandNo)
        {
            UltraGridBand band;
			int col;
            UltraGridColumn column;
            string style, footerStyle;
            int i;
            string id;
            System.Web.UI.Control c;
			int additionalStyles;
            TemplatedColumn tcolumn;
            bool first;
			int j, k;
            System.Web.UI.WebControls.BaseValidator v;
            string fixedCellStyle;
            // The array is named from the layout name and band number, so each band gets its own
            // global client variable. The JavaScript comment written next lists the field order,
            // which the positional entries below must keep.
            this.iwl("igtbl_" + lo.Name + "_Columns_" + bandNo + " = [");
            this.iwl("// Key, DataType, CellMultiline, Hidden, AllowGroupBy, AllowResize, AllowUpdate, Case, FieldLen, ButtonsDisplayStyle, HeaderClickAction, IsGroupBy, ItemClass, MaskDisplay, MaskInput, Selected, SortIndicator, Nullable, TabStop, NullText, ButtonClass, FooterClass, HeaderClass, SelCellClass, SelHeadClass, Type, ValueList, ValueListClass, EditorControlID, DefaultValue, TemplatedColumn, Validators, CssClass, Style, Width, AllowNull, Wrap, ServerOnly, HeaderClass, ButtonStyle");
            this.indent();
            // The band is looked up by index, so bandNo must be a valid index into lo.Bands.
            band = lo.Bands[bandNo];
            switch (band.GridLinesResolved)
            {
                case UltraGridLines.None: 
                    break;
                case UltraGridLines.Horizontal:
                    break;
                case UltraGridLines.Vertical:
                    break;
                case UltraGridLines.Both:
                    break;
            }
            for (col = 0; col < band.Columns.Count; col++)
            {
                column = band.Columns[col];
                style = this.ResolveStyleString(column, 0);
                footerStyle = this.ResolveColumnFooterStyleString(column, 0);
                footerStyle = this.ResolveColumnFooterStyleString(column, 0);
                // With fixed headers on, a column whose header is not fixed gets an extra
                // generated class on its header and footer. For layout "G", band 0 and column 2,
                // the header gets "G-" + headDivFix + "-0-2", added after a space when the
                // resolved style is not empty.
                if (this.useFixedHeaders == true && column.Header.Fixed == false)
                {
                    style = style + (style == "" ? "" : " ") + lo.Name + "-" + headDivFix + "-" + column.Band.Index + "-" + column.Index;
                    footerStyle = footerStyle + (footerStyle == "" ? "" : " ") + lo.Name + "-" + footDivFix + "-" + column.Band.Index + "-" + column.Index;
                }
				// This builds the first part of the entry. Enum settings are written as their
				// integer values, and booleans as lower-case true or false so they read as script
				// literals. The button, selected-cell and selected-header classes join any
				// CssClass the style sets with a generated layout-band-column class, or stay empty
				// when the column has no such style. The trailing "[" opens the value list items
				// array, which the code below closes.
				string[] val = new string[] { "[", QUOTE, column.ConvertToBrowserFriendly(column.Key, true, true), QUOTE, COMMA, QUOTE, column.ConvertToBrowserFriendly(column.HeaderText, true, true), QUOTE, COMMA, column.DataTypeInt().ToString(), COMMA, ((int)(column.CellMultiline)).ToString(), COMMA, column.Hidden.ToString().ToLower(CultureInfo.CurrentCulture), COMMA, ((int)(column.AllowGroupBy)).ToString(), COMMA, ((int)(column.AllowResize)).ToString(), COMMA, ((int)(column.AllowUpdate)).ToString(), COMMA, ((int)(column.Case)).ToString(), COMMA, column.FieldLen.ToString(), COMMA, ((int)(column.CellButtonDisplay)).ToString(), COMMA, ((int)(column.HeaderClickAction)).ToString(), COMMA, column.IsGroupByColumn.ToString().ToLower(CultureInfo.CurrentCulture), COMMA, QUOTE, column.Format, QUOTE, COMMA, column.Selected.ToString().ToLower(CultureInfo.CurrentCulture), COMMA, ((int)(column.SortIndicator)).ToString(), COMMA, QUOTE, column.NullText, QUOTE, COMMA, QUOTE, column.HasCellButtonStyle ? (((Style)(column.CellButtonStyle)).CssClass != null && ((Style)(column.CellButtonStyle)).CssClass.Length != 0 ? ((Style)(column.CellButtonStyle)).CssClass + " " : "") + lo.Name + DASH + column.Band.Index.ToString() + DASH + column.Index + DASH + cellButtonClassStr : "", QUOTE, COMMA, QUOTE, column.HasSelectedCellStyle ? (((Style)(column.SelectedCellStyleMerged)).CssClass != null && ((Style)(column.SelectedCellStyleMerged)).CssClass.Length != 0 ? ((Style)(column.SelectedCellStyleMerged)).CssClass + " " : "") + lo.Name + DASH + column.Band.Index.ToString() + DASH + column.Index + DASH + selectedColumnItemClassStr : "", QUOTE, COMMA, QUOTE, column.HasSelectedHeaderStyle ? (((Style)(column.SelectedHeaderStyleMerged)).CssClass != null && ((Style)(column.SelectedHeaderStyleMerged)).CssClass.Length != 0 ? ((Style)(column.SelectedHeaderStyleMerged)).CssClass + " " : "") + lo.Name + DASH + column.Band.Index.ToString() + DASH + column.Index + DASH + selectedColumnHeaderClassStr : "", QUOTE, COMMA, ((int)(column.Type)).ToString(), COMMA, QUOTE, column.ValueList.Prompt, QUOTE, COMMA, "[" };
                this.iw(string.Concat(val));
                // Only drop-down list columns write value list items, so other column types get an
                // empty array. Each item is written as a two-element array of value and text, with
                // a comma between items but none after the last one.
                if (column.Type == Infragistics.WebUI.UltraWebGrid.ColumnType.DropDownList)
                {
                    for (i = 0; i < column.ValueList.ValueListItems.Count; i++)
                    {
                        // The value slot prefers DataValue, then falls back to DisplayText, then
                        // to an empty string. Embedded double quotes are escaped with a backslash
                        // so they cannot end the script string.
                        if (column.ValueList.ValueListItems[i].DataValue != null && column.ValueList.ValueListItems[i].DataValue.ToString().Length != 0)
                        {
							string[] val2 = new string[] { "[", QUOTE, column.ValueList.ValueListItems[i].DataValue.ToString().Replace("\"","\\\""), QUOTE, COMMA };
							this.w(string.Concat(val2));
						}
                        else if (column.ValueList.ValueListItems[i].DisplayText != null && column.ValueList.ValueListItems[i].DisplayText.Length != 0)
                        {
							string[] val3 = new string[] { "[", QUOTE, column.ValueList.ValueListItems[i].DisplayText.Replace("\"","\\\""), QUOTE, COMMA };
							this.w(string.Concat(val3));
                        }
                        else
                        {
							string[] val4 = new string[] { "[", QUOTE, "", QUOTE, COMMA };
							this.w(string.Concat(val4));
                        }
                        // The text slot prefers DisplayText unless the list's DisplayStyle is
                        // DataValue, and then falls back to DataValue. For example, DataValue 1
                        // with DisplayText "One" gives ["1","One"], but with DisplayStyle
                        // DataValue it gives ["1","1"].
                        if (column.ValueList.ValueListItems[i].DisplayText != null && column.ValueList.ValueListItems[i].DisplayText.Length != 0 && column.ValueList.DisplayStyle != ValueListDisplayStyle.DataValue)
                        {
							string[] val5 = new string[] { QUOTE, column.ValueList.ValueListItems[i].DisplayText.Replace("\"","\\\""), QUOTE, "]", i == column.ValueList.ValueListItems.Count - 1 ? string.Empty : COMMA };
							this.w(string.Concat(val5));
                        }
                        else if (column.ValueList.ValueListItems[i].DataValue != null && column.ValueList.ValueListItems[i].DataValue.ToString().Length != 0)
                        {
							string[] val6 = new string[] { QUOTE, column.ValueList.ValueListItems[i].DataValue.ToString().Replace("\"","\\\""), QUOTE, "]", i == column.ValueList.ValueListItems.Count - 1 ? string.Empty : COMMA };
							this.w(string.Concat(val6));
                        }
                        else
                        {
							string[] val7 = new string[] { QUOTE, QUOTE, "]", i == column.ValueList.ValueListItems.Count - 1 ? string.Empty : COMMA };
							this.w(string.Concat(val7));
                        }
                    }
                }
                // The id of a bound WebCombo drops colons and turns underscores into "x", so
                // "ctl00_Combo1" becomes "ctl00xCombo1". It stays empty when no combo is bound.
                id = "";
                if (column.ValueList.WebCombo != null)
                {
                    id = column.ValueList.WebCombo.ClientID.Replace(":", "");
                    id = id.Replace("_", "x");
                }
                // An editor control that is not found is ignored without error. A control that is
                // found but does not implement IProvidesEmbeddableEditor throws. A control that
                // cannot edit the column's data type leaves EditorClientID unchanged.
                if (column.EditorControlID != null && column.EditorControlID.Length > 0)
                {
                    c = FindControlNearGrid(lo.Grid, column.EditorControlID);
                    if (c != null)
                    {
                        if (c is Infragistics.WebUI.Shared.IProvidesEmbeddableEditor)
                        {
                            if (((Infragistics.WebUI.Shared.IProvidesEmbeddableEditor)c).CanEditType(Type.GetType(column.DataType)) == true)
                                column.EditorClientID = ((Infragistics.WebUI.Shared.IProvidesEmbeddableEditor)c).EditorClientID;
                        }
                        else
                            throw new Exception(string.Format(SR.GetString("LE_EmbeddableEditorNotIProvideEmbeddableEditor"), column.EditorControlID, column.Id));
                    }
                }
                // Bit flags record which templates the column defines, so one number can carry any
                // mix of header, cell and footer templates.
                additionalStyles = 0;
                if (column is TemplatedColumn)
                {
                    tcolumn = column as TemplatedColumn;
                    if (tcolumn.HeaderTemplate != null)
                        additionalStyles |= (int)TemplatedColumn.TemplateLocation.InHeader;
                    if (tcolumn.CellTemplate != null)
                        additionalStyles |= (int)TemplatedColumn.TemplateLocation.InCell;
                    if (tcolumn.FooterTemplate != null)
                        additionalStyles |= (int)TemplatedColumn.TemplateLocation.InFooter;
                }
				// The editor slot carries EditorClientID only for Custom columns that have one,
				// and the combo id otherwise. With no default value, the null text is written in
				// its place. A DateTime default is formatted with the en-US culture instead of the
				// current culture. The trailing "[" opens the validator list.
				string[] val8 = new string[] { "]", COMMA, QUOTE, this.GetStyleName(column.ValueList.Style, lo.Name + DASH + valueListClassStr + DASH + band.Index.ToString() + DASH + col.ToString()), QUOTE, COMMA, QUOTE, column.Type == Infragistics.WebUI.UltraWebGrid.ColumnType.Custom && column.EditorClientID != null && column.EditorClientID.Length > 0 ? column.EditorClientID : id, QUOTE, COMMA, QUOTE, column.DefaultValue == null ? column.NullTextResolved : column.DefaultValue is System.DateTime ? ((System.DateTime)column.DefaultValue).ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) : column.DefaultValue.ToString(), QUOTE, COMMA, additionalStyles.ToString().ToLower(CultureInfo.CurrentCulture), COMMA, "[" };
                this.w(string.Concat(val8));
                // Here "first" is true once a validator has been written, so a comma goes before
                // every later one.
                first = false;
                // Each validator item of the column is compared against every validator on the
                // page. A page validator is written when its ID matches, its naming container has
                // the same ID as the grid's, and both Enabled and EnableClientScript are true. If
                // several page validators match, each one is written, with colons in its UniqueID
                // replaced by underscores.
                for (j = 0; j < column.Validators.Count; j++)
                {
                    for (k = 0; k < lo.Grid.Page.Validators.Count; k++)
                    {
                        if (lo.Grid.Page.Validators[k] is System.Web.UI.WebControls.BaseValidator)
                        {
                            v = (System.Web.UI.WebControls.BaseValidator)lo.Grid.Page.Validators[k];
                            if (((ValidatorItem)column.Validators[j]).Value == v.ID &&
                                lo.Grid.NamingContainer.ID == v.NamingContainer.ID &&
                                v.Enabled == true &&
                                v.EnableClientScript == true)
                            {
                                if (first)
                                    this.w(COMMA);
                                first = true;
                                this.w(QUOTE + v.UniqueID.Replace(":", "_") + QUOTE);
                            }
                        }
                    }
                }
                // The inline cell style is built from the layout default fixed-cell style and then
                // the band's fixed-cell style, and only for a fixed column under fixed headers.
                // The column's own cell style is added last for every column.
                fixedCellStyle = string.Empty;
                if (lo.UseFixedHeaders && column.Header.Fixed)
                {
                    if (lo.HasFixedCellStyleDefault)
                        fixedCellStyle += this.writeStyles(lo.FixedCellStyleDefault, "");
                    if (column.Band.HasFixedCellStyle)
                        fixedCellStyle += this.writeStyles(column.Band.FixedCellStyle, "");
                }
                if (column.HasCellStyle)
                    fixedCellStyle += this.writeStyles(column.CellStyle, "");
                // IE5 extends height to 100% of table cell height. However IE6 and other browsers
                // don't. Applied workaround.
				string[] val9 = new string[] { "]", COMMA, QUOTE, column.HasCellStyle ? ((Style)(column.CellStyle)).CssClass : "", column.HasCellStyle && ((Style)(column.CellStyle)).CssClass.Length > 0 ? " " : "", (!useFixedHeaders || column.Header.Fixed ? "" : lo.Name + "-" + cellDivFix + "-" + column.Band.Index + "-" + column.Index), QUOTE, COMMA, QUOTE, fixedCellStyle, QUOTE, COMMA, QUOTE, column.WidthResolved.ToString(), QUOTE, COMMA, column.AllowNull.ToString().ToLower(), COMMA, column.HasCellStyle && column.CellStyle.Wrap || column.Band.RowStyleMerged.Wrap ? true.ToString().ToLower() : false.ToString().ToLower(), COMMA, column.ServerOnly.ToString().ToLower(), COMMA, QUOTE, style, QUOTE, COMMA, QUOTE, lo.Browser != BrowserTarget.IE5 || !column.HasCellButtonStyle || ((Style)column.CellButtonStyle).Width.IsEmpty && ((Style)column.CellButtonStyle).Height.IsEmpty ? (((Style)(column.CellButtonStyle)).Width.IsEmpty ? "width:100%;" : "") + (((Style)(column.CellButtonStyle)).Height.IsEmpty ? "height:100%;" : "") : "", QUOTE, COMMA, column.Header.Fixed.ToString().ToLower(), COMMA, QUOTE, footerStyle, QUOTE, COMMA, ((int)(column.Header.FixedHeaderIndicator)).ToString(), COMMA, QUOTE, column.HasFooter && column.Footer.Caption != null && column.Footer.Caption.Length > 0 ? column.Footer.Caption : "", QUOTE, COMMA, QUOTE, ResolveStyleString(column, 1), QUOTE, COMMA, QUOTE, ResolveColumnFooterStyleString(column, 1), QUOTE, COMMA, column.Header.StyleMerged.Wrap.ToString().ToLower(), "]" };
                this.w(string.Concat(val9));
                // Entries are separated by commas with none after the last column, and each one
                // ends its own line.
                if (col < band.Columns.Count - 1) this.w(COMMA);
                this.wl();
            }
            // The indent is undone before the array is closed, so the statement ends at the level
            // where it began.
            this.outdent();
            this.iwl("];");
        } //RenderColumnArray

        //--------------------------------------------------
        // FindControlNearGrid
        //--------------------------------------------------
        internal static System.Web.UI.Control FindControlNearGrid( UltraWebGrid grid, string controlID )
        {
            // The search starts from OriginalParent when an OriginalForm is recorded, and from
            // Parent otherwise.
            System.Web.UI.Control c = null;
            if (grid.OriginalForm != null)
                c = grid.OriginalParent;
            else
                c = grid.Parent;
            // The walk climbs to the nearest user control, HtmlForm or Page. If the grid has none
            // of these above it, null is returned.
            while (c != null && (c is System.Web.UI.UserControl == false && c is System.Web.UI.HtmlControls.HtmlForm == false && c is System.Web.UI.Page == false))
                c = c.Parent;
            if (c != null)
                return FindControlOnPage(c.Controls, controlID, false);
            return null;
        } //FindControlNearGrid

        /// <summary>
        /// This overload always scans into user controls.
        /// </summary>
        internal static System.Web.UI.Control FindControlOnPage(System.Web.UI.ControlCollection controls, string controlID)
        {
            return FindControlOnPage( controls, controlID, true );
        }

		#region Private Methods

        //--------------------------------------------------
        // FindControlOnPage
        //--------------------------------------------------
        internal static System.Web.UI.Control FindControlOnPage(System.Web.UI.ControlCollection controls, string controlID, bool scanUserControls)
        {
			// The search is depth-first in collection order. A control matches on UniqueID or on
			// ID, and the first match found is returned.
			for (int i = 0; i < controls.Count; i++)
			{
				if (controls[ i ].UniqueID == controlID)
				{
					return controls[ i ];
				}
				if (controls[ i ].ID == controlID)
				{
					return controls[ i ];
				}
                // Scan user controls if scanUserControls is true.
                if (!(controls[i] is System.Web.UI.UserControl) || scanUserControls)
                {
                    if (controls[i].Controls != null && controls[i].Controls.Count > 0)
                    {
                        System.Web.UI.Control control = FindControlOnPage(controls[i].Controls, controlID);
                        if (control != null)
                            return control;
                    }
                }
			}

			// Null means no control in the searched tree matched either identifier.
			return null;
        } //FindControlOnPage

        #endregion //Private Methods

    }
}
