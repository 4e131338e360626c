/*
 * Adds grid cell styling to the shared Style class: wrap, horizontal and vertical alignment, and
 * text overflow. Each is kept in ViewState under its own name and falls back to a default when the
 * key is absent. There are two ways to combine styles. CopyFrom and Merge let another style's
 * non-default values overwrite this one, while MergeWith and MergeWithAllBut only fill properties
 * that are still unset here. The fill-in path walks a semicolon list of CSS property names, maps
 * each name through a lazily built static table to a numbered case, and copies one property per
 * case. IsEmpty, Reset and HasData each extend the base check with the four added properties.
 */
using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Summary description for GridItemStyle.
	/// </summary>
	public class GridItemStyle : Infragistics.WebUI.Shared.Style , IStateManager
	{
		/// <summary>
		/// this semicolon delimited list of styles is used to determine which properties are merged with another
		/// Style object. GridItemStyle Extends the Style object so it uses this string
		/// and extends it to include GridItemStyle properties such as Wrap and HorizontalAlign
		/// </summary>
		private const string mergeString = "background;border-color;border-left-color;border-top-color;border-right-color;border-bottom-color;border-style;border-width;border-left-width;border-top-width;border-right-width;border-bottom-width;font;color;margin;padding;cursor;background-image;text-align;vertical-align;white-space;text-overflow;";
		
		/// <summary>
		/// Shared by all instances, this maps each CSS property name to the case number MergeWith
		/// switches on; it stays null until GetStyleIndexTable first builds it.
		/// </summary>
		private static System.Collections.Hashtable styleIndexTable;

		/// <summary>
		/// This flag is not kept in ViewState; CopyFrom makes it equal to the source's value, while
		/// MergeWith can only turn it from false to true.
		/// </summary>
		internal bool renderNoBold = false;
		
		/// <summary>
		/// Constructor for the GridItemStyle
		/// </summary>
		public GridItemStyle() : base()
		{
		}

		/// <summary>
		/// Constructor for the GridItemStyle
		/// </summary>
		public GridItemStyle( bool bTrackViewState ) : this()
		{
			// allow limited support of TrackViewState
			if ( bTrackViewState == true )
				TrackViewState( );
		}

		/// <summary>
		/// The Wrap property indicates WhiteSpace property
		/// </summary>
		[DefaultValue(false), NotifyParentProperty(true)]
		[LocalizedDescription("LD_GridItemStyle_P_Wrap")]
		public bool Wrap
		{
			get
			{
				// A missing key means the property was never set, so the default is returned; once
				// assigned, even false stays stored and makes HasData report data.
				object obj = base.ViewState["Wrap"];
				if(obj != null)
					return (bool)obj;
				return false;
			}
			set
			{
				base.ViewState["Wrap"] = value;
			}
		}

		/// <summary>
		/// The HorizontalAlign indicates the justification for text in the cell, similar to the previous Align property
		/// </summary>
		[DefaultValue(typeof(HorizontalAlign), "NotSet"), NotifyParentProperty(true)]
		[LocalizedDescription("LD_GridItemStyle_P_HorizontalAlign")]
		public HorizontalAlign HorizontalAlign
		{
			get
			{
				object obj = base.ViewState["HorizontalAlign"];
				if(obj != null)
					return (HorizontalAlign)obj;
				return HorizontalAlign.NotSet;
			}
			set
			{
				base.ViewState["HorizontalAlign"] = value;
			}
		}

		/// <summary>
		/// The VerticalAlign indicates the justification for text in the cell, Similar to the previous VAlign property
		/// </summary>
		[DefaultValue(typeof(VerticalAlign), "NotSet"), NotifyParentProperty(true)]
		[LocalizedDescription("LD_GridItemStyle_P_VerticalAlign")]
		public VerticalAlign VerticalAlign
		{
			get
			{
				object obj = base.ViewState["VerticalAlign"];
				if(obj != null)
					return (VerticalAlign)obj;
				return VerticalAlign.NotSet;
			}
			set
			{
				base.ViewState["VerticalAlign"] = value;
			}
		}

		/// <summary>
		/// Determines whether text that is too long is clipped or replaced by an ellipsis.
		/// </summary>
		[DefaultValue(Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip), NotifyParentProperty(true)]
		[LocalizedDescription("LD_GridItemStyle_P_TextOverflow")]
		public TextOverflow TextOverflow
		{
			get
			{
				// Clip is the default, and throughout this class Clip is treated as the unset
				// value.
				object obj = base.ViewState["TextOverflow"];
				if(obj != null)
					return (TextOverflow)obj;
				return Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip;
			}
			set
			{
				base.ViewState["TextOverflow"] = value;
			}
		}

		/// <summary>
		/// Indicates whether a GridItemStyle is not defined, used internally for rendering and color calculations.
		/// </summary>
		/// <returns></returns>
		public override bool IsEmpty()
		{
			// Base properties are checked first, then each added property is compared with its
			// default, so an explicit default such as Wrap = false still counts as empty.
			if(!base.IsEmpty())
				return false;
			if(this.HorizontalAlign != HorizontalAlign.NotSet)
				return false;
			if(this.VerticalAlign != VerticalAlign.NotSet)
				return false;
			if(this.Wrap)
				return false;
			if(this.TextOverflow != Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip)
				return false;
			return true;
		}

		// Checks for emptiness while optionally ignoring the CssClass. Note: CssClass value is zeroed out temporarily.
		internal bool IsEmpty(bool ignoreWC)
		{
			if( ignoreWC )
			{
				// CssClass is blanked so the base check ignores it, and it is restored on both
				// return paths so the caller sees no change.
				string cssClassBak = CssClass;
				CssClass = string.Empty;
				if( IsEmpty() )
				{
					CssClass = cssClassBak;
					return true;
				}
				CssClass = cssClassBak;
				return false;
			}
			else
				return IsEmpty();
		}

		/// <summary>
		/// Resets the properties of teh grid item style to their default value.  This method is used internally by the grid for color rendering and color calculations.
		/// </summary>
		public override void Reset()
		{
			// Removing the keys, rather than writing defaults, makes the getters fall back and
			// stops HasData from counting these properties.
			base.Reset();
			if(null != base.ViewState["Wrap"])
				base.ViewState.Remove("Wrap");
			if( null != base.ViewState["HorizontalAlign"] )
				base.ViewState.Remove("HorizontalAlign");
			if( null != base.ViewState["VerticalAlign"] )
				base.ViewState.Remove("VerticalAlign");
			if ( null != base.ViewState["TextOverflow"] )
				base.ViewState.Remove("TextOverflow");
		}

		/// <summary>
		/// Copy properties from another style to this style, if the given properties exist.
		/// </summary>
		/// <param name="style"></param>
		public override void CopyFrom(System.Web.UI.WebControls.Style style)
		{
			if ( style == this )
				return;
			base.CopyFrom (style);
			if(style is GridItemStyle)
			{
				GridItemStyle gstyle = (GridItemStyle)style;
				// Only non-default values are copied, so a default in the source never clears a
				// value already set here; renderNoBold is the exception and ends up equal to the
				// source's flag either way.
				if(gstyle.HorizontalAlign != HorizontalAlign.NotSet)
					this.HorizontalAlign = gstyle.HorizontalAlign;
				if(gstyle.VerticalAlign != VerticalAlign.NotSet)
					this.VerticalAlign = gstyle.VerticalAlign;
				if(gstyle.Wrap)
					this.Wrap = gstyle.Wrap;
				if( gstyle.TextOverflow != Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip )
					this.TextOverflow = gstyle.TextOverflow;
				if(this.renderNoBold != gstyle.renderNoBold)
					this.renderNoBold = gstyle.renderNoBold;
			}
		}

		/// <summary>
		/// Merges a GridItemStyle with another to fill in missing properties.
		/// </summary>
		/// <param name="mergeStyle"></param>
		internal void MergeWith(GridItemStyle mergeStyle)
		{
			// The default candidate list leaves out width, height and the separate font entries,
			// so font parts are filled only through the combined font entry, and width and height
			// only through an explicit list.
			this.MergeWith(mergeStyle, mergeString);
		}

		/// <summary>
		/// Excludes a single property to avoid overwriting it.
		/// </summary>
		/// <param name="mergeStyle"></param>
		/// <param name="excludeString"></param>
		internal void MergeWithAllBut(GridItemStyle mergeStyle, string excludeString)
		{
			// A trailing semicolon in excludeString gives an empty entry, which only targets ";;"
			// and so removes nothing.
			string[] exclStrings = excludeString.Split(';');
			// A leading semicolon is added so every entry, the first included, is wrapped in
			// delimiters, and matching ";name;" keeps an exclusion like border-color from touching
			// border-left-color. Example: excluding "font;color" turns
			// ";...;font;color;margin;..." into ";...;margin;...", and Substring(1) then drops the
			// added semicolon.
			string mstr = ";" + mergeString;
			for( int iS = 0; iS < exclStrings.Length; iS++ )
			{
				mstr = mstr.Replace( ";" + exclStrings[iS] + ";", ";" );
			}
			this.MergeWith(mergeStyle, mstr.Substring(1));
		}

		#region Hash table
		private static System.Collections.Hashtable GetStyleIndexTable() 
		{ 
			System.Collections.Hashtable h = styleIndexTable; 
			if (h == null) 
			{ 
				// The table is filled completely in a local before being stored, so the static
				// field never holds a partly filled table; the numbers 0 to 28 must match the case
				// labels in MergeWith.
				h = new System.Collections.Hashtable(60, 0.5F); 
				h.Add("background", 0); 
				h.Add("border-color", 1); 
				h.Add("border-left-color", 2); 
				h.Add("border-top-color", 3); 
				h.Add("border-right-color", 4); 
				h.Add("border-bottom-color", 5); 
				h.Add("border-style", 6); 
				h.Add("border-width", 7); 
				h.Add("border-left-width", 8); 
				h.Add("border-top-width", 9); 
				h.Add("border-right-width", 10); 
				h.Add("border-bottom-width", 11); 
				h.Add("font", 12); 
				h.Add("font-family", 13); 
				h.Add("font-weight", 14); 
				h.Add("font-style", 15); 
				h.Add("text-decoration", 16); 
				h.Add("font-size", 17); 
				h.Add("color", 18); 
				h.Add("width", 19); 
				h.Add("height", 20); 
				h.Add("margin", 21); 
				h.Add("padding", 22); 
				h.Add("cursor", 23); 
				h.Add("background-image", 24); 
				h.Add("text-align", 25); 
				h.Add("vertical-align", 26); 
				h.Add("white-space", 27); 
				h.Add("text-overflow", 28); 
				styleIndexTable = h; 
			} 
			return h; 
		}
		#endregion Hash table

		/// <summary>
		/// Merges a GridItemStyle with another to fill in missing properties.
		/// This function is rewritten as a rough duplicate of the one under
		/// Infragistics.WebUI.Shared. (base.MergeWith)
		/// </summary>
		/// <param name="mergeStyle">GridItemStyle to merge with.</param>
		/// <param name="styles">semicolon delimited list of styles that are candidates for merging between two Style objects</param>
		internal void MergeWith(GridItemStyle mergeStyle, string styles)
		{
			// Each case keeps this style's own value and copies from mergeStyle only when this one
			// is unset and the source is set. The trailing semicolon of mergeString yields an
			// empty entry, which falls to the default case and merges CustomRules.
			foreach (string str in styles.Split(';'))
			{
				object index = GetStyleIndexTable()[str];
				// Names not found in the table map to -1 and reach the default case.
				switch(index == null ? -1 : (int)index) 
				{
					case 0:
						// Transparent counts as unset on both sides: a transparent BackColor here
						// is replaced by a red one from mergeStyle, but a transparent source color
						// is never copied.
						if (!(this.BackColor.IsEmpty) && !(BackColor.Equals(Color.Transparent)))
							continue;
						if (mergeStyle.BackColor.IsEmpty)
							continue;
						if (mergeStyle.BackColor.Equals(Color.Transparent))
							continue;
						this.BackColor = mergeStyle.BackColor;
						continue;
					case 1:
						if (!(this.BorderColor.IsEmpty) && !(BorderColor.Equals(Color.Transparent)))
							continue;
						if (mergeStyle.BorderColor.IsEmpty)
							continue;
						if (mergeStyle.BorderColor.Equals(Color.Transparent))
							continue;
						this.BorderColor = mergeStyle.BorderColor;
						continue;
					case 2:
						// Without border details this side counts as unset; a value is copied only
						// when mergeStyle has border details with a non-empty, non-transparent
						// left color.
						if ((this.HasBorderDetails && !(this.BorderDetails.ColorLeft.IsEmpty) && !(BorderDetails.ColorLeft.Equals(Color.Transparent))))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.ColorLeft.IsEmpty || (mergeStyle.BorderDetails.ColorLeft.Equals(Color.Transparent))))
							continue;
						this.BorderDetails.ColorLeft = mergeStyle.BorderDetails.ColorLeft;
						continue;
					case 3:
						if ((HasBorderDetails && !(this.BorderDetails.ColorTop.IsEmpty) && !(BorderDetails.ColorTop.Equals(Color.Transparent))))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.ColorTop.IsEmpty || (mergeStyle.BorderDetails.ColorTop.Equals(Color.Transparent))))
							continue;
						this.BorderDetails.ColorTop = mergeStyle.BorderDetails.ColorTop;
						continue;
					case 4:
						if ((HasBorderDetails && !(this.BorderDetails.ColorRight.IsEmpty) && !(BorderDetails.ColorRight.Equals(Color.Transparent))))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.ColorRight.IsEmpty || (mergeStyle.BorderDetails.ColorRight.Equals(Color.Transparent))))
							continue;
						this.BorderDetails.ColorRight = mergeStyle.BorderDetails.ColorRight;
						continue;
					case 5:
						if ((HasBorderDetails && !(this.BorderDetails.ColorBottom.IsEmpty) && !(BorderDetails.ColorBottom.Equals(Color.Transparent))))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.ColorBottom.IsEmpty || (mergeStyle.BorderDetails.ColorBottom.Equals(Color.Transparent))))
							continue;
						this.BorderDetails.ColorBottom = mergeStyle.BorderDetails.ColorBottom;
						continue;
					case 6:
						if ((BorderStyle != BorderStyle.NotSet) || (mergeStyle.BorderStyle == BorderStyle.NotSet))
							continue;
						this.BorderStyle = mergeStyle.BorderStyle;
						continue;
					case 7:
						if ((this.BorderWidth != Unit.Empty) || (mergeStyle.BorderWidth == Unit.Empty))
							continue;
						this.BorderWidth = mergeStyle.BorderWidth;
						continue;
					case 8:
						// Side widths follow the same rule as side colors, except that
						// transparency does not apply.
						if ((HasBorderDetails && !(this.BorderDetails.WidthLeft.IsEmpty)))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.WidthLeft.IsEmpty))
							continue;
						this.BorderDetails.WidthLeft = mergeStyle.BorderDetails.WidthLeft;
						continue;
					case 9:
						if ((HasBorderDetails && !(this.BorderDetails.WidthTop.IsEmpty)))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.WidthTop.IsEmpty))
							continue;
						this.BorderDetails.WidthTop = mergeStyle.BorderDetails.WidthTop;
						continue;
					case 10:
						if ((HasBorderDetails && !(this.BorderDetails.WidthRight.IsEmpty)))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.WidthRight.IsEmpty))
							continue;
						this.BorderDetails.WidthRight = mergeStyle.BorderDetails.WidthRight;
						continue;
					case 11:
						if ((HasBorderDetails && !(this.BorderDetails.WidthBottom.IsEmpty)))
							continue;
						if ((!mergeStyle.HasBorderDetails || mergeStyle.BorderDetails.WidthBottom.IsEmpty))
							continue;
						this.BorderDetails.WidthBottom = mergeStyle.BorderDetails.WidthBottom;
						continue;
					case 12:
						// The combined font entry fills name and size only when they are empty
						// here and ORs in the style flags: a flag true in either style ends up
						// true, and a false never overrides.
						if ((this.Font.Name == null) || (Font.Name.Length == 0))
						{
							if ((mergeStyle.Font.Name != null) && (mergeStyle.Font.Name.Length > 0))
								this.Font.Name = mergeStyle.Font.Name;
						}
						if (!(this.Font.Bold) && (mergeStyle.Font.Bold))
							this.Font.Bold = mergeStyle.Font.Bold;
						if (!(this.Font.Italic) && (mergeStyle.Font.Italic))
							this.Font.Italic = mergeStyle.Font.Italic;
						if (!(this.Font.Overline) && (mergeStyle.Font.Overline))
							this.Font.Overline = mergeStyle.Font.Overline;
						if (this.Font.Size.IsEmpty)
						{
							if(!(mergeStyle.Font.Size.IsEmpty))
								this.Font.Size = mergeStyle.Font.Size;
						}
						if (!(this.Font.Strikeout) && (mergeStyle.Font.Strikeout))
							this.Font.Strikeout = mergeStyle.Font.Strikeout;
						if (!(this.Font.Underline) && (mergeStyle.Font.Underline))
							this.Font.Underline = mergeStyle.Font.Underline;
						continue;
					case 13:
						// && binds tighter than ||, so this is skipped when this style already has
						// a name or the source has none.
						if ((this.Font.Name != null) && (Font.Name.Length != 0) || ((mergeStyle.Font.Name == null) || (mergeStyle.Font.Name.Length <= 0)))
							continue;
						this.Font.Name = mergeStyle.Font.Name;
						continue;
					case 14:
						if ((this.Font.Bold) || !(mergeStyle.Font.Bold))
							continue;
						this.Font.Bold = mergeStyle.Font.Bold;
						continue;
					case 15:
						if ((this.Font.Italic) || !(mergeStyle.Font.Italic))
							continue;
						this.Font.Italic = mergeStyle.Font.Italic;
						continue;
					case 16:
						// The text-decoration entry ORs in overline and strikeout before handling
						// underline.
						if (!(this.Font.Overline) && (mergeStyle.Font.Overline))
							this.Font.Overline = mergeStyle.Font.Overline;
						if (!(this.Font.Strikeout) && (mergeStyle.Font.Strikeout))
							this.Font.Strikeout = mergeStyle.Font.Strikeout;
						if ((this.Font.Underline) || !(mergeStyle.Font.Underline))
							continue;
						this.Font.Underline = mergeStyle.Font.Underline;
						continue;
					case 17:
						if (!(this.Font.Size.IsEmpty))
							continue;
						if (mergeStyle.Font.Size.IsEmpty)
							continue;
						this.Font.Size = mergeStyle.Font.Size;
						continue;
					case 18:
						if ((!(ForeColor.IsEmpty) && !(ForeColor.Equals(Color.Transparent))))
							continue;
						if ((mergeStyle.ForeColor.IsEmpty || (mergeStyle.ForeColor.Equals(Color.Transparent))))
							continue;
						this.ForeColor = mergeStyle.ForeColor;
						continue;
					case 19:
						if ((this.Width != Unit.Empty) || (mergeStyle.Width == Unit.Empty))
							continue;
						this.Width = mergeStyle.Width;
						continue;
					case 20:
						if ((Height != Unit.Empty) || (mergeStyle.Height == Unit.Empty))
							continue;
						this.Height = mergeStyle.Height;
						continue;
					case 21:
						// Margin, like padding below, is copied whole through Copy, and only when
						// this style's margin reports empty and the source's does not.
						if (!(this.Margin.IsEmpty()) || (mergeStyle.Margin.IsEmpty()))
							continue;
						this.Margin.Copy(mergeStyle.Margin);
						continue;
					case 22:
						if (!(this.Padding.IsEmpty()) || (mergeStyle.Padding.IsEmpty()))
							continue;
						this.Padding.Copy(mergeStyle.Padding);
						continue;
					case 23:
						// A Cursor value of 0 is treated as unset on both sides.
						if ((this.Cursor != 0) || (mergeStyle.Cursor == 0))
							continue;
						this.Cursor = mergeStyle.Cursor;
						continue;
					case 24:
						if ((this.BackgroundImage != null) && (BackgroundImage.Length != 0) || ((mergeStyle.BackgroundImage == null) || (mergeStyle.BackgroundImage.Length <= 0)))
							continue;
						this.BackgroundImage = mergeStyle.BackgroundImage;
						continue;
					case 25:
						if ((this.HorizontalAlign != HorizontalAlign.NotSet) || (mergeStyle.HorizontalAlign == HorizontalAlign.NotSet))
							continue;
						this.HorizontalAlign = mergeStyle.HorizontalAlign;
						continue;
					case 26:
						if ((this.VerticalAlign != VerticalAlign.NotSet) || (mergeStyle.VerticalAlign == VerticalAlign.NotSet))
							continue;
						this.VerticalAlign = mergeStyle.VerticalAlign;
						continue;
					case 27:
						// Only true propagates, since false is the unset value for Wrap.
						if ((this.Wrap) || !(mergeStyle.Wrap))
							continue;
						this.Wrap = mergeStyle.Wrap;
						continue;
					case 28:
						// A source Clip never overrides, and a non-Clip value already set here is
						// never replaced.
						if ((this.TextOverflow != Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip) || (mergeStyle.TextOverflow == Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip))
							continue;
						this.TextOverflow = mergeStyle.TextOverflow;
						continue;
					default:
						// Only a null source is rejected, so an empty-but-present CustomRules on
						// mergeStyle is still copied when this one is empty.
						if ((this.CustomRules != null) && (CustomRules.Length != 0))
							continue;
						if (mergeStyle.CustomRules == null)
							continue;
						this.CustomRules = mergeStyle.CustomRules;
						continue;
				}
			}

			// renderNoBold and CssClass are handled after the loop, so they merge whatever names
			// the styles list holds, and MergeWithAllBut cannot exclude them.
			if(!renderNoBold && mergeStyle.renderNoBold)
				renderNoBold = mergeStyle.renderNoBold;

			if ((this.CssClass == null) || (CssClass.Length == 0))
			{
				if(mergeStyle.CssClass.Length>0)
					this.CssClass = mergeStyle.CssClass;
			}
		}

		/// <summary>
		/// Returns true if there is data within this properties object that needs to be saved.
		/// </summary>
		protected override bool HasData(bool control)
		{
			// Key presence, not the value, decides the result: a property explicitly set to its
			// default is still reported as data to save.
			if(base.HasData(control))
				return true;
			if(base.ViewState["Wrap"] !=null)
				return true;
			if(base.ViewState["HorizontalAlign"] !=null)
				return true;
			if(base.ViewState["VerticalAlign"] !=null)
				return true;
			if( base.ViewState["TextOverflow"] != null )
				return true;
			return false;
		}

		/// <summary>
		/// Merges another style into this style, also resets if specified
		/// </summary>
		/// <param name="s"></param>
		/// <param name="reset"></param>
		public override void Merge(Infragistics.WebUI.Shared.Style s, bool reset)
		{
			// Unlike MergeWith, this lets non-default values from s overwrite this style's values.
			// The reset flag goes only to the base merge, and a plain Style s is handled by
			// base.Merge alone.
			base.Merge(s, reset);
			if(s is GridItemStyle)
			{
				GridItemStyle style = (GridItemStyle)s;
				if(style.Wrap)
					this.Wrap = style.Wrap;
				if(style.HorizontalAlign != HorizontalAlign.NotSet)
					this.HorizontalAlign = style.HorizontalAlign;
				if(style.VerticalAlign != VerticalAlign.NotSet)
					this.VerticalAlign = style.VerticalAlign;
				if( style.TextOverflow != Infragistics.WebUI.UltraWebGrid.TextOverflow.Clip)
					this.TextOverflow = style.TextOverflow;
			}
		}
	}
}
