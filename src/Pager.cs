/*
 * Holds a grid layout's paging settings and renders its pager as HTML. Most settings live in the
 * view state bag, and a getter returns a default when its key is missing. The two styles and the
 * custom label list are kept in fields and are saved, loaded and tracked by the view-state
 * overrides at the end. Rendering builds the page links for the current StyleMode into a buffer,
 * then puts that buffer and the page numbers into the bracketed tokens of Pattern.
 * RenderPagerDnLvl and RenderPager call RenderPrev and RenderNext in PrevNext mode, and those two
 * read the field lo rather than a parameter, so lo must be set before rendering.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{

	/// <summary>
	/// Pager class which represents the object model for page feature
	/// </summary>
	public class Pager : Infragistics.WebUI.Shared.WebComponentBase
	{
		#region PagerPatterns
		/// <summary>
		/// Tokens recognized inside Pattern; [default] is replaced by the generated links and the
		/// others by plain numbers.
		/// </summary>
		private const string defaultPattern		= "[default]";
		private const string currentIndexPattern= "[currentpageindex]";
		private const string pageCountPattern	= "[pagecount]";
		private const string pageSizePattern	= "[pagesize]";
		/// <summary>
		/// Fallback link texts returned by PrevText and NextText when the view state holds no
		/// value.
		/// </summary>
		internal const string prevText			= "Prev";
		internal const string nextText			= "Next";
		#endregion

		#region Class Members

		private bool					_isTrackingViewState;
		private System.Web.UI.StateBag	_viewState;
		/// <summary>
		/// Created on first read of Style or ComboStyle; HasStyle reads the field directly, so
		/// checking it never creates a style.
		/// </summary>
		internal GridItemStyle		pagerStyle			= null;
		internal GridItemStyle		pagerComboStyle		= null;
		
		/// <summary>
		/// Cache filled by the PagerStyleMerged getter and reused until the setter replaces it.
		/// </summary>
		private GridItemStyle		pagerStyleMerged	= null;
		private IEnumerable			customLabels		= null;
		/// <summary>
		/// Owning layout; PagerStyleMerged, the AllowPaging setter and RenderPrev/RenderNext
		/// dereference it.
		/// </summary>
		internal UltraGridLayout lo						= null;
		#endregion

		#region CTOR
		public Pager()
		{
			// Stores the localized Next/Prev texts in view state whenever they differ from the
			// built-in English fallbacks, so the getters return the localized text afterwards.
			if (this.NextText != SR.GetString("IV_Pager_P_Next"))
			{
				this.NextText = SR.GetString("IV_Pager_P_Next");
			}

			if (this.PrevText != SR.GetString("IV_Pager_P_Prev"))
			{
				this.PrevText = SR.GetString("IV_Pager_P_Prev");
			}
		}
		#endregion
		#region		Public Properties

		/// <summary>
		/// Gets or sets the pager style which is applied to the pager.
		/// </summary>
		[LocalizedDescription("LD_Pager_P_Style")]
		[NotifyParentProperty(true), 
		 PersistenceMode(PersistenceMode.InnerProperty), 
		 Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public GridItemStyle Style 
		{ 
			get 
			{ 
				// Passing IsTrackingViewState lets a style created late start tracking changes if
				// this pager already tracks.
				if (pagerStyle == null)
					pagerStyle = new GridItemStyle(IsTrackingViewState);
				return pagerStyle;
			} 
			set { pagerStyle = value; }
		}
		
		/// <summary>
		/// Gets or sets the pager's combobox style.
		/// </summary>
		[LocalizedDescription("LD_Pager_P_ComboStyle")]
		[NotifyParentProperty(true), 
		 PersistenceMode(PersistenceMode.InnerProperty), 
		 Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public GridItemStyle ComboStyle 
		{ 
			get 
			{ 
				if (pagerComboStyle == null)
					pagerComboStyle = new GridItemStyle(IsTrackingViewState);
				return pagerComboStyle;
			} 
			set { pagerComboStyle = value; }
		}

		/// <summary>
		/// Returns the merged Pager Style of the Pager with the FrameStyle based on the MergeStyles property of the grid.
		/// </summary>
		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle PagerStyleMerged
		{
			get 
			{
				// Built once and then cached, so later edits to Style or to the layout's
				// FrameStyle are not picked up unless the setter replaces the cached value.
				if (this.pagerStyleMerged == null)
				{
					this.pagerStyleMerged = new GridItemStyle();
					// Starts from a copy of the pager's own style, if it has one, and only then
					// merges the listed properties of the layout's FrameStyle when the layout asks
					// for merged styles.
					if (this.HasStyle == true )
						this.pagerStyleMerged.CopyFrom( this.Style );

					if ( this.lo.MergeStyles == true )
						this.pagerStyleMerged.MergeWith( this.lo.FrameStyle, "background;font;color;cursor;text-align;vertical-align;white-space;text-overflow"  );
				}

				return this.pagerStyleMerged;
			}
			set 
			{
				this.pagerStyleMerged = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of rows displayed on one page when paging is enabled.
		/// </summary>
		[LocalizedDescription("LD_Pager_P_PageSize")]
		[NotifyParentProperty(true), 
		 DefaultValue(8)]
		public int PageSize
		{
			get 
			{ 
				object o = this.ViewState["PageSize"];
				// An unset page size reads as 8, matching DefaultValue.
				return ((o == null) ? 8 : (int)o );
			}
			set
			{
				this.ViewState["PageSize"] = value;
			}
		}

		/// <summary>
		/// Gets if the Pager has a style.
		/// </summary>
		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasStyle
		{
			get 
			{ 
				// A style object that exists but holds no settings counts as no style.
				return ( this.pagerStyle != null && !this.pagerStyle.IsEmpty() ); 
			}
		}

		/// <summary>
		/// Gets or sets the index of the current visible page. Starts at one.
		/// </summary>
		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 NotifyParentProperty(true), 
		 LocalizedDescription("LD_Pager_P_CurrentPageIndex"), 
		 DefaultValue(1)]
		public int CurrentPageIndex
		{
			get 
			{ 
				object o = this.ViewState["CurrentPageIndex"];
				// Page numbering is one-based, so an unset value reads as the first page.
				return ((o == null) ? 1 : (int)o );
			}
			set
			{
				this.ViewState["CurrentPageIndex"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of pages in the pager.
		/// </summary>
		[NotifyParentProperty(true), 
		 Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 LocalizedDescription("LD_Pager_P_PageCount"), 
		 DefaultValue(1)]
		public int PageCount
		{
			get 
			{ 
				object o = this.ViewState["PageCount"];
				return ((o == null) ? 1 : (int)o );
			}
			set
			{
				this.ViewState["PageCount"] = value;
			}
		}

		/// <summary>
		/// Gets or sets whether custom paging is used.
		/// </summary>
		[NotifyParentProperty(true), 
		 LocalizedDescription("LD_Pager_P_AllowCustomPaging"), 
		 DefaultValue(false)]
		public bool AllowCustomPaging
		{
			get 
			{ 
				object o = this.ViewState["AllowCustomPaging"];
				return ((o == null) ? false : (bool)o );
			}
			set
			{
				this.ViewState["AllowCustomPaging"] = value;
			}
		}

		/// <summary>
		/// Gets or sets whether paging functionality is enabled.
		/// </summary>
		[NotifyParentProperty(true), 
		 LocalizedDescription("LD_Pager_P_AllowPaging"), 
		 DefaultValue(false)]
		public bool AllowPaging
		{
			get 
			{ 
				object o = this.ViewState["AllowPaging"];
				return ((o == null) ? false : (bool)o );
			}
			set
			{
				// We need to only do this if the user turned paging on, not off.
				if ( null != lo && LoadOnDemand.Xml == lo.LoadOnDemand )
				{
					// The flag itself is always stored, whatever happened to LoadOnDemand.
					if ( value )
						lo.LoadOnDemand = LoadOnDemand.NotSet;
				}
				
				this.ViewState["AllowPaging"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the page style.
		/// </summary>
		[NotifyParentProperty(true), 
		 DefaultValue(PagerStyleMode.Numeric), 
		 LocalizedDescription("LD_Pager_P_StyleMode")]
		public PagerStyleMode StyleMode
		{
			get 
			{ 
				object o = this.ViewState["StyleMode"];
				return ((o == null) ? PagerStyleMode.Numeric : (PagerStyleMode)o );
			}
			set
			{
				this.ViewState["StyleMode"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of navigation buttons appear with the pager. A value of PagerAppearance indicating the type of navigation buttons displayed with the pager.
		/// </summary>
		[NotifyParentProperty(true), 
		 DefaultValue(PagerAppearance.Bottom), 
		 LocalizedDescription("LD_Pager_P_PagerAppearance")]
		public PagerAppearance PagerAppearance
		{
			get 
			{ 
				object o = this.ViewState["PagerAppearance"];
				return ((o == null) ? PagerAppearance.Bottom : (PagerAppearance)o );
			}
			set
			{
				this.ViewState["PagerAppearance"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the pager in relation to its location. The alignment is one of the values specified in the PagerAlignment enumeration.
		/// </summary>
		[DefaultValue(PagerAlignment.Right), 
		 LocalizedDescription("LD_Pager_P_Alignment"), 
		 NotifyParentProperty(true)]
		public PagerAlignment Alignment
		{
			get 
			{ 
				object o = this.ViewState["Alignment"];
				return ((o == null) ? PagerAlignment.Right : (PagerAlignment)o );
			}
			set
			{
				this.ViewState["Alignment"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the text to be displayed as the previous link in the pager. The previous link is used to change to the previous page.
		/// </summary>
		[Localizable(true), 
		 LocalizedDescription("LD_Pager_P_PrevText"), 
		 DefaultValue("Prev"), 
		 NotifyParentProperty(true)]
		public string PrevText
		{
			get 
			{ 
				object o = this.ViewState["PrevText"];
				// Falls back to the English constant, but the constructor normally stores the
				// localized text first.
				return ((o == null) ? prevText : (string)o );
			}
			set
			{
				this.ViewState["PrevText"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the text to be displayed as the next link in the pager. The next link is used to change to the next page.
		/// </summary>
		[NotifyParentProperty(true), 
		 Localizable(true), 
		 LocalizedDescription("LD_Pager_P_NextText"), 
		 DefaultValue("Next")]
		public string NextText
		{
			get 
			{ 
				object o = this.ViewState["NextText"];
				return ((o == null) ? nextText : (string)o );
			}
			set
			{
				this.ViewState["NextText"] = value;
			}
		}

		[LocalizedDescription("LD_Pager_P_CustomLabels")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 NotifyParentProperty(true), 
		 Browsable(false), 
		 DefaultValue((string)null)]
		public IEnumerable CustomLabels
		{
			// Kept in a field, not in the view state bag; SaveViewState stores it only when every
			// item is a string.
			get { return customLabels; }
			set { customLabels = value; }
		}

		[DefaultValue(false), 
		 NotifyParentProperty(true), 
		 LocalizedDescription("LD_Pager_P_ChangeLinksColor")]
		public bool ChangeLinksColor
		{
			get 
			{ 
				object o = this.ViewState["ChangeLinksColor"];
				return ((o == null) ? false : (bool)o );
			}
			// When true, every page link gets an inline color taken from the merged pager style's
			// ForeColor.
			set { this.ViewState["ChangeLinksColor"] = value; }
		}

		[DefaultValue(2), 
		NotifyParentProperty(true), 
		LocalizedDescription("LD_Pager_P_QuickPages")]
		public int QuickPages
		{
			get 
			{ 
				object o = this.ViewState["QuickPages"];
				// Number of page links shown on each side of the current page in QuickPages mode.
				return ((o == null) ? 2 : (int)o );
			}
			set
			{
				// Zero or negative values are ignored silently and the previous value stays.
				if ( value > 0 )
					this.ViewState["QuickPages"] = value;
			}
		}

		[LocalizedDescription("LD_Pager_P_Pattern"), 
		 NotifyParentProperty(true), 
		 DefaultValue("[default]")]
		public string Pattern
		{
			get 
			{ 
				object o = this.ViewState["Pattern"];
				// An unset pattern is just the [default] token, so the pager shows only the
				// generated links.
				return ((o == null) ? defaultPattern : (string)o );
			}
			set 
			{ 			
				this.ViewState["Pattern"] = value;
			}
		}
		#endregion		// Public Properties

		#region		public Methods
		public override string ToString()
		{
			// Always returns an empty string, whatever the settings.
			return "";
		}
		#endregion		// public Methods

		#region		NonPublic Methods
		/// <summary>
		/// Works out which page a row falls on from the index of its top-level ancestor, since
		/// child rows page together with their root row.
		/// </summary>
		internal int PageOfRow(UltraGridRow row, bool internalManagement )
		{
			int index = row.Index;
			// Climbs to the root; index ends as the root row's index, and row itself is left
			// pointing at the root.
			while ( null != row.ParentRow )
			{
				row = row.ParentRow;
				index = row.Index;
			}

			// With internal paging the page is index / PageSize + 1; for example index 17 with
			// PageSize 8 gives 17 / 8 + 1 = 3. Otherwise the index is taken as relative to the
			// current page, so index 5 on page 4 gives 4 + 0 = 4.
			if ( internalManagement && !this.AllowCustomPaging )
				return index / PageSize + 1;
			else
				return CurrentPageIndex + ( index / PageSize );			
		}
		#endregion		// NonPublic Methods

		#region		ITransferableObject
		/// <summary>
		/// Resets the object. All properties are set to their default values and all collections are dumped
		/// </summary>
		public override void Reset()
		{
		   // Drops the view state bag, the pager style and the custom labels; the combo style and
		   // the merged-style cache are not touched here.
		   base.Reset();
		   _viewState = null;
		   pagerStyle = null;
		   customLabels = null;
		}

		public Pager CopyFrom (Pager passin)
		{
			// Copying onto itself is a no-op, which also keeps Style.Reset from wiping the source.
			if (passin == this) return this;

			AllowPaging          = passin.AllowPaging;
			AllowCustomPaging    = passin.AllowCustomPaging;
			CurrentPageIndex     = passin.CurrentPageIndex;
			NextText             = passin.NextText;
			PageCount            = passin.PageCount;
			Alignment            = passin.Alignment;
			PagerAppearance      = passin.PagerAppearance;
			// The existing style is cleared first so settings the source lacks do not survive the
			// copy.
			if (this.HasStyle)
				Style.Reset();
			if (passin.HasStyle)
				Style.CopyFrom    (passin.Style);
			StyleMode            = passin.StyleMode;
			PageSize             = passin.PageSize;
			PrevText             = passin.PrevText;
			// Assigns the reference, so both pagers share the same label sequence rather than
			// separate copies.
			customLabels         = passin.CustomLabels;
			ChangeLinksColor     = passin.ChangeLinksColor;
			QuickPages           = passin.QuickPages;
			Pattern              = passin.Pattern;
			
			return this;
		}

		public Pager Clone ()
		{
			// The constructor stores the localized texts, which CopyFrom then overwrites with this
			// pager's values.
			Pager p = new Pager();
			p.CopyFrom (this);
			return p;
		}

		/// <summary>
		/// Copies only values that differ from the defaults, so a default value in passin never
		/// overwrites a value already set here. The style is copied without being reset, and custom
		/// labels are not copied.
		/// </summary>
		public Pager CopyFromSerializable (Pager passin)
		{
			if (passin == this) return this;

			if(passin.AllowPaging)
				AllowPaging          = passin.AllowPaging;
			if(passin.AllowCustomPaging)
				AllowCustomPaging    = passin.AllowCustomPaging;
			if(passin.CurrentPageIndex!= 1)
				CurrentPageIndex     = passin.CurrentPageIndex;
			// Compared against the English constants, so a localized text that is not the English
			// fallback counts as non-default and is copied.
			if(passin.NextText!= nextText)
				NextText             = passin.NextText;
			if(passin.PageCount!= 1)
				PageCount            = passin.PageCount;
			if(passin.Alignment!= PagerAlignment.Right)
				Alignment            = passin.Alignment;
			if(passin.PagerAppearance!= PagerAppearance.Bottom)
				PagerAppearance      = passin.PagerAppearance;
			if (passin.HasStyle)
				Style.CopyFrom    (passin.Style);
			if(passin.StyleMode!= PagerStyleMode.Numeric)
				StyleMode            = passin.StyleMode;
			if(passin.PageSize != 8)
				PageSize             = passin.PageSize;
			if(passin.PrevText!= prevText)
				PrevText             = passin.PrevText;
			if (passin.ChangeLinksColor)
				ChangeLinksColor     = passin.ChangeLinksColor;
			if (passin.QuickPages != 2)
				QuickPages           = passin.QuickPages;
			if (passin.Pattern != defaultPattern)
				Pattern              = passin.Pattern;
			
			return this;
		}
		#endregion		// ITransferableObject

		#region Rendering
		/// <summary>
		/// Writes the pager as a table row: row height first, then the cell's alignment, class and
		/// styles, and then the Pattern with its tokens filled in.
		/// </summary>
		internal void RenderPager(RenderDHTMLGrid render, UltraGridLayout lo, bool renderTop  )
		{			
			render.wl("");			
			render.siw("<tr");
			// When the frame has no height, the row gets a style only if the pager sets its own
			// height. When the frame has a height, the row always gets one, either the pager's
			// height or height:1%.
			if (lo.FrameStyle.Height == Unit.Empty)
			{
				if (lo.Pager.Style.Height != Unit.Empty)
				{
					render.w(" style='");
					render.writeStyle(lo.Pager.PagerStyleMerged, "height" );
					render.w("'");
				}
			}
			else
			{
				render.w(" style='");
				if (lo.Pager.Style.Height != Unit.Empty)
					render.writeStyle(lo.Pager.PagerStyleMerged, "height" );
				else
					render.w("height:1%");
				render.w("'");
			}
			
			// render table cell and grid style attributes
			render.w("><td align=");
			// The cell's align attribute is the enum member's name as text, such as Right.
			render.w(Alignment.ToString());

			if (Style.CssClass.Length > 0)
				render.w(render.concat(" class=\"", Style.CssClass, GridRendererBase.QUOTE));

			string sStyle = render.writeStyles(Style, "");
			// If the style string has no border-top-width, one border of the cell is zeroed: the
			// top one for a bottom pager and the bottom one for a top pager (renderTop true).
			render.w(render.concat(" style=\"", sStyle, sStyle.ToLower().IndexOf("border-top-width") == -1 ? (!renderTop ? "border-top-width:0px;" : "border-bottom-width:0px;") : "", "\""));
			render.w(">");

			// render pagepatters (user defines pager layout w/ patternstring)
			if (Pattern != null && Pattern.Length > 0)
			{
				StringBuilder pagerLinks = new StringBuilder();
				// Numeric mode links every page from 1 to PageCount except the current one, which
				// is written as plain text.
				if (StyleMode == PagerStyleMode.Numeric)
				{
					// plain page indexes
					for (int i=1; i<=PageCount; i++)
						if (CurrentPageIndex != i)
						{
							// open 'a' tag w/ format
							pagerLinks.Append("<a href=\"");
							// A LevelOne read-only grid pages through a client-side script call.
							// Otherwise each link posts back to the grid with the argument Page:n.
							if (lo.ReadOnly == ReadOnly.LevelOne)
								pagerLinks.Append("javascript:igtbl_pageGrid('"+lo.Name +"',"+ i.ToString()+")");
							else
								pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
						else
						{
							pagerLinks.Append(i.ToString());
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.CustomLabels && CustomLabels != null) 
				{
					// customized page labels: generate plain page labels based upon CustomLabelsCollection
					IEnumerator ppEnumer = CustomLabels.GetEnumerator();
					// Stops at whichever runs out first, PageCount or the label sequence, so with
					// 5 pages and 3 labels only pages 1 to 3 appear. With CustomLabels mode but
					// null labels no branch runs, so the links stay empty.
					for (int i=1; i<=PageCount && ppEnumer.MoveNext(); i++)
						if (CurrentPageIndex != i)
						{
							// open 'a' tag w/ format
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(ppEnumer.Current.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
						else
						{
							pagerLinks.Append(ppEnumer.Current.ToString());
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.PrevNext) 
				{
					// prev & next style: generate prev & next links
					pagerLinks.Append(CurrentPageIndex.ToString());
					// Produces text like "2 of 5" followed by spacing and the Prev and Next links.
					pagerLinks.Append(render.concat(" ", SR.GetString("PagerOf"), " "));
					pagerLinks.Append(PageCount.ToString());
					pagerLinks.Append(" &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; ");
					pagerLinks.Append(RenderPrev());
					pagerLinks.Append(" ");
					pagerLinks.Append(RenderNext());
					pagerLinks.Append(" ");
				}
				else if (StyleMode == PagerStyleMode.QuickPages) 
				{
					// Links up to QuickPages pages before the current one, skipping numbers below
					// 1. For example, current 2 and QuickPages 3 tries -1, 0 and 1 and keeps only
					// 1.
					for (int i=CurrentPageIndex-QuickPages; i<CurrentPageIndex; i++)
						if (i > 0)
						{
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
					
					pagerLinks.Append(CurrentPageIndex.ToString());
					pagerLinks.Append(" ");

					// Links up to QuickPages pages after the current one, skipping numbers past
					// PageCount. With current 2, QuickPages 3 and 4 pages it tries 3, 4 and 5 and
					// keeps 3 and 4.
					for (int i=CurrentPageIndex+1; i<=CurrentPageIndex+QuickPages; i++)
						if (i <= PageCount)
						{
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.ComboBox)
				{
					// Builds the postback call with an empty argument, then swaps the empty quoted
					// literal for a script expression, so the argument becomes Page: plus the
					// one-based selected option. This relies on the generated call containing that
					// '' literal.
					string pageChanging = lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, "");
					pageChanging = pageChanging.Replace("''", "'Page:'+(this.selectedIndex+1).toString()");
				
					pagerLinks.Append(render.concat("<select onchange=\"", pageChanging, "\""));

					if(pagerComboStyle != null)
						pagerLinks.Append(render.concat(" style=\"", render.writeStyles(pagerComboStyle, ""), "\""));

					pagerLinks.Append(">");
					// Options are filled from zero but show and select i+1, matching the one-based
					// page index and the +1 in the onchange script.
					for(int i=0; i<PageCount; i++)
					{
						pagerLinks.Append("<option");
						if(i+1 == CurrentPageIndex)
							pagerLinks.Append(" selected");
						pagerLinks.Append(">");
						pagerLinks.Append(((int)(i+1)).ToString());
					}
					pagerLinks.Append("</select>");
				}

				// Replacements run on the builder in this order. Text inserted for [default], such
				// as a custom label, is also scanned by the later replacements, but only for
				// tokens the original Pattern contains. Example: "[currentpageindex]/[pagecount]
				// [default]" on page 2 of 5 gives "2/5 " followed by the links.
				StringBuilder pp = new StringBuilder(Pattern);
				// whole splitted format
				string pagerPattern = Pattern;
				if (pagerPattern.IndexOf(defaultPattern) >= 0)		// [default]
					pp = pp.Replace(defaultPattern, pagerLinks.ToString());
				if (pagerPattern.IndexOf(currentIndexPattern) >= 0)	// [currentpageindex]
					pp = pp.Replace(currentIndexPattern, CurrentPageIndex.ToString());
				if (pagerPattern.IndexOf(pageCountPattern) >= 0)	// [pagecount]
					pp = pp.Replace(pageCountPattern, PageCount.ToString());
				if (pagerPattern.IndexOf(pageSizePattern) >= 0)		// [pagesize]
					pp = pp.Replace(pageSizePattern, PageSize.ToString());
				render.w(pp.ToString());
			}
			else
				render.w("");
			
			render.siw("</td></tr>");
			render.swl("");
		}

		/// <summary>
		/// Down-level counterpart of RenderPager: the pager is written as a standalone table, and
		/// numeric links always use postbacks with no client-script branch.
		/// </summary>
		internal void RenderPagerDnLvl(RenderDnLvlHTML render, UltraGridLayout lo)
		{			
			render.wl("");

			// render table cell and grid style attributes
			render.iw("<table width='100%' border='0' cellpadding='0' cellspacing='0'" + (lo.Section508Compliant ? " summary=''" : "") + "><tr><td align=");
			render.w(Alignment.ToString());
			render.w(render.concat(" style=\"", render.writeStyles(Style, ""), "\">"));
			// && binds tighter than ||, so a font tag is opened when a font is set, or when the
			// fore color is neither Empty nor Transparent.
			if (!Style.IsFontEmpty() || Style.ForeColor != System.Drawing.Color.Empty && Style.ForeColor != System.Drawing.Color.Transparent)
			{
				render.w("<font style='");
				if (!Style.IsFontEmpty())
					render.w(render.WriteFont(Style.Font, ""));
				// Writes the color whenever it is not Empty, so a Transparent color is still
				// written when a font caused the tag to open.
				if (Style.ForeColor != System.Drawing.Color.Empty)
					render.w(render.concat("color:", render.writeColor(Style.ForeColor), ";"));
				render.w("'>");
			}

			
			// render pagepatters (user defines pager layout w/ patternstring)
			if (Pattern != null && Pattern.Length > 0)
			{
				StringBuilder pagerLinks = new StringBuilder();
				if (StyleMode == PagerStyleMode.Numeric)
				{
					// plain page indexes
					for (int i=1; i<=PageCount; i++)
						if (CurrentPageIndex != i)
						{
							// open 'a' tag w/ format
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
						else
						{
							pagerLinks.Append(i.ToString());
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.CustomLabels && CustomLabels != null) 
				{
					// customized page labels: generate plain page labels based upon CustomLabelsCollection
					IEnumerator ppEnumer = CustomLabels.GetEnumerator();
					for (int i=1; i<=PageCount && ppEnumer.MoveNext(); i++)
						if (CurrentPageIndex != i)
						{
							// open 'a' tag w/ format
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(ppEnumer.Current.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
						else
						{
							pagerLinks.Append(ppEnumer.Current.ToString());
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.PrevNext) 
				{
					// prev & next style: generate prev & next links
					pagerLinks.Append(CurrentPageIndex.ToString());
					pagerLinks.Append(render.concat(" ", SR.GetString("PagerOf"), " "));
					pagerLinks.Append(PageCount.ToString());
					pagerLinks.Append(" &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; ");
					pagerLinks.Append(RenderPrev());
					pagerLinks.Append(" ");
					pagerLinks.Append(RenderNext());
					pagerLinks.Append(" ");
				}
				else if (StyleMode == PagerStyleMode.QuickPages) 
				{
					for (int i=CurrentPageIndex-QuickPages; i<CurrentPageIndex; i++)
						if (i > 0)
						{
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
					
					pagerLinks.Append(CurrentPageIndex.ToString());
					pagerLinks.Append(" ");

					for (int i=CurrentPageIndex+1; i<=CurrentPageIndex+QuickPages; i++)
						if (i <= PageCount)
						{
							pagerLinks.Append("<a href=\"");
							pagerLinks.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, render.concat("Page:", i.ToString())));
							pagerLinks.Append("\"");
							// change link font color of indexes serie
							if (ChangeLinksColor)
								pagerLinks.Append(render.concat(" style='color:#", render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()), "'"));
							// close 'a' tag w/ format
							pagerLinks.Append(">");
							pagerLinks.Append(i.ToString());
							pagerLinks.Append("</a>");
							pagerLinks.Append(" ");
						}
				}
				else if (StyleMode == PagerStyleMode.ComboBox)
				{
					string pageChanging = lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, "");
					pageChanging = pageChanging.Replace("''", "'Page:'+(this.selectedIndex+1).toString()");
				
					pagerLinks.Append(render.concat("<select onchange=\"", pageChanging, "\""));

					pagerLinks.Append(render.concat(" style=\"", render.writeStyles(pagerComboStyle, ""), "\""));

					pagerLinks.Append(">");
					for(int i=0; i<PageCount; i++)
					{
						pagerLinks.Append("<option");
						if(i+1 == CurrentPageIndex)
							pagerLinks.Append(" selected");
						pagerLinks.Append(">");
						pagerLinks.Append(((int)(i+1)).ToString());
					}
					pagerLinks.Append("</select>");
				}

				StringBuilder pp = new StringBuilder(Pattern);
				// whole splitted format
				string pagerPattern = Pattern;
				if (pagerPattern.IndexOf(defaultPattern) >= 0)		// [default]
					pp = pp.Replace(defaultPattern, pagerLinks.ToString());
				if (pagerPattern.IndexOf(currentIndexPattern) >= 0)	// [currentpageindex]
					pp = pp.Replace(currentIndexPattern, CurrentPageIndex.ToString());
				if (pagerPattern.IndexOf(pageCountPattern) >= 0)	// [pagecount]
					pp = pp.Replace(pageCountPattern, PageCount.ToString());
				if (pagerPattern.IndexOf(pageSizePattern) >= 0)		// [pagesize]
					pp = pp.Replace(pageSizePattern, PageSize.ToString());
				render.w(pp.ToString());
			}
			else
				render.w("");

			// Repeats the opening condition exactly, so the closing font tag is written only when
			// the opening one was.
			if (!Style.IsFontEmpty() || Style.ForeColor != System.Drawing.Color.Empty && Style.ForeColor != System.Drawing.Color.Transparent)
				render.w("</font>");
			
			render.iw("</td></tr></table>");
			render.wl("");
		}

		/// <summary>
		/// Returns the Next control as HTML: a postback link to the following page, or plain text
		/// when there is no next page.
		/// </summary>
		internal string RenderNext() 
		{	
			int nextPageIndex;
			StringBuilder sb = new StringBuilder();
			// Scratch buffer handed to the shared concat helper.
			StringBuilder render = new StringBuilder();

			// On the last page, or when PageCount is 0, the target equals the current page. For
			// example, page 3 of 3 renders NextText as plain text.
			if (CurrentPageIndex == PageCount || PageCount == 0)
				nextPageIndex = CurrentPageIndex;
			else 
				nextPageIndex = CurrentPageIndex+1;
		
			if (CurrentPageIndex != nextPageIndex) 
			{
				sb.Append("<a href=\"");
				sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, GridRendererBase.concat(render, new string[] { "Page:", nextPageIndex.ToString() })));
				sb.Append("\""); 
				if (ChangeLinksColor)
					sb.Append(GridRendererBase.concat(render, new string[] { " style='color:#", GridRendererBase.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb(), null), "'" }));
				sb.Append(">");
				sb.Append(NextText);
				sb.Append("</a>");
			}
			else
				sb.Append(NextText);
			return sb.ToString();
		}

		/// <summary>
		/// Mirror of RenderNext: on page 1 PrevText is plain text; on any other page it links to
		/// CurrentPageIndex - 1.
		/// </summary>
		internal string RenderPrev() 
		{	
			int prevPageIndex;
			StringBuilder sb = new StringBuilder();
			StringBuilder render = new StringBuilder();
			if (CurrentPageIndex == 1)
				prevPageIndex = CurrentPageIndex;
			else 
				prevPageIndex = CurrentPageIndex-1;

			if (CurrentPageIndex != prevPageIndex) 
			{
				sb.Append("<a href=\"");
				sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, GridRendererBase.concat(render, new string[] { "Page:", prevPageIndex.ToString() })));
				sb.Append("\""); 
				if (ChangeLinksColor)
					sb.Append(GridRendererBase.concat(render, new string[] { " style='color:#", GridRendererBase.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb(), null), "'" }));
				sb.Append(">");
				sb.Append(PrevText);
				sb.Append("</a>");
			}
			else
				sb.Append(PrevText);
			return sb.ToString();
		}
		#endregion

		#region

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 Browsable(false)]
		public override object SaveViewState()
		{
			// Saves a three-slot array in the order base state, style state, custom labels.
			// LoadViewState reads the same order.
			object baseState = null;
			object styleState = null;
			object customLabelsState = null;

			baseState = base.SaveViewState();

			// The style's state is saved only when it holds settings, so an empty style leaves
			// slot 1 null.
			if(HasStyle)
				styleState = ((System.Web.UI.IStateManager)Style).SaveViewState();

			if (customLabels != null) 
			{
				customLabelsState = new ArrayList();
				IEnumerator enumerator = customLabels.GetEnumerator();
				enumerator.Reset();
				while (enumerator.MoveNext()) 
				{
					// Only string labels are persisted. A single non-string item empties the list
					// and stops the loop, so the labels then persist as nothing at all.
					if (enumerator.Current is string)
						((ArrayList)customLabelsState).Add(enumerator.Current);
					else 
					{
						((ArrayList)customLabelsState).Clear();
						break;
					}
				}

				// An empty or cleared list is stored as null, so it does not count toward saving
				// anything.
				if (customLabelsState != null && ((ArrayList)customLabelsState).Count == 0)
					customLabelsState = null;
			}

			// When all three slots are null, null is returned rather than an array of nulls.
			if (baseState != null || styleState != null || customLabelsState != null)
				return new object[] { baseState, styleState, customLabelsState };

			return null;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 Browsable(false)]
			public override void LoadViewState(object savedState)
		{
			object[] state = null;

			if (savedState == null)
				return;

			state = (object[])savedState;

			// Anything other than the three-slot array written by SaveViewState is rejected with
			// an ArgumentException.
			if (state.Length != 3)
				throw new ArgumentException("Invalid ViewState");

			if (state[0] != null)
				base.LoadViewState(state[0]);

			// Reading Style creates the style on demand, so saved style state always has an object
			// to load into.
			if (state[1] != null)
				((System.Web.UI.IStateManager)Style).LoadViewState(state[1]);

			// Restored labels come back as an ArrayList of strings, whatever sequence was assigned
			// before saving.
			if (state[2] != null)
				customLabels = (ArrayList)state[2];
		}

		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override void TrackViewState()
		{
			base.TrackViewState();

			// Only a style that already holds settings starts tracking; a style created later gets
			// the tracking flag from its constructor through IsTrackingViewState.
			if(HasStyle)
				((System.Web.UI.IStateManager)Style).TrackViewState();

			if (customLabels != null && customLabels is System.Web.UI.IStateManager)
				((System.Web.UI.IStateManager)customLabels).TrackViewState();
		}

			#endregion

		#region
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 Browsable(false)]
		public override void CreateBackup()
		{
			// CreateBackup, Commit and Rollback each act on the base state first and then on the
			// style, but on the style only when HasStyle is true at the time of the call.
			base.CreateBackup();
			if ( this.HasStyle )
				this.Style.CreateBackup();
		}

		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override void Commit()
		{
			base.Commit ();
			if ( this.HasStyle == true )
				this.Style.Commit();
		}

		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override void Rollback()
		{
			base.Rollback();
			if ( this.HasStyle == true )
				this.Style.Rollback();
		}
		#endregion
	}
}
