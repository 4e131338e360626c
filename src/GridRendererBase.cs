/*
 * Abstract base for the grid's HTML renderers: it holds the layout, its browser target and shared
 * class-name tokens, declares empty virtual hooks that concrete renderers override for each part
 * of the output (frame, group-by and add-new boxes, headers, rows, cells, footers, script arrays,
 * CSS classes), and supplies shared helpers for writing markup and CSS text. Output goes through
 * the RendererBase write methods. The s-prefixed wrappers add line breaks and indentation only
 * when the layout is neither Netscape nor compact rendering, and fall back to plain writes
 * otherwise. The style helpers turn a GridItemStyle into CSS declaration strings, most of them
 * assembled in one reusable StringBuilder.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Drawing;
	using System.Resources;
	using System.Globalization;
	
	/// <summary>
	/// GridRendererBase base class.
	/// </summary>
	internal abstract class GridRendererBase : Infragistics.WebUI.Shared.RendererBase
	{
		/// <summary>
		/// Abbreviated class-name tokens available to derived renderers; this class declares them
		/// but never reads them itself.
		/// </summary>
		protected const string itemClassStr = "ic";
		protected const string selectedItemClassStr = "sic";
		protected const string selectedColumnItemClassStr = "scic";
		protected const string altItemClassStr = "aic";
		protected const string expAreaClassStr = "eac";
		protected const string groupByRowClassStr = "grc";
		protected const string selectedGroupByRowClassStr = "sgrc";
		protected const string groupByBoxBandLabelClassStr = "gblc";
		protected const string addNewBoxButtonClassStr = "anbc";
		protected const string headerClassStr = "hc";
		protected const string selectedHeaderClassStr = "shc";
		protected 	const string selectedColumnHeaderClassStr = "schc";
		protected const string footerClassStr = "fc";
		protected const string rowLabelClassStr = "rlc";
		protected const string editCellClassStr = "ecc";
		protected const string calcErrorClassStr = "cec";
		protected const string footerErrorClassStr = "fec";
		protected const string valueListClassStr = "vlc";
		protected const string cellButtonClassStr = "cbc";
		protected const string fixedCellClassStr = "fcc";
		protected const string fixedHeaderClassStr = "fhc";
		protected const string fixedFooterClassStr = "ffc";
		
		/// <summary>
		/// Further short tokens for derived renderers, likewise not read anywhere in this class.
		/// </summary>
		protected const string cellDivScr = "cds";
		protected const string cellDivFix = "cdf";
		protected const string headDivFix = "hdf";
		protected const string footDivFix = "fdf";
		
		/// <summary>
		/// Copied from the layout once in the constructor, so later changes to lo.Browser are not
		/// seen here.
		/// </summary>
		protected BrowserTarget browser;
		/// <summary>
		/// Starts null and is never assigned in this class.
		/// </summary>
		protected UltraGridBand currentBand = null;
		/// <summary>
		/// Set by PreBuildID to the layout name wrapped in single quotes; it stays null until that
		/// method runs.
		/// </summary>
		protected string preID= null;

		/// <summary>
		/// Static and shared by every renderer instance.
		/// </summary>
		protected internal static string COMMA = ",";
		protected internal static string QUOTE = "\"";
		protected internal static string DASH = "-";


		/// <summary>
		/// Layout that supplies the browser target, the Netscape and compact-rendering checks that
		/// drive every s-prefixed writer, and the grid that backs addNewIncl.
		/// </summary>
		protected UltraGridLayout lo = null;
		
		/// <summary>
		/// Fixed at 30 slots, so only indexes 0 through 29 are valid; nothing in this class reads
		/// or writes it.
		/// </summary>
		public int[] levelCounters = new int[30];

		/// <summary>
		/// The internal variable for designtime state.
		/// </summary>
		private bool designTime = false;
				
		/// <summary>
		/// Scratch buffer reused by the instance concat; every call clears it first.
		/// </summary>
		protected internal System.Text.StringBuilder sbConcat = new System.Text.StringBuilder ();		

		/// <summary>
		/// The layout must not be null, because its Browser is read immediately.
		/// </summary>
		public GridRendererBase(UltraGridLayout lo)
		{
			this.lo = lo;
			this.browser = lo.Browser;
			
		}
		/// <summary>
		/// Stores a flag for derived renderers; nothing in this class reads it.
		/// </summary>
		internal bool DesignTime
		{
			get{ return designTime;}
			set{ designTime = value; }
		}

		/// <summary>
		/// The default returns null, so a caller gets script text only from an override.
		/// </summary>
		public virtual string RenderGeneralJavaScript( System.Web.UI.Page page ) { return null; }
		public virtual void RenderSpecificJavaScript()
		{
		}

		protected virtual void PreBuildAll()
		{}

		/// <summary>
		/// For a layout named UltraWebGrid1, preID becomes 'UltraWebGrid1', quotes included.
		/// </summary>
		protected void PreBuildID()
		{
			this.preID = this.concat ("'",  this.lo.Name, "'");
		}
		/// <summary>
		/// This and the following Render methods are empty hooks. EmitNoDataMessage calls
		/// RenderTableFrameStyle between the opening div text and its closing '&gt;', so an
		/// override of that hook writes attributes at that point.
		/// </summary>
		protected virtual void RenderTableFrame()
		{
		}
		protected virtual void RenderTableFrameStyle()
		{
		}
		protected virtual void RenderRowEditTemplates()
		{
		}
		protected virtual void RenderHeadingArea()	
		{		}
		protected virtual void RenderStatusLineArea()	
		{		}
		protected virtual void RenderTableDiv()
		{		}
		protected virtual void RenderGroupByBox()	
		{		}
		protected virtual void RenderGroupByBoxItemColumn(UltraGridBand band, UltraGridColumn column)
		{		}
		protected virtual void RenderGroupByBoxItemBand(UltraGridBand band)
		{		}
		protected virtual void RenderAddNewBox()	
		{	}
		protected virtual void RenderAddNewBoxItemBand(UltraGridBand band, string stStr)	
		{		}
		protected virtual void RenderAddNewBoxItemBandStyleClass()	
		{}
		protected virtual void RenderTable(RowsCollection rows)
		{ }
		protected virtual void RenderTableData(RowsCollection rows)	
		{ }
		protected virtual void RenderTableEvent()
		{}
		protected virtual void RenderGroupByHeader()
		{}
		protected virtual void RenderRowPreArea(UltraGridRow row)
		{}
		protected virtual void RenderRowLabel(UltraGridRow row)
		{}
		protected virtual void RenderRowExpAreaStyleClass()
		{}
		protected virtual void RenderRowExpAreaBandStyleClass(UltraGridBand band)
		{}
		protected virtual void RenderRowLabelStyleClass(UltraGridRow row)
		{}
		protected virtual void RenderRowData(UltraGridRow row)
		{}
		protected virtual void RenderRowGroupBy(GroupByRow row, int width)
		{}
		protected virtual void RenderRowEvent(UltraGridRow row)
		{}
		protected virtual void RenderHiddenRow(UltraGridRow row)
		{}
		/// <summary>
		/// The Resolve defaults return null, so code that calls them without an override receives
		/// null rather than a style or a string.
		/// </summary>
		protected virtual string ResolveStyleString(object obj)
		{return null;}
		protected virtual GridItemStyle ResolveStyle(object obj)
		{return null;}
		protected virtual string ResolveColumnFooterStyleString(UltraGridColumn column)
		{return null;}
		protected virtual GridItemStyle ResolveColumnFooterStyle(UltraGridColumn column)
		{return null;}
		protected virtual string ResolveRowLabelStyleString(UltraGridRow row)
		{return null;}
		protected virtual GridItemStyle ResolveRowLabelStyle(UltraGridRow row)
		{return null;}
		protected virtual void RenderColumnsHeaders(RowsCollection rows)
		{}
		protected virtual void RenderColumnHeader(UltraGridColumn column)
		{}
		protected virtual void RenderColumnHeaderPreArea(UltraGridColumn column)
		{}
		protected virtual void RenderColumnHeaderBeforeText(UltraGridColumn column)
		{}
		protected virtual void RenderColumnHeaderAfterText(UltraGridColumn column)
		{}
		protected virtual void RenderColumnNonSelHeaderStyleClass()
		{}
		protected virtual void RenderColumnNonSelHeaderBandStyleClass(UltraGridBand band)
		{}
		protected virtual void RenderColumnsFooters(RowsCollection rows)	
		{}
		protected virtual void RenderColumnFooter(RowsCollection rows, UltraGridColumn column)
		{}
		protected virtual void RenderColumnFooterPreArea(RowsCollection rows, UltraGridColumn column)
		{}
		protected virtual void RenderColumnFooterBeforeText(RowsCollection rows, UltraGridColumn column)
		{}
		protected virtual void RenderColumnFooterAfterText(RowsCollection rows, UltraGridColumn column)
		{}
		protected virtual void RenderColumnFooterStyleClass(UltraGridColumn column)
		{}
		protected virtual void RenderColumnNonSelFooterStyleClass()
		{}
		protected virtual void RenderColumnNonSelFooterBandStyleClass(UltraGridBand band)
		{}
		protected virtual void RenderHeaderStationary()
		{}
		protected virtual void RenderFooterStationary()
		{}
		protected virtual void RenderCell(UltraGridRow row, UltraGridColumn column)
		{}
		protected virtual void RenderCellText(UltraGridCell cell)
		{}
		protected virtual void RenderCellPreArea(UltraGridRow row, UltraGridColumn column)
		{}
		protected virtual void RenderCellBeforeText(UltraGridCell cell)
		{}
		protected virtual void RenderCellAfterText(UltraGridCell cell)
		{}
		protected virtual void RenderGroupByRowStyleClass(UltraGridRow row)
		{}
		protected virtual void RenderSelectedGroupByRowStyleClass(UltraGridBand band)
		{}
		protected virtual void RenderGroupByBoxItemColumnStyleClass()
		{}
		protected virtual void RenderGroupByBoxBandLabelStyleClass()
		{}
		protected virtual void RenderFormulaErrorStyleClass(UltraGridColumn column)
		{}
		protected virtual void RenderBandsArray()	
		{}
		protected virtual void RenderColumnsArrays()
		{}
		protected virtual void RenderColumnArray(int bandNo)
		{}
		protected virtual void RenderGridPropertiesArray()	
		{}
		/// <summary>
		/// COLORING ADDITION - CORE.
		/// Renders the CoreProperties array 
		/// </summary>
		protected virtual string  RenderGridAddnlPropertiesArray()	
		{ 
			// The default produces no properties array text.
			return null; 
		}
		protected virtual void RenderClientSideEventsArray()	
		{}
		protected virtual void RenderPostJavaScript()	
		{}
		protected virtual void RenderPostJavaScriptFinal(System.Text.StringBuilder outputString)	
		{}
		protected virtual void RenderCSSClasses()
		{}
		protected virtual void RenderCSSClass(GridItemStyle style, string name)
		{}
		protected virtual string writeRowLink(UltraGridRow row)
		{
			// The default yields an empty link string.
			return "";
		}
		
		
		protected virtual string writeRowText(UltraGridRow row)
		{
			// Nothing is appended, so the default always returns an empty string.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			return sb.ToString();
		}
		
		
		protected void writeCssClass(UltraGridRow row)
		{
			int level = row.Level;
		}
		
		
		protected string writeIslandLevelClass(UltraGridRow row)
		{
			string filename = "";
			
			return filename;
		}

		internal string writeStyles(GridItemStyle style, string newLine)
		{

			// Begins with the shared base declarations for the style, then appends grid-specific
			// ones, each followed by newLine.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(base.writeStyles((Infragistics.WebUI.Shared.Style)style, newLine));
            
			// Font weight is reset to normal only when a font name is set, renderNoBold is on and
			// Bold is off.
			if((null != style.Font.Name && style.Font.Name.Length > 0)
				&& style.renderNoBold
				&& !style.Font.Bold)
			{
				sb.Append(" font-weight:normal;");
				sb.Append(newLine);
			}
			
			// TextAlign
			if (style.HorizontalAlign != HorizontalAlign.NotSet) 
			{
				sb.Append(" text-align:");
				// Enum names are lowercased into CSS keywords, e.g. HorizontalAlign.Center becomes
				// " text-align:center;".
				sb.Append(style.HorizontalAlign.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
				sb.Append(";");
				sb.Append(newLine);
			}

			// VerticalAlign
			if (style.VerticalAlign != VerticalAlign.NotSet) 
			{
				sb.Append(" vertical-align:");
				sb.Append(style.VerticalAlign.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
				sb.Append(";");
				sb.Append(newLine);
			}

			// Clip writes nothing; any other value adds overflow:hidden before the lowercased
			// text-overflow value.
			if(style.TextOverflow != TextOverflow.Clip)
			{
				sb.Append(" overflow:hidden;");
				sb.Append(newLine);
				sb.Append(" text-overflow:");
				sb.Append(style.TextOverflow.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
				sb.Append(";");
				sb.Append(newLine);
			}
			return sb.ToString();
		}

		protected override bool WriteRect(System.Text.StringBuilder str, Shared.Rectangle r)
		{
			// A null or empty rectangle writes nothing and reports false.
			if(r == null || r.IsEmpty())
				return false;

			if (r is Shared.Padding)
			{
				Shared.Padding padding = (Shared.Padding)r;

				// When all four sides are set, the base writer handles the whole rectangle.
				if(padding.Top != System.Web.UI.WebControls.Unit.Empty &&  padding.Right != System.Web.UI.WebControls.Unit.Empty && padding.Left != System.Web.UI.WebControls.Unit.Empty && padding.Bottom != System.Web.UI.WebControls.Unit.Empty)
					return base.WriteRect(str, r);
				
				// With only some sides set, each set side gets its own property in the order top,
				// right, left, bottom; for example, Top alone at 5px writes " padding-top:5px;".
				if(padding.Top != System.Web.UI.WebControls.Unit.Empty)
				{
					str.Append(" padding-top:");
					str.Append(padding.Top.ToString());
					str.Append(";");
				}
				if(padding.Right != System.Web.UI.WebControls.Unit.Empty)
				{
					str.Append(" padding-right:");
					str.Append(padding.Right.ToString());
					str.Append(";");
				}
				if(padding.Left != System.Web.UI.WebControls.Unit.Empty)
				{
					str.Append(" padding-left:");
					str.Append(padding.Left.ToString());
					str.Append(";");
				}
				if(padding.Bottom != System.Web.UI.WebControls.Unit.Empty)
				{
					str.Append(" padding-bottom:");
					str.Append(padding.Bottom.ToString());
					str.Append(";");
				}
				// The partial case reports true whenever at least one side was set, because an
				// all-empty padding already returned false above.
				return true;
			}
			
			// Margins and any other non-padding rectangle always go to the base writer.
			return base.WriteRect(str, r);
		}

		internal void swl(string format, params object[] arg)
		{
			// The format arguments are applied with string.Format before the mode check, so a
			// malformed format throws here.
			swl(string.Format(format, arg));
		}

		internal void swl(string t)
		{
			// Line-broken output only for non-Netscape, non-compact layouts; otherwise the text is
			// written with no line break.
			if (!lo.IsNetscape() && !lo.CompactRendering)
				base.wl(t);
			else
				base.w(t);
		}

		internal void swl()
		{
			// In Netscape or compact mode this writes nothing at all.
			if (!lo.IsNetscape() && !lo.CompactRendering)
				base.wl();
		}

		internal void siw(string format, params object[] arg)
		{
			siw(string.Format(format, arg));
		}

		internal void siw(string t)
		{
			// Indented write in full mode; a plain write with no indentation otherwise.
			if (!lo.IsNetscape() && !lo.CompactRendering)
				base.iw(t);
			else
				base.w(t);
		}

		internal void siw(System.Text.StringBuilder s, string t)
		{
			// Indentation goes into the caller's builder only in full mode, while the text is
			// appended in both modes.
			if (!lo.IsNetscape() && !lo.CompactRendering)
				base.wi(s);
			s.Append(t);
		}

		internal void siwl(string format, params object[] arg)
		{
			siwl(string.Format(format, arg));
		}

		internal void siwl(string t)
		{
			// Indented line in full mode; plain text with neither indentation nor line break
			// otherwise.
			if (!lo.IsNetscape() && !lo.CompactRendering)
				base.iwl(t);
			else
				base.w(t);
		}

		internal string writeColor(Color color)
		{
			// Netscape layouts and non-system colors get hex. For example, Color.Red (ARGB
			// FFFF0000) becomes #FF0000, and the alpha byte is dropped.
			if (lo.IsNetscape() || !color.IsSystemColor)
				return this.concat("#", this.tohex(color.ToArgb()));

			// System colors map to CSS system-color keywords; a system color whose name is not
			// listed falls through to hex below.
			switch (color.Name)
			{
				case "ActiveBorder":
					return "activeborder";
				case "ActiveCaption":
					return "activecaption";
				case "ActiveCaptionText":
					return "captiontext";
				case "AppWorkspace":
					return "appworkspace";
				case "Control":
					return "threedface";
				case "ControlDark":
					return "threedshadow";
				case "ControlDarkDark":
					return "threeddarkshadow";
				case "ControlLight":
					return "threedlightshadow";
				case "ControlLightLight":
					return "threedhighlight";
				case "ControlText":
					return "buttontext";
				case "Desktop":
					return "background";
				case "GrayText":
					return "graytext";
				case "Highlight":
					return "highlight";
				case "HighlightText":
					return "highlighttext";
				case "InactiveBorder":
					return "inactiveborder";
				case "InactiveCaption":
					return "inactivecaption";
				case "InactiveCaptionText":
					return "inactivecaptiontext";
				case "Info":
					return "infobackground";
				case "InfoText":
					return "infotext";
				case "Menu":
					return "menu";
				case "MenuText":
					return "menutext";
				case "Scrollbar":
					return "scrollbar";
				case "Window":
					return "window";
				case "WindowFrame":
					return "windowframe";
				case "WindowText":
					return "windowtext";
			}
			return this.concat("#", this.tohex(color.ToArgb()));
		}

		public string tohex(int val)
		{
			// Instance wrapper over the static overload; the second argument is not used there.
			return tohex(val, null);
		}

		internal static string tohex(int val, object no)
		{
			// Produces exactly six uppercase hex digits from the low 24 bits.
			const string digits = "0123456789ABCDEF";
			int mask = 0xF;
			string hex = "";
			for (int i = 0; i < 6; i++)
			{
				// Each pass isolates one nibble and prepends it, so the digits build from least
				// significant upward. For 0x00FF8000 the passes give 0, 00, 000, 8000, F8000 and
				// FF8000. The mask stops at 0xF00000, so the sign and alpha bits never index the
				// table.
				hex = digits[(val & mask) >> (4 * i)] + hex;
				mask <<= 4;
			}
			return hex;
		}

		protected internal string concat(params string[] sa)
		{
			// Clearing first is required because the buffer is shared. Nested calls such as
			// concat("#", writeColor(c)) still work, because the arguments are fully evaluated
			// before the outer call clears the buffer.
			sbConcat.Remove(0, sbConcat.Length);
			foreach (string s in sa)
				sbConcat.Append(s);
			return sbConcat.ToString();
		}

		protected internal static string concat(System.Text.StringBuilder sb, params string[] sa)
		{
			// Whatever the caller's builder held before is discarded, and the builder is left
			// holding the joined result.
			sb.Remove(0, sb.Length);
			foreach (string s in sa)
				sb.Append(s);
			return sb.ToString();
		}

		internal void writeStyle(GridItemStyle style, string styleToWrite)
		{
			// Writes straight to the output; an empty result writes an empty string.
			w(writeStyleString(style, styleToWrite));
		}

		internal void writeStyle(System.Text.StringBuilder sb, GridItemStyle style, string styleToWrite)
		{
			sb.Append(writeStyleString(style, styleToWrite));
		}

		internal string writeStyleString(GridItemStyle style, string styleToWrite)
		{
			// A null style produces no CSS, so callers can pass an unresolved style.
			if (style == null)
				return string.Empty;

			// Returns one declaration for the named property, or an empty string when that
			// property is unset, empty or transparent.
			switch (styleToWrite)
			{
				case "font":
					if (!style.IsFontEmpty())
						return WriteFont(style.Font, "");
					break;
				case "background":
					// Unlike color and border colors, the background is always written as hex and
					// never as a system-color keyword.
					if (style.BackColor != Color.Empty && style.BackColor != Color.Transparent)
						return this.concat("background:#", this.tohex(style.BackColor.ToArgb()), ";");
					break;
				case "border-color":
					if (style.BorderColor != Color.Empty && style.BorderColor != Color.Transparent)
						return this.concat("border-color:", writeColor(style.BorderColor), ";");
					break;
				case "border-left-color":
					if (style.HasBorderDetails && !style.BorderDetails.ColorLeft.IsEmpty && !style.BorderDetails.ColorLeft.Equals(Color.Transparent))
						return this.concat("border-left-color:", writeColor(style.BorderDetails.ColorLeft), ";");
					break;
				case "border-top-color":
					if (style.HasBorderDetails && !style.BorderDetails.ColorTop.IsEmpty && !style.BorderDetails.ColorTop.Equals(Color.Transparent))
						return this.concat("border-top-color:", writeColor(style.BorderDetails.ColorTop), ";");
					break;
				case "border-right-color":
					if (style.HasBorderDetails && !style.BorderDetails.ColorRight.IsEmpty && !style.BorderDetails.ColorRight.Equals(Color.Transparent))
						return this.concat("border-right-color:", writeColor(style.BorderDetails.ColorRight), ";");
					break;
				case "border-bottom-color":
					if (style.HasBorderDetails && !style.BorderDetails.ColorBottom.IsEmpty && !style.BorderDetails.ColorBottom.Equals(Color.Transparent))
						return this.concat("border-bottom-color:", writeColor(style.BorderDetails.ColorBottom), ";");
					break;
				case "color":
					if (style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent)
						return this.concat("color:", writeColor(style.ForeColor), ";");
					break;
				case "border-style":
					if (style.BorderStyle != System.Web.UI.WebControls.BorderStyle.NotSet)
						return this.concat("border-style:", base.borderStyleToString(style.BorderStyle), ";");
					break;
				case "border-width":
					if (style.BorderWidth != Unit.Empty)
						return this.concat("border-width:", style.BorderWidth.ToString(), ";");
					break;
				case "border-left-width":
					if (style.HasBorderDetails && !style.BorderDetails.WidthLeft.IsEmpty)
						return this.concat("border-left-width:", style.BorderDetails.WidthLeft.ToString(), ";");
					break;
				case "border-top-width":
					if (style.HasBorderDetails && !style.BorderDetails.WidthTop.IsEmpty)
						return this.concat("border-top-width:", style.BorderDetails.WidthTop.ToString(), ";");
					break;
				case "border-right-width":
					if (style.HasBorderDetails && !style.BorderDetails.WidthRight.IsEmpty)
						return this.concat("border-right-width:", style.BorderDetails.WidthRight.ToString(), ";");
					break;
				case "border-bottom-width":
					if (style.HasBorderDetails && !style.BorderDetails.WidthBottom.IsEmpty)
						return this.concat("border-bottom-width:", style.BorderDetails.WidthBottom.ToString(), ";");
					break;
				case "width":
					if (style.Width != Unit.Empty)
						return this.concat("width:", style.Width.ToString(), ";");
					break;
				case "height":
					if (style.Height != Unit.Empty)
						return this.concat("height:", style.Height.ToString(), ";");
					break;
				case "margin":
					// Margin and padding are not checked here; WriteRect returns an empty string
					// when they are null or empty.
					return writeMargin(style.Margin);
				case "padding":
					return writePadding(style.Padding);
				case "cursor":
					if (style.Cursor != Shared.Cursors.NotSet)
						return this.concat("cursor:", style.Cursor.ToString(), ";");
					break;
				case "background-image":
					if (style.BackgroundImage != null && style.BackgroundImage.Length > 0)
						return this.concat("background-image:url(", style.BackgroundImage, ");");
					break;
				case "text-align":
					if (style.HorizontalAlign != HorizontalAlign.NotSet)
						return this.concat("text-align:", style.HorizontalAlign.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture), ";");
					break;
				case "vertical-align":
					if (style.VerticalAlign != VerticalAlign.NotSet)
						return this.concat("vertical-align:", style.VerticalAlign.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture), ";");
					break;
				case "text-overflow":
					if (style.TextOverflow != TextOverflow.Clip)
						return this.concat("overflow:hidden;text-overflow:", style.TextOverflow.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture), ";");
					break;
				// Any unrecognised property name, including a misspelt one, returns the whole
				// CustomRules string.
				default:
					if (style.CustomRules != null && style.CustomRules.Length > 0)
						return style.CustomRules;
					break;
			}
			return string.Empty;
		}

		internal string writeMargin(Shared.Margin m)
		{
			// A fresh builder is used, so the result holds only the margin text, with the leading
			// spaces the rect writers emit.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			WriteRect(sb, m);
			return sb.ToString();
		}

		internal string writePadding(Shared.Padding p)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			WriteRect(sb, p);
			return sb.ToString();
		}

		/// <summary>
		/// These wrappers expose the RendererBase writers at internal access, unchanged.
		/// </summary>
		internal void wl(string t)
		{
			base.wl(t);
		}

		internal void w(string t)
		{
			base.w(t);
		}

		internal void w(string format, params object[] arg)
		{
			// Formats with string.Format and then writes plainly, with no mode check.
			base.w(string.Format(format, arg));
		}

		internal void iw(string t)
		{
			base.iw(t);
		}

		internal string WriteFont(FontInfo font, string newLine)
		{
			return base.WriteFont(font, newLine);
		}

		/// <summary>
		/// Stored on the grid rather than on the renderer, so every renderer of the same grid sees
		/// the same value.
		/// </summary>
		protected bool addNewIncl
		{
			get
			{
				return lo.Grid.addNewIncl;
			}
			set
			{
				lo.Grid.addNewIncl = value;
			}


		}

        #region ShouldEmitNoDataMessage
        /// <summary>
		/// Validates to determine if the layout has any bands defined with columns
		/// </summary>
		/// <returns></returns>
		protected bool ShouldEmitNoDataMessage(BandsCollection bands)
		{
			// The bands collection must not be null. Only the first band is checked, so later
			// bands without columns do not trigger the message.
			bool retVal = false;

			// If there are not bands or bands but no columns
			if (bands.Count == 0)
				retVal = true;
			else
			{
				if (null ==  bands[0].Columns)
					retVal = true;
				// only check the top band at this point
				else if (0 == bands[0].Columns.Count)
					retVal = true;
			}
			
			return retVal;
		}
        #endregion ShouldEmitNoDataMessage
		
        #region EmitNoDataMessage
        /// <summary>
		/// Emits css and value - if NoDataMessage is zero length nothing is emitted
		/// </summary>
		/// <param name="NoDataMessage">The value to display when grid is data bound but no columns result</param>
		protected virtual void EmitNoDataMessage(string NoDataMessage)
		{
			// A null or empty message emits nothing, not even the div.
			if (null != NoDataMessage && 0 < NoDataMessage.Length )
			{
				// The tag is left open so that RenderTableFrameStyle can add attributes before the
				// '>' that wl writes next.
				this.siw("<div style='text-align:center;'");
				this.RenderTableFrameStyle();
				this.wl(concat(">" , NoDataMessage , "</div>"));
			}
		}
        #endregion EmitNoDataMessage

		#region GetStyleName
		/// <summary>
		/// Returns the style name based on the GridItemStyle and the className - color as necessary
		/// </summary>
		/// <param name="style">The GridItemStyle to evaluate - will determine impacts on c# order</param>
		/// <param name="defName">The css class to use - should contain leading spaces</param>
		/// <returns>The styleName string</returns>
		protected string GetStyleName(GridItemStyle style, string defName)
		{
			// First we need to determine if the style object is suppose to be used at all.
			// To do that we have to first check if any properties have been set in any of
			// the sub objects in order to distinguish between an object that has not been
			// initialized in the eyes of the VS designer (form_web.aspx.cs) versus an
			// object that was explicitely initialized. This is covered by the call to
			// IsEmptyOrEmptyStyle function.
			// WebControl and TableItemStyle objects cannot be checked in the same way
			// since although they have the same values they are initialized differently
			// in the VS designer (form_web.aspx.cs). Don't use TableItemStyle.IsEmptyStyle function
			if (style.IsEmpty()) return string.Empty;
      
			// If the style fails IsEmpty but passes IsEmpty(true), only its own CssClass is used
			// and defName is ignored.
			if (style.IsEmpty(true))
			{
				if (style.CssClass != null && style.CssClass.Length > 0)
					return style.CssClass ;			
				else
					return string.Empty;
			}
			// Otherwise the style's CssClass comes first, followed by a space and then defName;
			// for example, CssClass "myRow" with defName "ic" gives "myRow ic", and with no
			// CssClass the result is defName alone.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
				
			if (style.CssClass != null && style.CssClass.Length > 0)	
			{
				sb.Append(style.CssClass);
				sb.Append(" ");
			}

			sb.Append(defName);

			return sb.ToString();
		}	
		#endregion GetStyleName
	}
}
