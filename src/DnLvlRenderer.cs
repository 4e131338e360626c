/*
 * Writes a grid layout as plain nested HTML tables. It uses inline style attributes in place of
 * CSS classes, and javascript: links to client functions in place of client-side event wiring.
 * RenderTableFrame drives the page: a hidden scroll input, an outer div, top external content and
 * pager, then the heading area, RenderTable and the status line, then bottom pager and external
 * content. RenderTable writes headers, data rows and footers. Expanded rows go through
 * RenderHiddenRow, which moves the shared currentBand to the child band, calls RenderTable again
 * and moves it back, so every style and column decision depends on currentBand matching the rows
 * being written. User actions are encoded as command strings passed to igtbl_doPostBack, such as
 * "Sort:band_column", "Toggle:level" and "GroupByDrop:...". Several base steps are overridden with
 * empty bodies, so they produce no output here.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.Shared;
using System.Security;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Specializes the DHTML grid renderer. The layout (lo), the current band (currentBand), the
	/// output writer (o) and the write/indent helpers all come from the base class.
	/// </summary>
	internal class RenderDnLvlHTML : RenderDHTMLGrid
	{
		/// <summary>
		/// The layout given here becomes lo, which every override reads for styles, bands, rows,
		/// strings and image URLs.
		/// </summary>
		public RenderDnLvlHTML( UltraGridLayout lo )
			: base ( lo )
		{
		}


		protected override void RenderTableFrame()
		{
			indent();

			// The hidden input named after the grid holds "ScrollTop=n" only when the stored
			// scroll offset is positive. For example, scrollTop 40 gives value="ScrollTop=40",
			// while 0 leaves the value empty.
			string scrollTopStr = "";
			if ( lo.scrollTop > 0 )
			{
                scrollTopStr = concat("ScrollTop=", lo.scrollTop.ToString());
			}
			iwl( concat("<input type='hidden' name='", lo.Name , "' value=\"" , scrollTopStr , "\">" ) );

			// The frame div forces overflow:visible and width:100%. The other declarations are
			// copied from FrameStyle one property at a time, so the order of these calls is the
			// order of the declarations in the style attribute.
			iw( "<div " );
			w( concat("name=\"" , lo.Name , "_div\"" ) );
			w( " Style=\"overflow:visible;" );
			writeStyle( lo.FrameStyle, "font" );
			writeStyle( lo.FrameStyle, "background" );
			writeStyle( lo.FrameStyle, "border-color" );
			writeStyle( lo.FrameStyle, "border-left-color" );
			writeStyle( lo.FrameStyle, "border-top-color" );
			writeStyle( lo.FrameStyle, "border-right-color" );
			writeStyle( lo.FrameStyle, "border-bottom-color" );
			writeStyle( lo.FrameStyle, "color" );
			writeStyle( lo.FrameStyle, "border-width" );
			writeStyle( lo.FrameStyle, "border-left-width" );
			writeStyle( lo.FrameStyle, "border-top-width" );
			writeStyle( lo.FrameStyle, "border-right-width" );
			writeStyle( lo.FrameStyle, "border-bottom-width" );
			w( concat("width:100%;") );
			writeStyle( lo.FrameStyle, "margin" );
			writeStyle( lo.FrameStyle, "padding" );
			writeStyle( lo.FrameStyle, "cursor" );
			writeStyle( lo.FrameStyle, "background-image" );
			writeStyle( lo.FrameStyle, "" );
			w( "\"" );
			wl( ">" );


			// The same consumer object is used for both external render passes, so Location must
			// be set before each RenderExternal call to say which slot is being filled.
			lo.Grid.mRendererConsumer.Location = RenderLocation.Top; 
			lo.Grid.mRendererConsumer.RenderExternal( o );


			// The pager is written above the grid only when paging is on and its appearance is
			// Both or Top. The matching check after the table handles Both or Bottom, so Both
			// draws it twice.
			if ( lo.Pager != null && lo.Pager.AllowPaging )
			{
				if ( lo.Pager.PagerAppearance == PagerAppearance.Both || lo.Pager.PagerAppearance == PagerAppearance.Top )
				{
					lo.Pager.RenderPagerDnLvl( this, lo );
				}
			}

			// With no root rows, a placeholder text replaces the heading area, table and status
			// line, and no column headers are written.
			if ( lo.Grid.Rows.Count == 0 )
			{
				indent();
				iwl( "Table control" );
				outdent();
			}
			else
			{
				RenderHeadingArea();
				RenderTable( lo.Grid.Rows );
				RenderStatusLineArea();
			}

			if ( lo.Pager != null && lo.Pager.AllowPaging )
			{
				if ( lo.Pager.PagerAppearance == PagerAppearance.Both || lo.Pager.PagerAppearance == PagerAppearance.Bottom )
				{
					lo.Pager.RenderPagerDnLvl( this, lo );
				}
			}

			lo.Grid.mRendererConsumer.Location = RenderLocation.Bottom; 
			lo.Grid.mRendererConsumer.RenderExternal( o );


			// This outdent pairs with the indent at the start of the method, so the closing div
			// lines up with the hidden input.
			outdent();

			iwl( "</div>" );
		}


		/// <summary>
		/// Writes one HTML table for a rows collection of currentBand. Child bands reach this
		/// method again through RenderHiddenRow, so nested tables appear inside a cell of the
		/// parent row.
		/// </summary>
		protected override void RenderTable( RowsCollection rows )
		{
			indent();

            // The two branches differ only in border='1' versus border='0'. A border is drawn when
            // the default row style has a border style other than None and a width not equal to
            // zero. The id G_name is written only when the band index is 0 or below, so nested
            // tables do not repeat it. height='100%' is added only when neither the band nor the
            // layout sets a row height.
            if (this.lo.RowStyleDefault.BorderStyle != BorderStyle.None && this.lo.RowStyleDefault.BorderWidth != Unit.Parse("0"))
            {
                this.iw("<table" + ((this.currentBand.Index <= 0) ? (" id='G_" + this.lo.Name + "'") : "") + " width='100%'" + ((this.currentBand.DefaultRowHeight == Unit.Empty && this.lo.RowHeightDefault == Unit.Empty) ? " height='100%'" : "") + " border='1' cellpadding='" + this.currentBand.CellPaddingResolved.ToString() + "' cellspacing='" + this.currentBand.CellSpacingResolved.ToString() + "'" + (!this.lo.Section508Compliant ? "" : (" summary='" + ((this.currentBand.BaseTableName != null) ? this.currentBand.BaseTableName : "") + "'")));
            }
            else
            {
                this.iw("<table" + ((this.currentBand.Index <= 0) ? (" id='G_" + this.lo.Name + "'") : "") + " width='100%'" + ((this.currentBand.DefaultRowHeight == Unit.Empty && this.lo.RowHeightDefault == Unit.Empty) ? " height='100%'" : "") + " border='0' cellpadding='" + this.currentBand.CellPaddingResolved.ToString() + "' cellspacing='" + this.currentBand.CellSpacingResolved.ToString() + "'" + (!this.lo.Section508Compliant ? "" : (" summary='" + ((this.currentBand.BaseTableName != null) ? this.currentBand.BaseTableName : "") + "'")));
            }
            // bandNo records the band index on the table, so a nested table for band 1 carries
            // bandNo='1'.
            this.w(" bandNo='" + this.currentBand.Index.ToString() + "' ");
			// Only the root table gets the table-event hook. It is empty in this class, so the
			// call writes nothing here.
			if ( currentBand.Index == 0 )
			{
				RenderTableEvent();
			}
			wl( ">" );
			
			indent();

			// Headers, data and footers must be written in this order, because the footer row is a
			// plain tr placed after the data rows.
			RenderColumnsHeaders( rows );

			RenderTableData( rows );


			RenderColumnsFooters( rows );


			outdent();
	

			iwl( "</table>" );

			outdent();
		}


		protected override void RenderTableEvent()
		{
		}


		protected override void RenderColumnsHeaders( RowsCollection rows )
		{
			// An empty collection produces neither a header block nor any header cells.
			if ( rows.Count == 0 )
				return;

			// In OutlookGroupBy view, a collection whose first row is a group-by row gets no
			// thead, because group rows span the whole width.
			if ( lo.ViewType != ViewType.OutlookGroupBy || ! ( rows[0] is GroupByRow ) )
			{
				iw( "<thead " );
				if ( lo.HeaderStyleMerged.Height != Unit.Empty )
				{
					w( concat("style='height:" , lo.HeaderStyleMerged.Height.ToString() , ";' " ) );
				}
				w( "" );
				wl( ">" );


				indent();


				// These blank leading header cells (one for the expansion column when there is
				// more than one band, one for row selectors when enabled) line up with the cells
				// RenderRowLabel writes in front of each data row.
				if ( lo.Bands.Count > 1 )
				{
					iw( "<th width='1%' " );
					RenderColumnNonSelHeaderStyleClass();
					wl( concat("><img src='" , lo.ImageUrls.BlankImageResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='22' height='22'></th>" ) );
				}
				
				if ( rows.Band.RowSelectorsResolved != RowSelectors.No )
				{
					iw( "<th width='1%' " );
					RenderColumnNonSelHeaderStyleClass();
					wl( concat("><img src='" , lo.ImageUrls.BlankImageResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='22' height='22'></th>" ) );
				}


				// The edit header uses the style of the band's first column for its font wrapper,
				// so the band needs at least one column when updating is allowed. RenderRowData
				// writes the matching edit cell in each row.
				if ( currentBand.AllowUpdateResolved == AllowUpdate.Yes )
				{
					iw( concat("<th align='center' style='" ) );

					w( writeStyles( rows.Band.HeaderStyleMerged ,"" ) );

					w( concat("'>") );

					RenderColumnHeaderBeforeText( rows.Band.Columns[0] );

					w( lo.Strings.DownLevelEditColumnHeader );

					RenderColumnHeaderAfterText( rows.Band.Columns[0] );

					wl("");
				}


				// The delete header follows the same rule as the edit header and matches the
				// delete cell RenderRowData writes after the edit cell.
				if ( currentBand.AllowDeleteResolved == AllowDelete.Yes )
				{
					iw( concat("<th align='center' style='" ) );

					w( writeStyles( rows.Band.HeaderStyleMerged ,"" ) );

					w( concat("'>" ) );

					RenderColumnHeaderBeforeText( rows.Band.Columns[0] );

					w( lo.Strings.DownLevelDeleteColumnHeader );

					RenderColumnHeaderAfterText( rows.Band.Columns[0] );

					wl("");
				}


				// Every column of currentBand is passed in; RenderColumnHeader itself drops
				// hidden, server-only and most grouped columns.
				foreach ( UltraGridColumn column in currentBand.Columns )
				{
					RenderColumnHeader( column );
				}

				outdent();

				iwl( "</thead>" );
			}
		}


		protected override void RenderHeaderStationary()
		{
		}


		protected override void RenderColumnsFooters( RowsCollection rows )
		{
			if ( rows.Count == 0 )
				return;

			if ( lo.ViewType != ViewType.OutlookGroupBy || ! ( rows[0] is GroupByRow ) )
			{
				// The footer row is written only when the band resolves column footers to Yes. Its
				// leading blank cells mirror the header's expansion, selector, edit and delete
				// cells, so the columns stay aligned.
				if ( currentBand.ColFootersVisibleResolved == ShowMarginInfo.Yes )
				{
					iw( "<tr" );
					if ( lo.FooterStyleDefault.Height != Unit.Empty )
					{
						w( concat(" style='height:" , lo.FooterStyleDefault.Height.ToString() , ";'" ) );
					}
					wl( ">" );


					indent();


					if ( lo.Bands.Count > 1 )
					{
						iw( "<td " );
						RenderRowExpAreaStyleClass();
						wl( "></td>" );
					}
				
					if ( rows.Band.RowSelectorsResolved != RowSelectors.No )
					{
						iw( "<td " );
						RenderRowLabelStyleClass( null );
						wl( "></td>" );
					}

					if ( currentBand.AllowUpdateResolved == AllowUpdate.Yes )
					{
						iw( concat("<td style='" ) );

						w( writeStyles( rows.Band.FooterStyleMerged, "" ) );

						w( concat("'>" ) );

						RenderColumnFooterBeforeText( rows, rows.Band.Columns[0] );

						// The edit and delete footer cells carry no text, only the optional font
						// wrapper taken from the first column's footer style.
						w( "" );

						RenderColumnFooterAfterText( rows, rows.Band.Columns[0] );

						wl("");
					}

					if ( currentBand.AllowDeleteResolved == AllowDelete.Yes )
					{
						iw( concat("<td style='" ) );

						w( writeStyles( rows.Band.FooterStyleMerged, "" ) );

						w( concat("'>" ) );

						RenderColumnFooterBeforeText( rows, rows.Band.Columns[0] );

						w( "" );

						RenderColumnFooterAfterText( rows, rows.Band.Columns[0] );

						wl("");
					}

					foreach ( UltraGridColumn column in currentBand.Columns )
					{
						RenderColumnFooter( rows, column );
					}

					outdent();

					iwl( "</tr>" );
				}
			}
		}


		protected override void RenderFooterStationary()
		{
		}


		protected override void RenderColumnHeader( UltraGridColumn column )
		{
			// Hidden and server-only columns get no header cell. RenderRowData skips the same
			// columns, so header and data cell counts agree.
			if ( column.Hidden || column.ServerOnly )
				return;

			// A grouped column's header is kept only if it is the last entry in SortedColumns and
			// every column of the band is grouped. For example, in a band with 3 columns and 1
			// grouped, 1 differs from 3, so that header is skipped.
			if ( column.IsGroupByColumn )
			{
				if ( currentBand.SortedColumns.IndexOf( column ) != currentBand.SortedColumns.Count - 1 || currentBand.GrouppedColumnsCount() != currentBand.Columns.Count )
					return;
			}

			iw( "<th" );

			RenderColumnHeaderPreArea( column );

			w( ">" );

			RenderColumnHeaderBeforeText( column );


			// The group icon posts "GroupByDrop:group:b:c:true:band:b". For band 0, column 2 the
			// command is "GroupByDrop:group:0:2:true:band:0".
			if ( column.AllowGroupBy == AllowGroupBy.Yes && lo.ViewType == ViewType.OutlookGroupBy )
			{
				w( "<a href=\"javascript:igtbl_doPostBack('" );
				w( ((System.Web.UI.Control)lo.Grid).UniqueID );
				w( "','GroupByDrop:group:" );
				w( currentBand.Index.ToString() );
				w( ":" );
				w( column.Index.ToString() );
				w( ":true:band:" );
				w( currentBand.Index.ToString() );
				w( concat("');\"><img src=\"" , lo.ImageUrls.GroupByImageResolved , "\" border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>" ) );
			}


			// A sortable header becomes a link that posts "Sort:b_c". For band 0, column 3 that is
			// "Sort:0_3", and the onclick handler appends ":true" to the href when Shift is held.
			if ( column.SortIndicator != SortIndicator.Disabled && column.IsSortable() )
			{
				w( "&nbsp;<a href=\"javascript:igtbl_doPostBack('" );
				w( ( (System.Web.UI.Control)lo.Grid ).UniqueID );
				w( "','Sort:" );
				w( currentBand.Index.ToString() );
				w ( "_" );
				w( column.Index.ToString() );
				w( "');\" onclick='if(event.shiftKey) this.href+=\":true\"'>" );
				w( column.HeaderText );
				w( "</a>" );
			}
			else if ( column.IsSelectable() )
			{
				w( "&nbsp;<a href=\"javascript:igtbl_doPostBack('" );
				w( ( (System.Web.UI.Control)lo.Grid ).UniqueID );
				w( "','Select:" );
				w( currentBand.Index.ToString() );
				w ( "_" );
				w( column.Index.ToString() );
				w( "');\">" );
				w( column.HeaderText );
				w( "</a>" );
			}
			else
			{
				w( "&nbsp;" );
				w( column.HeaderText );
				w( "&nbsp;" );
			}


			RenderColumnHeaderAfterText( column );


			// A sort image follows the text only for columns in SortedColumns whose indicator is
			// Ascending or Descending. Any other indicator value writes no image.
			if ( currentBand.SortedColumns.Contains( column ) )
			{
				switch ( column.SortIndicator ) 
				{
					case SortIndicator.Ascending:
						w( concat(" <img src='" , lo.ImageUrls.SortAscendingResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='12' height='12' imgType='sort'>" ) );
						break;
					case SortIndicator.Descending:
						w( concat(" <img src='" , lo.ImageUrls.SortDescendingResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='12' height='12' imgType='sort'>" ) );
						break;
				}
			}
			wl( "" );
		}


		protected override void RenderColumnHeaderPreArea( UltraGridColumn column )
		{
			// The style is resolved from the column. A width attribute is written only when the
			// column sets a width, and align uses the lower-cased enum name, such as "center".
			GridItemStyle style = ResolveStyle( column );
			if ( column.Width != Unit.Empty )
			{
				w( concat(" width='" , column.Width.ToString() , "'" ) );
			}
			if ( style.HorizontalAlign != HorizontalAlign.NotSet )
			{
				w( concat(" align='" , style.HorizontalAlign.ToString().ToLower(CultureInfo.CurrentCulture) , "'" ) );
			}
			w( ResolveStyleString(column) );
		}


		protected override void RenderColumnHeaderBeforeText( UltraGridColumn column )
		{
			GridItemStyle style = ResolveStyle( column );
			// A font tag opens only when the style has a font or a foreground color that is
			// neither Empty nor Transparent. The After method repeats the same test to close it,
			// so both must see the same resolved style or the tags will not balance.
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "<font style='" );
				if ( ! style.IsFontEmpty() )
				{
					w( WriteFont( style.Font, "" ) );
				}
				if ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent )
				{
					w( concat( "color:" , writeColor( style.ForeColor ) , ";" ) );
				}
				w( "'>" );
			}
		}


		protected override void RenderColumnHeaderAfterText( UltraGridColumn column )
		{
			GridItemStyle style = ResolveStyle( column );
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "</font>" );
			}
		}


		/// <summary>
		/// The footer cell's attributes come only from the inline footer style of the column.
		/// </summary>
		protected override void RenderColumnFooterPreArea( RowsCollection rows, UltraGridColumn column )
		{
			RenderColumnFooterStyleClass( column );
		}


		protected override void RenderColumnFooterBeforeText( RowsCollection rows, UltraGridColumn column )
		{
			// Same open-and-close rule as the header wrapper, but resolved from the column's
			// footer style. RenderColumnFooterAfterText must test the same style.
			GridItemStyle style = ResolveColumnFooterStyle( column );
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "<font style='" );
				if ( ! style.IsFontEmpty() )
				{
					w( WriteFont( style.Font, "" ) );
				}
				if ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent )
				{
					w( concat( "color:" , writeColor( style.ForeColor ) , ";" ) );
				}
				w( "'>" );
			}
		}


		protected override void RenderColumnFooterAfterText( RowsCollection rows, UltraGridColumn column )
		{
			GridItemStyle style = ResolveColumnFooterStyle( column );
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "</font>" );
			}
		}


		/// <summary>
		/// rowStr, the row's level string, identifies the row in the expand, collapse, toggle and
		/// select calls written below.
		/// </summary>
		protected override void RenderRowLabel( UltraGridRow row )
		{
			string rowStr = row.GetRowLevel( true );
 
			if ( lo.Bands.Count > 1 )
			{
				iw( "<td " );
				RenderRowExpAreaStyleClass();
				// An explicit width is written only when the band's resolved indentation is not
				// 22.
				if ( currentBand.IndentationResolved != 22 )
				{
					w( concat(" width='" , currentBand.IndentationResolved.ToString() , "'" ) );
				}
				w( ">" );

				// The expander is shown in two cases. The first is load-on-demand (Manual or
				// Automatic) with row.ShowExpand. The second is a row with children, in a band
				// that is expandable (either directly, or NotSet with the layout default Yes),
				// whose next band is not hidden. The next-band lookup requires a band at index
				// currentBand.Index + 1.
				if ( 
						( ( lo.LoadOnDemand == LoadOnDemand.Manual || lo.LoadOnDemand == LoadOnDemand.Automatic ) &&  row.ShowExpand  ) || 
					( row.Rows.Count > 0 && ( lo.Bands[currentBand.Index].Expandable == Expandable.Yes 
					||  ( lo.Bands[currentBand.Index].Expandable == Expandable.NotSet && lo.ExpandableDefault == Expandable.Yes ) )
					&& ! lo.Bands[currentBand.Index + 1].Hidden ) )
				{
					
					// The band's own collapse or expand image wins when set; otherwise the
					// layout's image is used. A null result becomes an empty src.
					string imgUrl = "";
					if ( row.Expanded )
					{
						if ( currentBand.CollapseImage == null || currentBand.CollapseImage.Length == 0 )
						{
							imgUrl = lo.ImageUrls.CollapseImageResolved;
						}
						else
						{
							imgUrl = currentBand.CollapseImageResolved;
						}
					}
					else
					{
						if ( currentBand.ExpandImage == null || currentBand.ExpandImage.Length == 0 )
						{
							imgUrl = lo.ImageUrls.ExpandImageResolved;
						}
						else
						{
							imgUrl = currentBand.ExpandImageResolved;
						}
					}
					if ( imgUrl == null )
						imgUrl = "";

					// Automatic load-on-demand expands and collapses on the client. Every other
					// mode posts "Toggle:rowStr" back to the server.
					if ( lo.LoadOnDemand == LoadOnDemand.Automatic )
					{
						if ( row.Expanded )
						{
							w( concat("<a href=\"javascript:igtbl_collapseRow('", lo.Name , "','", rowStr , "','');\"><img src=\"" , imgUrl , "\"  border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>" ) );
						}
						else
						{
							w( concat("<a href=\"javascript:igtbl_expandRow('", lo.Name , "','", rowStr , "','');\"><img src=\"" , imgUrl , "\"  border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>" ) );
						}
					}
					else
					{
						w( "<a href=\"javascript:igtbl_doPostBack('" );
						w( ( (System.Web.UI.Control)lo.Grid ).UniqueID );
						w( "','Toggle:" );
						w( rowStr );
						w( concat ( "');\"><img src=\"" , imgUrl , "\"  border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>" ) );
					}
				}
				else
				{
					w( "" );
				}
				wl("");
			}

			if ( row.Band.RowSelectorsResolved != RowSelectors.No )
			{
				iw( "<td align=center " );
				RenderRowLabelStyleClass( row );
				w( ">" );


				// The active row is lo.ActiveRow, or else the row of lo.ActiveCell. Only that row
				// gets the current-row image, with the band image taking precedence over the
				// layout image.
				UltraGridRow activeRow = null;
				if ( lo.ActiveRow != null || lo.ActiveCell != null )
				{
					activeRow = lo.ActiveRow;
					if ( activeRow == null )
					{
						activeRow = lo.ActiveCell.Row;
					}
					if ( activeRow == row )
					{
						string imgUrl = "";
						if ( currentBand.CurrentRowImage == null || currentBand.CurrentRowImage.Length == 0 )
						{
							if ( lo.ImageUrls.CurrentRowImage != null )
							{
								imgUrl = lo.ImageUrls.CurrentRowImageResolved;
							}
						}
						else
						{
							imgUrl = currentBand.CurrentRowImageResolved;
						}

						if ( row.IsSelectable() )
						{
							w( concat("<a href=\"javascript:igtbl_selectRow('", lo.Name , "','" , rowStr , "')\">" ) );
						}
						// The current-row image id is name + "r" + GetRowLevel() + "_triImg". It
						// uses the parameterless level form, unlike rowStr.
						w( concat("<img id='" , lo.Name , "r" , activeRow.GetRowLevel() , "_triImg' src=\"" , imgUrl , "\" border='0'" , lo.Section508Compliant ? " alt=''" : "" , ">" ) );
						if ( row.IsSelectable() )
						{
							w( "</a>" );
						}
					}
				}
				// Other selectable rows get a blank 22x22 image linked to igtbl_selectRow. A row
				// that is not selectable gets an empty selector cell body.
				if ( activeRow != row && row.IsSelectable() )
				{
					w( concat("<a href=\"javascript:igtbl_selectRow('", lo.Name , "','" , rowStr , "')\"><img src='" , lo.ImageUrls.BlankImageResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='22' height='22'></a>" ) );
				}
				else if ( !row.IsSelectable() )
				{
					w( "" );
				}

				wl( "");
			}
		}


		protected override void RenderCellBeforeText( UltraGridCell cell )
		{
			// The cell's font wrapper follows the same open-and-close test as headers, using the
			// style resolved for the cell.
			GridItemStyle style = ResolveStyle( cell );
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "<font style='" );
				if ( ! style.IsFontEmpty() )
				{
					w( WriteFont( style.Font, "" ) );
				}
				if ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent )
				{
					w( concat( "color:" , writeColor( style.ForeColor ) , ";" ) );
				}
				w( "'>" );
			}
		}


		protected override void RenderCellAfterText( UltraGridCell cell )
		{
			GridItemStyle style = ResolveStyle( cell );
			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "</font>" );
			}
		}


		/// <summary>
		/// Builds the cell content from the column type. The result is null or a string. Null falls
		/// through to the column's null text at the end.
		/// </summary>
		protected override void RenderCellText( UltraGridCell cell )
		{
			String text = null;
			ColumnType cType = cell.Column.Type;

			switch ( cType )
			{
				case ColumnType.NotSet:
				default:
					// When the row is Modified and its band allows updates, the cell becomes a
					// text input named name + "Cell" + level + "_" + cell position. For grid G1,
					// level 0_2 and cell 3, the name is G1Cell0_2_3.
					if ( cell.Row.DataChanged == DataChanged.Modified && cell.Row.Band.AllowUpdateResolved == AllowUpdate.Yes  )
					{
						text = concat("<input name='" , lo.Name , "Cell" , cell.Row.GetRowLevel( true ) , "_" , cell.Row.Cells.IndexOf( cell ).ToString() , "' type=text size=12 value='" , cell.Row.GetCellText( cell.Column ) , "' />" );
					}
					else
					{
						text = cell.Row.GetCellText( cell.Column );
					}
					break;
				case ColumnType.CheckBox:
					text = cell.Row.GetCellText( cell.Column );
					if ( cell.Row.DataChanged == DataChanged.Modified && cell.Row.Band.AllowUpdateResolved == AllowUpdate.Yes  )
					{
						// The checkbox state is taken from a Boolean value directly. A null value,
						// or text that is empty or "false" in any case, gives unchecked. Anything
						// else, such as text "1", gives checked.
						bool val = false;
						if ( cell.Value is Boolean )
							val = (bool)cell.Value;
						else if ( cell.Value == null || ( cell.Value is String && ( text.Length == 0 || text.ToLower( CultureInfo.CurrentCulture ) == "false" ) ) || text.ToLower( CultureInfo.CurrentCulture) == "false" )
							val = false;
						else
							val = true;

						text = concat("<input name='" , lo.Name , "Cell" , cell.Row.GetRowLevel( true ) , "_" , cell.Row.Cells.IndexOf( cell ).ToString() , "' type=checkbox" , val ? " checked" : "" , ">" );
					}
					break;
				// Buttons are written in every row state. igtbl_btnClick receives the grid name
				// and name + "rc" + level + "_" + column index; this id uses column.Index, not the
				// cell position.
				case ColumnType.Button:
					text = concat("<input type=button style='width:100%;' value='" , cell.Row.GetCellText( cell.Column ) , "' onclick='igtbl_btnClick(\"" , lo.Name , "\",\"" , lo.Name , "rc" , cell.Row.GetRowLevel() , "_" , cell.Column.Index.ToString() , "\");'>" );
					break;
				case ColumnType.HyperLink:
					if ( cell.Row.DataChanged == DataChanged.Modified && cell.Row.Band.AllowUpdateResolved == AllowUpdate.Yes  )
					{
						text = concat("<input name='" , lo.Name , "Cell" , cell.Row.GetRowLevel( true ) , "_" , cell.Row.Cells.IndexOf( cell ).ToString() , "' type=text size=12 value='" , cell.Row.GetCellText( cell.Column ) , "' />" );
					}
					else
					{
						String href = cell.Row.GetCellText( cell.Column );
						if ( href != null )
						{
							// Link text containing '@' gets a mailto: prefix. Empty text shows a
							// non-breaking space, and null text shows the column's null text
							// inside an empty href.
							text = concat("<a href=\"" , href.IndexOf('@') < 0 ? "" : "mailto:" , href , "\">" , href.Length == 0 ? "&nbsp;" : href , "</a>" );
						}
						else
						{
							text = concat("<a href=\"\">" , cell.Column.NullTextResolved == null || cell.Column.NullTextResolved.Length == 0 ? "&nbsp;" : cell.Column.NullTextResolved , "</a>" );
						}
					}
					break;
			}


			// Non-empty text is written as is, and an empty string writes nothing. A null result
			// falls back to NullTextResolved when that is non-empty.
			if ( text != null )
			{
				if ( text.Length > 0 )
				{
					w( text );
				}
				else
				{
					w( "" );
				}
			}
			else
				if ( cell.Column.NullTextResolved != null && cell.Column.NullTextResolved.Length > 0 )
				{
					w( cell.Column.NullTextResolved );
				}
				else
				{
					w( "" );
				}
		}



		protected override void RenderCellPreArea( UltraGridRow row, UltraGridColumn column )
		{
			// The cell is fetched by column.Index, so row.Cells is expected to be in the same
			// order as the band's columns.
			UltraGridCell cell = row.Cells[column.Index];
			GridItemStyle style = ResolveStyle( cell );
			if ( style.HorizontalAlign != HorizontalAlign.NotSet )
			{
				w( concat(" align=" , style.HorizontalAlign.ToString().ToLower(CultureInfo.CurrentCulture) ) );
			}
			w( ResolveStyleString(cell) );
		}



		/// <summary>
		/// Child rows of a normal row belong to the next band, so currentBand is advanced here and
		/// restored after the if-block on every path. A group-by row's children stay in the same
		/// band, so it is not moved.
		/// </summary>
		protected override void RenderHiddenRow( UltraGridRow row )
		{
			if ( ! ( row is GroupByRow ) )
			{
				currentBand = lo.Bands[currentBand.Index + 1];
			}

			if ( row.Expanded )
			{
				// The child-rows tr gets the id name + "rh" + level, and it is written only for
				// expanded rows. Collapsed rows still pass through the band switch and restore.
				iwl( concat("<tr id='" , lo.Name , "rh" , row.GetRowLevel( true ) , "'>" ) );
				indent();

				iw( "<td " );
				if ( ! ( row is GroupByRow ) )
				{
					RenderRowExpAreaStyleClass();
					wl( "></td>" );

					iw( "<td " );
					RenderRowLabelStyleClass( row );
					wl( "></td>" );

					// The colspan counts all columns plus one each for the edit and delete cells.
					// For example, 5 columns with both update and delete allowed give colspan='7'.
					// The two empty cells before it sit under the expansion and selector columns.
					iwl( concat("<td colspan='" , (row.Band.Columns.Count + (row.Band.AllowUpdateResolved == AllowUpdate.Yes ? 1 : 0) + (row.Band.AllowDeleteResolved == AllowDelete.Yes ? 1 : 0)).ToString() , "' style=\"border:0;\">" ) );
				}
				else
				{
					wl( ">" );
				}


				indent();


				if ( row is GroupByRow )
				{
					// Group-by children are wrapped in a one-row table whose first cell is a blank
					// image, indenting the nested table.
					iwl( concat("<table width='100%' border='0' cellpadding='0' cellspacing='0'" , lo.Section508Compliant?" summary=''":"" , "><tr><td width='1%'><img src='" , lo.ImageUrls.BlankImageResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='22' height='11'></td><td>" ) );
				}
				
				
				// This recursive call writes the child table with currentBand already set for the
				// children.
				RenderTable( row.Rows );


				if ( row is GroupByRow )
				{
					iwl( "</td></tr></table>" );
				}


				outdent();
				
				iwl( "</td>" );

				outdent();

				iwl( "</tr>" );
			}


			if ( !( row is GroupByRow ) )
			{
				currentBand = lo.Bands[currentBand.Index - 1];
			}
		}


		/// <summary>
		/// Writes the body of one data row: the optional edit and delete cells, then one cell per
		/// visible column, then the closing tr.
		/// </summary>
		protected override void RenderRowData( UltraGridRow row )
		{
				if ( currentBand.AllowUpdateResolved == AllowUpdate.Yes )
				{
					iw( concat("<td align='center' style='" ) );
					
					// The edit cell's style is the selected-row style, else the alternate-row
					// style, else the normal row style, so it matches the look of the row.
					if ( lo.SelectedRows.Contains( row ) )
					{
						w( writeStyles( row.Band.SelectedRowStyleMerged ,"" ) );
					}
					else if ( row.IsAlternate() )
					{
						w( writeStyles( row.Band.RowAlternateStyleMerged ,"" ) );
					}
					else
					{
						w( writeStyles( row.Band.RowStyleMerged ,"" ) );
					}

					w( concat("'>" ) );

					RenderCellBeforeText( row.Cells[0] );

					// visibleColumns counts cells whose column is not Hidden; server-only columns
					// are still counted. For example, 4 cells with 1 hidden pass 3 to
					// igtbl_updateRow.
					if ( row.DataChanged == DataChanged.Modified )
					{
						int visibleColumns = 0;

						for ( int i = 0; i < row.Cells.Count; i++ )
						{
							if ( ! row.Cells[i].Column.Hidden )
							{
								visibleColumns++;
							}
						}

						w( concat("<a href=\"javascript:igtbl_updateRow('" , lo.Name , "','" , row.GetRowLevel(true) , "'," , visibleColumns.ToString() , ")\">" , lo.Strings.DownLevelUpdatePrompt , "</a>&nbsp" ) );

						// Cancel posts "Cancel:level" to the server, while update and edit are
						// handled by client functions.
						w( "<a href=\"javascript:igtbl_doPostBack('" );
						w( ( (System.Web.UI.Control)lo.Grid ).UniqueID );
						w( "','Cancel:" );
						w( row.GetRowLevel(true) );
						w( concat ( "')\">" , lo.Strings.DownLevelCancelPrompt , "</a>" ) );

					}
					else
					{
						w( concat("<a href=\"javascript:igtbl_editRow('" , lo.Name , "','" , row.GetRowLevel(true) , "')\">" , lo.Strings.DownLevelEditPrompt , "</a>" ) );
					}

					RenderCellAfterText( row.Cells[0] );
					wl( "" );
				}


				// The delete cell uses the same style choice as the edit cell and always shows the
				// delete prompt link.
				if ( currentBand.AllowDeleteResolved == AllowDelete.Yes )
				{
					iw( concat("<td align=center style='" ) );
					
					if ( lo.SelectedRows.Contains( row ) )
					{
						w( writeStyles( row.Band.SelectedRowStyleMerged ,"" ) );
					}
					else if ( row.IsAlternate() )
					{
						w( writeStyles( row.Band.RowAlternateStyleMerged ,"" ) );
					}
					else
					{
						w( writeStyles( row.Band.RowStyleMerged ,"" ) );
					}

					w( concat("'>" ) );

					RenderCellBeforeText( row.Cells[0] );

					w( concat("<a href=\"javascript:igtbl_deleteRow('" , lo.Name , "','" , row.GetRowLevel( true ) , "')\">" , lo.Strings.DownLevelDeletePrompt , "</a>" ) );

					RenderCellAfterText( row.Cells[0] );
					wl( "" );
				}


				// Hidden and server-only columns are skipped, matching the header rule, so header
				// and data cells stay aligned.
				foreach ( UltraGridColumn column in row.Band.Columns )
				{
					if ( column.Hidden || column.ServerOnly )
						continue;
					RenderCell( row, column );
				}

				outdent();

				siwl( "</tr>" );
		}

		
		/// <summary>
		/// Writes a group-by row as a tr with id name + "gr" + level holding an inner table. A
		/// width of 0 means 100%, and any other value is in pixels, so 300 becomes "300px".
		/// </summary>
		protected override void RenderRowGroupBy( GroupByRow row, int width )
		{
			iw( "<tr " );

			string rowStr = row.GetRowLevel(true);
			
			w( concat("id='" , lo.Name , "gr" , rowStr , "' " ) );
			if ( row.HeightResolved != Unit.Empty )
			{
				w( concat("style='height:" , row.HeightResolved.ToString() , ";' " ) );
			}
			if ( row.Expanded )
			{
				w( "expanded='true' " );
			}
			w( "groupRow='true' " );
			wl( "><td>" );
			indent();

			iw( concat("<table width='" , width == 0 ? "100%" : width.ToString()+"px" , "' height='100%' border='0' cellpadding='0' cellspacing='0'" , lo.GroupByRowStyleDefault.BackColor != Color.Empty && lo.GroupByRowStyleDefault.BackColor != Color.Transparent ? concat(" bgcolor='#" , tohex( lo.GroupByRowStyleDefault.BackColor.ToArgb() ) , "'" , lo.Section508Compliant?" summary=''":"" ) : "" ) );
			// The inner table takes the current band index as bandNo. Its row id is name + "sgr" +
			// level and is flagged selected when the row is in SelectedRows.
			w( concat("bandNo=" , currentBand.Index.ToString() , "><tr id='" , lo.Name , "sgr" , rowStr , "'" ) );
			if ( lo.SelectedRows.Contains( row ) )
			{
				w( " selected='true'" );
			}
			w( concat(" groupRow='true'><td id='" , lo.Name , groupByRowClassStr , rowStr , "_0' groupRow='true'" ) );
			if ( lo.SelectedRows.Contains( row ) )
			{
				RenderSelectedGroupByRowStyleClass( row.Band );
			}
			else
			{
				RenderGroupByRowStyleClass( row );
			}
			wl( ">" );

			indent();

			// The expander rule matches RenderRowLabel except that it does not check whether the
			// next band is hidden, since group children stay in the same band.
			if (
				( ( lo.LoadOnDemand == LoadOnDemand.Manual || lo.LoadOnDemand == LoadOnDemand.Automatic ) &&  row.ShowExpand  ) || 
				( row.Rows.Count > 0 && ( lo.Bands[currentBand.Index].Expandable == Expandable.Yes 
				||  ( lo.Bands[currentBand.Index].Expandable == Expandable.NotSet && lo.ExpandableDefault == Expandable.Yes ) ) ) )
			{
				string imgUrl = "";
				if ( row.Expanded )
				{
					if ( currentBand.CollapseImage == null || currentBand.CollapseImage.Length == 0 )
					{
						imgUrl = lo.ImageUrls.CollapseImageResolved;
					}
					else
					{
						imgUrl = currentBand.CollapseImageResolved;
					}
				}
				else
				{
					if ( currentBand.ExpandImage == null || currentBand.ExpandImage.Length == 0 )
					{
						imgUrl = lo.ImageUrls.ExpandImageResolved;
					}
					else
					{
						imgUrl = currentBand.ExpandImageResolved;
					}
				}
				if ( imgUrl == null )
					imgUrl = "";

				// Expand and collapse run on the client, with "Toggle:level" passed along as the
				// command.
				if ( ! row.Expanded )
				{
					iw( concat( "&nbsp;<a href=\"javascript:igtbl_expandRow('" , lo.Name , "','" , rowStr , "','Toggle:" , rowStr , "');\"><img src=\"" , imgUrl , "\" border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>&nbsp;" ) );
				}
				else 
				{
					iw( concat( "&nbsp;<a href=\"javascript:igtbl_collapseRow('" , lo.Name , "','" , rowStr , "','Toggle:" , rowStr , "');\"><img src=\"" , imgUrl , "\" border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>&nbsp;" ) );
				}

			}
		
			// A null group value shows the band's null text. Otherwise the text is read from the
			// first child row's cell in the grouping column, which needs at least one child row.
			string grValue = "";
			if ( row.Value == null )
			{
				grValue = row.Band.NullTextResolved;
			}
			else
			{
				grValue = row.Rows[0].Cells.FromKey( row.Column.Key ).GetText();
			}

			// GroupByFormat combines the column caption, the value text, the child count and the
			// child rows into the label.
			wl( currentBand.GroupByFormat( row.Column.HeaderText, grValue, row.Rows.Count, row.Rows ) );
			outdent();
			iwl( "" );
			
			// Child rows are written inside the group row's table. Because this is a group-by row,
			// currentBand is not changed.
			RenderHiddenRow( row );
			
			iwl( "</table>" );
			outdent();
			iwl( "" );
		}


		/// <summary>
		/// Builds the group-by box. Each band's grouped columns are taken in SortedColumns order,
		/// followed by the band itself when ShowBandLabels allows it. All adds a label for every
		/// band. AllWithGroupByColumnsOnly adds one only for bands with grouped columns. Default or
		/// IntermediateBandsOnly also skips the last band.
		/// </summary>
		protected override void RenderGroupByBox()
		{
			System.Collections.ArrayList items = new ArrayList();
			int i, j;

			for ( i = 0; i < lo.Bands.Count; i++ )
			{
				int bandCount = 0;
				for ( j = 0; j < lo.Bands[i].SortedColumns.Count; j++ )
				{
					if ( lo.Bands[i].SortedColumns[j].IsGroupByColumn )
					{
						items.Add( lo.Bands[i].SortedColumns[j] );
						bandCount++;
					}
				}

				if ( lo.GroupByBox.ShowBandLabels == ShowBandLabels.All )
				{
					items.Add( lo.Bands[i] );
				}
				else if ( lo.GroupByBox.ShowBandLabels == ShowBandLabels.AllWithGroupByColumnsOnly )
				{
					if ( bandCount > 0 )
					{
						items.Add( lo.Bands[i] );
					}
				}
				else if ( lo.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly || lo.GroupByBox.ShowBandLabels == ShowBandLabels.Default )
				{
					if ( bandCount > 0 )
					{
						if ( i < lo.Bands.Count - 1 )
						{
							items.Add( lo.Bands[i] );
						}
					}
				}
			}


			// For Default or IntermediateBandsOnly, a trailing band label is dropped. For example,
			// 2 bands with one grouped column in band 0 first give [col, band0], which becomes
			// [col]. With a grouped column in band 1 as well, the list stays [col0, band0, col1].
			if ( lo.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly || lo.GroupByBox.ShowBandLabels == ShowBandLabels.Default )
			{
				if ( items.Count > 0 )
				{
					// only if last one is band
					if ( items[items.Count - 1] is UltraGridBand )
					{
						items.Remove( items[items.Count - 1] );
					}
				}
			}



			iw( concat("<table width='100%' border='0' cellpadding='5' cellspacing='0'" , lo.Section508Compliant ? " summary=''" : "" , ">" ) );
			w( concat("<tr><td Style=\"overflow:auto;" ) );
			writeStyle( lo.GroupByBox.StyleMerged, "background" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-color" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-left-color" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-top-color" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-right-color" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-bottom-color" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-style" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-width" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-left-width" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-top-width" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-right-width" );
			writeStyle( lo.GroupByBox.StyleMerged, "border-bottom-width" );
			if ( lo.GroupByBox.StyleMerged.Height != Unit.Empty )
			{
				writeStyle( lo.GroupByBox.StyleMerged, "height" );
			}
			writeStyle( lo.GroupByBox.StyleMerged, "margin" );
			writeStyle( lo.GroupByBox.StyleMerged, "padding" );
			writeStyle( lo.GroupByBox.StyleMerged, "cursor" );
			writeStyle( lo.GroupByBox.StyleMerged, "background-image" );
			writeStyle( lo.GroupByBox.StyleMerged, "vertical-align" );
			writeStyle( lo.GroupByBox.StyleMerged, "text-overflow" );
			writeStyle( lo.GroupByBox.StyleMerged, "" );
			wl( concat("\">" ) );


			indent();


			// With nothing grouped, only the prompt text is shown.
			if ( items.Count == 0 )
			{
				iwl( concat("&nbsp;" , lo.GroupByBox.Prompt ) );
			}
			else
			{
				iwl( concat("<table border='0' cellpadding='0' cellspacing='0'" , lo.Section508Compliant?" summary=''":"" , ">" ) );

				indent();


				// Each item gets its own tr and sits in position i of row i. Other positions write
				// nothing, so the items form a diagonal staircase.
				for ( i = 0; i < items.Count; i++ )
				{
					iw( "<tr>" );

					for ( j = 0; j < items.Count; j++ )
					{
						if ( i == j )
						{
							UltraGridColumn column = null;
							UltraGridBand band = null;

							if ( items[i] is UltraGridBand )
							{
								band = (UltraGridBand)items[i];
							}
							else
							{
								column = (UltraGridColumn)items[i];
								band = column.Band;
							}

							if ( items[i] is UltraGridColumn )
							{
								RenderGroupByBoxItemColumn( band, column );
							}
							else
							{
								RenderGroupByBoxItemBand( band );
							}
						}
						else
						{
							w( "" );
						}
					}

					wl( "" );
				}


				outdent();
				

				iwl( "</table>" );
			}

			outdent();

			iwl( concat("</td></tr></table>" ) );
		}


		/// <summary>
		/// A band label cell shows the band's AddButtonCaption in the band-label style, with the
		/// same font wrapper rule as the header cells.
		/// </summary>
		protected override void RenderGroupByBoxItemBand( UltraGridBand band )
		{
			w( "<td style='" );
			GridItemStyle style = lo.GroupByBox.BandLabelStyleMerged;
			writeStyle( style, "background" );
			w( concat( "'><div style='" , writeStyles( style, "" ) , "'>" ) );


			if ( ! style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "<font style='" );
				if ( ! style.IsFontEmpty() )
				{
					w( WriteFont( style.Font, "" ) );
				}
				if ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent )
				{
					w( concat( "color:" , writeColor( style.ForeColor ) , ";" ) );
				}
				w( "'>" );
			}


			w( concat("&nbsp;" , band.AddButtonCaption , "&nbsp;" ) );


			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "</font>" );
			}


			w( concat( "</div></td>" ) );
		}


		protected override void RenderGroupByBoxItemColumn( UltraGridBand band, UltraGridColumn column )
		{
			w( "<td style='" );

			GridItemStyle style = lo.HeaderStyleMerged;
			writeStyle( style, "background" );
			w( concat( "'><div style='" , writeStyles( style, "" ) , "'> " ) );

			// The ungroup link posts "GroupByDrop:ungroup:b:p", where p is the column's position
			// in band.Columns. The sort link then posts "Sort:b_c" using column.Index.
			w( concat("<a href=\"javascript:igtbl_doPostBack('" , ((System.Web.UI.Control)lo.Grid).UniqueID , "','GroupByDrop:ungroup:" , band.Index.ToString() , ":" , band.Columns.IndexOf( column ).ToString() , "');\"><img src=\"" , lo.ImageUrls.UnGroupByImageResolved , "\" border='0'" , lo.Section508Compliant ? " alt=''" : "" , "></a>" ) );
			w( concat("&nbsp;<a href=\"javascript:igtbl_doPostBack('" , ( (System.Web.UI.Control)lo.Grid ).UniqueID , "','Sort:" , band.Index.ToString() , "_" , column.Index.ToString() , "');\">" ) );
			w( column.HeaderText );
			w( concat( "</a>" ) );
			// Any indicator other than Ascending shows the descending image.
			w( concat("<img src='" , column.SortIndicator == SortIndicator.Ascending ? lo.ImageUrls.SortAscendingResolved : lo.ImageUrls.SortDescendingResolved , "' border='0'" , lo.Section508Compliant ? " alt=''" : "" , " width='12' height='12' imgType='sort'>&nbsp;" ) );
		
			w( "</div></td>" );
		}


		/// <summary>
		/// Builds the add-new box. In Full view each band gets its own tr, and the first one starts
		/// with a prompt cell (a non-breaking space when no prompt is set). Other views put all
		/// band buttons in one tr, separated by spacer cells.
		/// </summary>
		protected override void RenderAddNewBox()
		{
			iw( concat("<table width='100%' border='0' cellpadding='5' cellspacing='0'" , lo.Section508Compliant ? " summary=''" : "" , ">" ) );
			w( concat("<tr><td Style=\"overflow:auto;" ) );
			writeStyle( lo.AddNewBox.StyleMerged, "background" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-color" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-left-color" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-top-color" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-right-color" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-bottom-color" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-style" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-width" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-left-width" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-top-width" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-right-width" );
			writeStyle( lo.AddNewBox.StyleMerged, "border-bottom-width" );
			if ( lo.AddNewBox.StyleMerged.Height != Unit.Empty )
			{
				writeStyle( lo.AddNewBox.StyleMerged, "height" );
			}
			writeStyle( lo.AddNewBox.StyleMerged, "margin" );
			writeStyle( lo.AddNewBox.StyleMerged, "padding" );
			writeStyle( lo.AddNewBox.StyleMerged, "cursor" );
			writeStyle( lo.AddNewBox.StyleMerged, "background-image" );
			writeStyle( lo.AddNewBox.StyleMerged, "vertical-align" );
			writeStyle( lo.AddNewBox.StyleMerged, "text-overflow" );
			writeStyle( lo.AddNewBox.StyleMerged, "" );
			wl( concat("\">" ) );
			indent();


			iwl( concat("<table border='0' cellpadding='0' cellspacing='0'" , lo.Section508Compliant ? " summary=''" : "" , ">" ) );
			indent();


			if ( lo.AddNewBox.View == AddNewBoxView.Full )
			{
				for ( int i = 0; i < lo.Bands.Count; i++ )
				{
					iw( "<tr>" );

					if ( i == 0 )
					{
						w( "<td valign=middle style='" );
						writeStyle( lo.AddNewBox.StyleMerged, "font" );
						writeStyle( lo.AddNewBox.StyleMerged, "color" );
						writeStyle( lo.AddNewBox.StyleMerged, "cursor" );
						w( "padding-right:5px;'" );
						if ( lo.AddNewBox.Style.CssClass.Length != 0 )
						{
							w( concat(" class=\"" , lo.AddNewBox.Style.CssClass , "\"" ) );
						}
						swl( ">" );
						indent();
						if ( lo.AddNewBox.Prompt == null || lo.AddNewBox.Prompt.Length == 0 )
						{
							siwl( "&nbsp;" );
						}
						else
						{
							siwl( lo.AddNewBox.Prompt );
						}
						outdent();
						siwl( "</td>" );
					}

					// Same staircase as the group-by box: row i holds only band i's button.
					for ( int j = 0; j < lo.Bands.Count; j++ )
					{
						if ( i == j )
						{
							UltraGridBand band = lo.Bands[i];
							RenderAddNewBoxItemBand( band, "" );
						}
						else
						{
							w( "" );
						}
					}

					wl( "" );
				}
			}
			else
			{
				iw( "<tr>" );

				for ( int i = 0; i < lo.Bands.Count; i++ )
				{
					UltraGridBand band = lo.Bands[i];
					RenderAddNewBoxItemBand( band, "" );

					// A spacer cell is written between buttons but not after the last one.
					if ( i < lo.Bands.Count - 1 )
					{
						w( "<td>" );
						w( "" );
						w( "&nbsp;" );
					}
				}

				wl( "" );
			}

			outdent();
			
			iwl( "</table>" );
			outdent();
			iwl( "</td></tr></table>" );
		}
		
		
		/// <summary>
		/// Decides whether a band's add button is a live link. The reference row is the active row,
		/// or else the first root row. The link is disabled when the band does not allow adding
		/// (No, or NotSet with a layout default other than Yes), when the band is grouped, or for
		/// the root band while paging and CurrentPageIndex differs from PageCount.
		/// </summary>
		protected override void RenderAddNewBoxItemBand( UltraGridBand band, string stStr )
		{
			bool showAddNewButton = false;
			UltraGridRow row = lo.ActiveRow;
			if ( lo.ActiveRow == null )
			{
				row = lo.Rows[0];
			}
			RowsCollection rows = null;
			if ( row != null )
			{
				if ( band.AllowAdd == AllowAddNew.No || ( band.AllowAdd == AllowAddNew.NotSet && lo.AllowAddNewDefault != AllowAddNew.Yes ) ||
					( band.IsGrouped() || ( band.Index == 0 && lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex != lo.Pager.PageCount ) ) )
				{
					showAddNewButton = false;
				}
				else if ( ( row.Band == band || 
					( row.HasChildRows && row.Rows.Count > 0 && row.Rows.Band == band && ! band.IsGrouped() ) ) )
				{
					showAddNewButton = true;
					if ( row.Band == band )
					{
						rows = row.ParentCollection;
					}
					else
					{
						rows = row.Rows;
					}
				}
				else
				{
					showAddNewButton = false;
				}
			}


			GridItemStyle style = lo.AddNewBox.ButtonStyleMerged;
			w( "<td style='" );
			writeStyle( style, "background" );
			w( concat( "'><div style='" , writeStyles( style, "" ) , "'" ) );
			string rowLevelStr = "";
			if ( showAddNewButton )
			{
				// The new row's level is the last existing row's level with its final '_' segment
				// plus one. For example, "0_4" gives "0_5", and "2" gives "3". The segment must
				// parse as an integer.
				rowLevelStr = rows[rows.Count - 1].GetRowLevel( true );
				string[] rowLevelArray = rowLevelStr.Split( '_' );
				rowLevelArray[rowLevelArray.Length - 1] = (int.Parse(rowLevelArray[rowLevelArray.Length - 1]) + 1).ToString();
				rowLevelStr = string.Join( "_", rowLevelArray );
			}
			w( ">" );
			

			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "<font style='" );
				if ( ! style.IsFontEmpty() )
				{
					w( WriteFont( style.Font, "" ) );
				}
				if ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent )
				{
					w( concat( "color:" , writeColor( style.ForeColor ) , ";" ) );
				}
				w( "'>" );
			}
			

			// A disabled button shows the caption without a link. An enabled one calls
			// igtbl_addNew with the grid name and the computed level.
			if ( ! showAddNewButton  )
			{
				w( concat("&nbsp;" , band.AddButtonCaption , "&nbsp;" ) );
			}
			else 
			{
				w( concat("&nbsp;<a href='javascript:igtbl_addNew(\"" , lo.Name , "\",\"" , rowLevelStr , "\")'>" , band.AddButtonCaption , "</a>&nbsp;" ) );
			}
			

			if ( !style.IsFontEmpty() || ( style.ForeColor != Color.Empty && style.ForeColor != Color.Transparent ) )
			{
				w( "</font>" );
			}


			w( concat( "</div></td>" ) );
		}


		/// <summary>
		/// Stands in for the header CSS class by writing the merged header style inline.
		/// </summary>
		protected override void RenderColumnNonSelHeaderStyleClass()
		{
			w( "style=\"" );
			w( writeStyles( lo.HeaderStyleMerged,"" ) );
			w( "\"" );
		}


		/// <summary>
		/// The expansion-column cell takes only the header background and a fixed 6mm width.
		/// </summary>
		protected override void RenderRowExpAreaStyleClass()
		{
			w( "style=\"" );
			writeStyle( lo.HeaderStyleMerged, "background" );
			w( "width:6mm;" );
			w( "\" " );
			w( "align=middle" );
		}


		/// <summary>
		/// The row may be null, as in the footer row. The resolved label style is followed by a
		/// fixed 6mm width.
		/// </summary>
		protected override void RenderRowLabelStyleClass( UltraGridRow row )
		{
			w( "style=\"" );
			w( writeStyles( ResolveRowLabelStyle( row ), "" ) );
			w( "width:6mm;" );
			w( "\"" );
		}


		protected override void RenderColumnFooterStyleClass( UltraGridColumn column )
		{
			w( " style=\"" );
			w( writeStyles( ResolveColumnFooterStyle( column), "" ) );
			w( "\"" );
		}


		/// <summary>
		/// Returns an empty string when the resolved style is empty. Otherwise it returns a
		/// complete style attribute with a leading space, ready to append inside an open tag.
		/// </summary>
		protected override String ResolveStyleString( object obj )
		{
			StringBuilder s = new StringBuilder();

			GridItemStyle style = ResolveStyle( obj );
			if ( ! style.IsEmpty() )
			{
				s.Append( " style=\"" );

				s.Append( writeStyles ( style, "" ) );

				if ( obj is UltraGridCell )
				{
					UltraGridCell c = (UltraGridCell)obj;
					string str = "";
					// For cells, when the band's grid lines do not resolve to Both, the layout's
					// GridLinesDefault picks which border widths are zeroed. None zeroes all four,
					// Horizontal zeroes left and right, Vertical zeroes top and bottom, and any
					// other value adds nothing.
					if ( c.Band.GridLinesResolved != UltraGridLines.Both )
					{
						switch ( lo.GridLinesDefault )
						{
							case UltraGridLines.None:
								str = "border-left-width:0px;border-top-width:0px;border-right-width:0px;border-bottom-width:0px;";
								break;
							case UltraGridLines.Horizontal:
								str = "border-left-width:0px;border-right-width:0px;";
								break;
							case UltraGridLines.Vertical:
								str = "border-top-width:0px;\nborder-bottom-width:0px;";
								break;
						}
					}
					s.Append( str );
				}

				s.Append( "\"" );
			}

			return s.ToString();
		}


		protected override void RenderCSSClasses()
		{
		}


		/// <summary>
		/// Derives a companion script by inserting "_dl" before the extension of both the
		/// configured script name and the built-in default path. For example, "grid.js" becomes
		/// "grid_dl.js". It registers the include under one key and returns the derived URL.
		/// </summary>
		public override string RenderGeneralJavaScript( System.Web.UI.Page page )
		{
			string additionalScriptFileUrl = "";
			int scriptLastIndexOf = -1;

            scriptLastIndexOf = this.lo.JavaScriptFileName.LastIndexOf('.');
            int defaultScriptLastIndexOf = "/ig_common/20043/scripts/ig_WebGrid.js".LastIndexOf('.');
            StringBuilder sb = new StringBuilder();
			string addScriptFileName;
			string addScriptFileExt;
			string addUrl;
			string addUrlExt;
			string additionalWorkingScript;


			// A dot at index 0 or no dot at all skips registration, and the method then returns an
			// empty string unless the block below replaces it.
			if ( scriptLastIndexOf > 0 )
			{
                addScriptFileName = this.lo.JavaScriptFileName.Substring(0, scriptLastIndexOf);
                addScriptFileExt = this.lo.JavaScriptFileName.Substring(scriptLastIndexOf);
                addUrl = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(0, defaultScriptLastIndexOf);
                addUrlExt = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(defaultScriptLastIndexOf);

                additionalScriptFileUrl = GridRendererBase.concat(sb, new string[] { addScriptFileName, "_dl", addScriptFileExt });
                additionalWorkingScript = GridRendererBase.concat(sb, new string[] { addUrl, "_dl", addUrlExt });

				Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude( 
					additionalWorkingScript, string.Empty, additionalScriptFileUrl, "ig_WebGrid_dl.js", 
					(System.Web.UI.Control)this.lo.Grid, "IGUltraWebGridJS_dl" );
			}


			// When lo.trial is set and the current second is a multiple of 5, an alert script
			// block is registered, and that block is returned instead of the URL.
			if ( lo.trial )
			{
				DateTime now = System.DateTime.Now;
				int seconds = now.Second;
				if ( seconds % 5 == 0 )
				{
					additionalScriptFileUrl = concat( "\r\n<script Language=\"javascript\">\r\n" , "\talert(\"UltraWebGrid Trial Version.  Copyright 2002, Infragistics, Inc.  All rights reserved.\");" , "</script>\r\n" );
					page.RegisterClientScriptBlock( "IGUltraWebGridTrial", additionalScriptFileUrl );
				}
			}
			return additionalScriptFileUrl;
		}


		public override void RenderSpecificJavaScript()
		{
		}


		protected override void RenderPostJavaScript()
		{
		}


			/// <summary>
			/// Turns a style into inline CSS. Each set property is appended as " name:value;"
			/// followed by newLine. A null style gives an empty string, and Empty or Transparent
			/// colors are skipped.
			/// </summary>
			internal string writeStyles( GridItemStyle style, string newLine )
			{
				StringBuilder s = new StringBuilder();

				if ( style == null )
					return s.ToString();
				if ( style.BackColor != Color.Empty && style.BackColor != Color.Transparent )
				{
					// The background is written as '#' plus the hex of the ARGB value from tohex,
					// while border colors go through writeColor.
					string str = tohex( style.BackColor.ToArgb() );
					s.Append( concat( " background:#" , str , ";" , newLine ) );
				}
				if ( style.BorderColor != Color.Empty && style.BorderColor != Color.Transparent )
				{
					string str = writeColor( style.BorderColor );
					s.Append( concat( " border-color:" , str , ";" , newLine ) );
				}
				// Per-side border colors and widths are written only when the style has border
				// details. They come after the shorthand border-color and border-width, so in CSS
				// they override those values.
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.ColorLeft.IsEmpty )
					{
						if ( ! style.BorderDetails.ColorLeft.Equals( Color.Transparent ) )
						{
							string str = writeColor( style.BorderDetails.ColorLeft );
							s.Append( concat( " border-left-color:" , str , ";" , newLine ) );
						}
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.ColorTop.IsEmpty )
					{
						if ( ! style.BorderDetails.ColorTop.Equals( Color.Transparent ) )
						{
							string str = writeColor( style.BorderDetails.ColorTop );
							s.Append( concat( " border-top-color:" , str , ";" , newLine ) );
						}
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.ColorRight.IsEmpty )
					{
						if ( ! style.BorderDetails.ColorRight.Equals( Color.Transparent ) )
						{
							string str = writeColor( style.BorderDetails.ColorRight );
							s.Append( concat( " border-right-color:" , str , ";" , newLine ) );
						}
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.ColorBottom.IsEmpty )
					{
						if ( ! style.BorderDetails.ColorBottom.Equals( Color.Transparent ) )
						{
							string str = writeColor( style.BorderDetails.ColorBottom );
							s.Append( concat( " border-bottom-color:" , str , ";" , newLine ) );
						}
					}
				}
				if ( style.BorderStyle != BorderStyle.NotSet )
				{
					string str = borderStyleToString( style.BorderStyle );
					s.Append( concat( " border-style:" , str , ";" , newLine ) );
				}
				if ( style.BorderWidth != Unit.Empty )
				{
					s.Append( concat( " border-width:" , style.BorderWidth.ToString() , ";" , newLine ) );
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.WidthLeft.IsEmpty )
					{
						s.Append( concat( " border-left-width:" , style.BorderDetails.WidthLeft.ToString() , ";" , newLine ) );
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.WidthTop.IsEmpty )
					{
						s.Append( concat( " border-top-width:" , style.BorderDetails.WidthTop.ToString() , ";" , newLine ) );
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.WidthRight.IsEmpty )
					{
						s.Append( concat( " border-right-width:" , style.BorderDetails.WidthRight.ToString() , ";" , newLine ) );
					}
				}
				if ( style.HasBorderDetails )
				{
					if ( ! style.BorderDetails.WidthBottom.IsEmpty )
					{
						s.Append( concat( " border-bottom-width:" , style.BorderDetails.WidthBottom.ToString() , ";" , newLine ) );
					}
				}
				if ( style.Width != Unit.Empty )
				{
						s.Append( concat ( " width:" , style.Width.ToString() , ";" , newLine ) );
				}
				if ( style.Height != Unit.Empty )
				{
					s.Append( concat ( " height:" , style.Height.ToString() , ";" , newLine ) );
				}
				
				if ( style.VerticalAlign != VerticalAlign.NotSet )
				{
					s.Append( concat ( " vertical-align:" , style.VerticalAlign.ToString().ToLower(CultureInfo.CurrentCulture) , ";" , newLine ) );
				}
				// Any TextOverflow other than Clip also adds overflow:hidden, alongside
				// text-overflow with the lower-cased enum name, such as "ellipsis".
				if ( style.TextOverflow != TextOverflow.Clip )
				{
					s.Append( concat ( " overflow:hidden;" , newLine ) );
					s.Append( concat ( " text-overflow:" , style.TextOverflow.ToString().ToLower(CultureInfo.CurrentCulture) , ";" , newLine ) );
				}


				// Margin and padding text comes from the base helpers and is appended without
				// newLine.
				s.Append( writeMargin( style.Margin ) );
				s.Append( writePadding( style.Padding ) );


				if ( style.Cursor != Shared.Cursors.NotSet )
				{
					s.Append( concat ( " cursor:" , style.Cursor.ToString() , ";" , newLine ) );
				}


				if ( style.BackgroundImage != null && style.BackgroundImage.Length > 0 )
				{
					s.Append( concat ( " background-image:url(" , style.BackgroundImage , ");" , newLine ) );
				}


				if ( style.CustomRules != null && style.CustomRules.Length > 0 )
				{
					// Custom rules are split on ';' and each piece is re-terminated. "a:1;b:2"
					// gives " a:1; b:2;", while a trailing semicolon, as in "a:1;", leaves an
					// empty piece and gives " a:1; ;".
					string[] splitStr = style.CustomRules.Split( new char[] { ';' } );
					for ( int i = 0; i < splitStr.Length; i++ )
					{
						s.Append( concat( " " , splitStr[i] , ";" , newLine ) );
					}
				}


				return s.ToString();
			}

	}
}
