using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using System.Resources;
using System.Drawing;
using System.Web;
using System.Web.Handlers;
using System.Data;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		protected override void RenderRowExpAreaBandStyleClass( UltraGridBand band )
		{
			if( band.RowExpAreaStyleMerged.IsEmpty() )
				return;

			GridItemStyle style = band.RowExpAreaStyleMerged;
			string temp = GetStyleName( style, this.lo.Name + DASH + band.Index.ToString() + DASH + expAreaClassStr );
			if( temp.Length > 0 )
				this.wf( " class='{0}'", temp );
		}

		protected override void RenderRowLabelStyleClass(UltraGridRow row)
		{
			w(this.ResolveRowLabelStyleString(row));
		}

		protected override void RenderRowData( UltraGridRow row )
		{
			foreach( UltraGridColumn c in row.Band.Columns )
				this.RenderCell( row, c );

			outdent();
			siwl("</tr>");
		}

		protected override void RenderRowGroupBy( GroupByRow row, int width )
		{
			siw("<tr");
			string rowLevel = row.GetRowLevel(true);
			w(" id='" + lo.Name + "gr" + rowLevel + "'");
			if ((row.HeightResolved != Unit.Empty) || row.Hidden)
			{
				this.w(" style='");
				if (row.HeightResolved != Unit.Empty)
					w("height:" + row.HeightResolved.ToString() + ";");
				if(row.Hidden)
					w("display:none;");

				this.w("'");
			}
			if( this.lo.LoadOnDemand == LoadOnDemand.Xml && this.lo.IsNetscape() )
				this.wf(" lit:DataKey='{0}'", row.DataKey is object[] ? "" : (row.DataKey != null ? HttpUtility.HtmlEncode(row.DataKey.ToString()) : ""));
			
			w(" groupRow='" + row.Column.Id + "'");
			swl("><td>");
			
			indent();

			string bg = "";
			if( row.Band.HasGroupByRowStyle && ((Style)row.Band.GroupByRowStyle).BackColor != Color.Empty && ((Style)row.Band.GroupByRowStyle).BackColor != Color.Transparent )
				bg = " bgcolor='#" + this.tohex( ((Style)row.Band.GroupByRowStyle).BackColor.ToArgb() ) + "'";
			else if( row.Band.Layout.HasGroupByRowStyleDefault && ((Style)row.Band.Layout.GroupByRowStyleDefault).BackColor != Color.Empty && ((Style)row.Band.Layout.GroupByRowStyleDefault).BackColor != Color.Transparent )
				bg = " bgcolor='#" + this.tohex( ((Style)row.Band.Layout.GroupByRowStyleDefault).BackColor.ToArgb() ) + "'";

			siw ("<table width='"
				+ ((width==0)?"100%":width.ToString() + "px" )
				+ "' height='100%' border='0' cellpadding='0' cellspacing='0'"
				+ ((lo.Section508Compliant)?" summary=''":"")
				+ bg);

			if(lo.TableLayout == TableLayout.Fixed)
				w(" style='table-layout:fixed;'");
			
			w(" bandNo='"
				+ currentBand.Index.ToString()
				+ "'"
				+ ">"
				+ "<tr id='" + lo.Name + "sgr"
				+ rowLevel
				+ "'");

			if(this.lo.SelectedRows.Contains(row))
			{
				w(" selected='true'");
			}

			this.w( " groupRow='" + row.Column.Id + "'>" );
			w( "<td id='" + lo.Name + groupByRowClassStr + rowLevel + "_0' groupRow='" + row.Column.Id + "'" );
			this.RenderGroupByRowStyleClass( row );
			
			string temp = "";
			if( row.Value == null )
				temp = row.Band.NullTextResolved;
			else
			{
				temp = row.Column.GetFormattedText( row.Value );
				this.w(" cellValue=\"" + HttpUtility.HtmlEncode(temp) + "\"");
				// We need to store the unformatted text in the unmasked value attribute.
				//
				if ( null != row.Column.Format && row.Column.Format.Length > 0 )
					this.w(" unmaskedValue=\"" + HttpUtility.HtmlEncode(row.Value.ToString()) + "\"");
			}
			swl(">");
			
			indent();

			if(row.Expanded)
			{
				if(this.expandedRowsInfo == null)
					this.expandedRowsInfo = new System.Text.StringBuilder();

				if(this.expandedRowsInfo.Length > 0)
					this.expandedRowsInfo.Append(COMMA);

				this.expandedRowsInfo.Append(QUOTE);
				this.expandedRowsInfo.Append(row.GetRowId());
				this.expandedRowsInfo.Append(QUOTE);
			}

			if(row.Selected)
			{
				if(this.selectedRowsInfo == null)
					this.selectedRowsInfo = new System.Text.StringBuilder();
				
				if(this.selectedRowsInfo.Length > 0)
					this.selectedRowsInfo.Append(COMMA);

				this.selectedRowsInfo.Append(QUOTE);
				this.selectedRowsInfo.Append(row.GetRowId());
				this.selectedRowsInfo.Append(QUOTE);
			}

			if( ( this.lo.LoadOnDemand != LoadOnDemand.NotSet && row.ShowExpand ) || 
					( 
						row.Rows.Count > 0 && 
						( 
							lo.Bands[currentBand.Index].Expandable == Expandable.Yes 
							|| (lo.Bands[currentBand.Index].Expandable == Expandable.NotSet && lo.ExpandableDefault == Expandable.Yes)
						) 
					)
			)
			{
				string src = "";
				string altString = SR.GetString("S508ExpandButton");

				if(row.Expanded)
				{
					if( currentBand.CollapseImage == null || currentBand.CollapseImage.Length == 0 )
						src = lo.ImageUrls.CollapseImageResolved;
					else
						src = currentBand.CollapseImageResolved;
				}
				else
				{
					if( currentBand.ExpandImage == null || currentBand.ExpandImage.Length == 0 )
						src = lo.ImageUrls.ExpandImageResolved;
					else
						src = currentBand.ExpandImageResolved;
				}

				if(src == null)
					src = "";

				siw("<img src=\"" + src + "\" border='0' onclick=\"igtbl_toggleRow('" + lo.Name + "','" +
					lo.Name + "sgr" + rowLevel + "');\" onmousedown=\"return igtbl_cancelEvent(event);\" " +
					"onmouseup=\"return igtbl_cancelEvent(event);\"" + 
					(lo.Section508Compliant?(" alt='" +  altString +  "'"):"") + ">&nbsp;");
			}

			swl(row.Column.ConvertToBrowserFriendly(row.Text));
			
			outdent();

			siwl("</td></tr>");

			this.RenderHiddenRow( row );

			siwl("</table>");
			outdent();
			siwl("</td></tr>");
		}

		protected override void RenderHiddenRow( UltraGridRow row )
		{
			siw("<tr");
			
			w(" id='" + lo.Name + "rh" +
				row.GetRowLevel(true) + "'" +
				(row.Expanded?"":" style='display:none;'") +
				" hiddenRow='true'" +
				((row.HasChildRows && row.Rows[0] is GroupByRow)?" groupRow='" + ((GroupByRow)row.Rows[0]).Column.Id + "'":"")
				+ ">");
			indent();

			// Render cell
			siw("<td");

			int colspan = 0;
			if(!(row is GroupByRow))
			{
				if(row.Band.HasHeaderStyle || row.Band.HasRowExpAreaStyle)
					this.RenderRowExpAreaBandStyleClass( row.Band );
				else
					this.RenderRowExpAreaStyleClass();

				// Render an empty image in the cell, because
				// IE sometime prints the cell content when expanding rows
				swl(">" + 
					"<img src='" + lo.ImageUrls.BlankImageResolved + "' border='0' imgType='blank' style='visibility:hidden;'" +
					(lo.Section508Compliant?" alt=''":"") + ">" +
					"</td>");

				// Render a second cell with no content to make the alignment
				// between the DHTML version and non-DHTML version in IE
				if(row.Band.RowSelectorsResolved != RowSelectors.No)
				{
					siw("<td ");
					this.RenderRowLabelStyleClass(row);

					// Render an empty image in the cell, because
					// IE sometime prints the cell content when expanding rows
					swl("><img src='" + lo.ImageUrls.BlankImageResolved + "' border='0' imgType='blank' style='visibility:hidden;'" +
						(lo.Section508Compliant?" alt=''":"") + ">" +
						"</td>");
				}

				siw("<td");

				foreach(UltraGridColumn column in row.Band.Columns)
					if(!column.IsGroupByColumn)
						colspan++;

			
				swl(" colspan='"					
					+ colspan.ToString()
					+ "' style=\"width:100%;overflow:auto;border:0;\">");
	
				// increment the band
				currentBand = lo.Bands[currentBand.Index + 1];
			}
			else
				swl(" style='padding-left:" + currentBand.IndentationResolved.ToString() + ";'>");
			
			// Render nested rows
			// Always render the table because when dynamically
			// loading rows via postback we need to add to the table object
			// nevertheless if there are bands that contain
			// no initial rows
			this.RenderTable(row.Rows);
			
			siwl("</td>");

			// Render end cell
			outdent();
			siwl("</tr>");

			if(!(row is GroupByRow))
				// decrement the band
				currentBand = lo.Bands[currentBand.Index - 1];
		}

		#region RenderColumnsHeaders

		/// <summary>
		/// Renders the columns headers.
		/// </summary>
		/// <param name="rows">The rows for which the columns should be rendered.</param>
		/// <remarks>
		/// <p class="body">
		/// This method will call the <b>RenderColumnHeader</b> method to render a particular column.</p>
		/// </remarks>
		protected override void RenderColumnsHeaders( RowsCollection rows )
		{
			if( lo.ViewType == ViewType.OutlookGroupBy && rows[0] is GroupByRow )
			{
				this.siw("<thead style='display:none'><tr>");
				this.w( "" );
				this.swl( "</tr></thead>" );
				return;
			}

			this.siwl("<colgroup>");
			
			this.indent();

			// This has to be rendered for every variation of our outlook view,
			// since we have to include a blank column for the hierarchical controls.

			if(lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat )
			{
				if( this.lo.Grid.Page.Site == null || !this.lo.Grid.Page.Site.DesignMode )
				{
					this.siwl("<col width='" + rows.Band.IndentationResolved + "px'"
						+ string.Empty
						+ ">");
				}
			}

			if(rows.Band.RowSelectorsResolved != RowSelectors.No)
				this.siwl("<col width='" + (((Style)rows.Band.RowSelectorStyleMerged).Width.IsEmpty
				?"22px"
				:rows.Band.RowSelectorStyleMerged.Width.ToString())
				+ "'>");

			foreach(UltraGridColumn c in currentBand.Columns )
				if(!c.ServerOnly && !c.Hidden && !c.IsGroupByColumn)
					this.siwl("<col width='" + c.WidthResolved + "'"
						+ ">");

			foreach(UltraGridColumn c in currentBand.Columns )
				if(c.Hidden && !c.ServerOnly && !c.IsGroupByColumn)
					this.siwl("<col width='1' style='display:none;'>");

			this.outdent();

			this.siwl("</colgroup>");


			this.siw("<thead");
	
			if(currentBand.ColHeadersVisibleResolved == ShowMarginInfo.No ||
				(
				(currentBand.HasStationaryHeader &&
				(lo.ReadOnly == ReadOnly.NotSet || lo.ReadOnly == ReadOnly.LevelTwo))
				// Allow the header height to be render if explicitly set
				||
				((Style)lo.HeaderStyleDefault).Height != Unit.Empty))
			{
				
				w(" style='");
				if(currentBand.ColHeadersVisibleResolved == ShowMarginInfo.No ||
					(currentBand.HasStationaryHeader &&
					(lo.ReadOnly == ReadOnly.NotSet || lo.ReadOnly == ReadOnly.LevelTwo)))
					w("display:none;");

				// Allow the header height to be render if explicitly set
				if( this.lo.HeaderStyleDefault.Height != Unit.Empty )
					wf("height:{0};",this.lo.HeaderStyleDefault.Height );

				w("'");

			}

			if( currentBand.HasStationaryHeader == false && lo.ReadOnly == ReadOnly.NotSet )
			{
				w(" onmousedown='igtbl_headerClickDown(event,\"" + lo.Name + "\");'");
				w(" onmouseup='igtbl_headerClickUp(event,\"" + lo.Name + "\");'");
				w(" onmouseout='igtbl_headerMouseOut(event,\"" + lo.Name + "\");'");
				w(" onmousemove='igtbl_headerMouseMove(event,\"" + lo.Name + "\");'");
				w(" onmouseover='igtbl_headerMouseOver(event,\"" + lo.Name + "\");'");
				w(" oncontextmenu='igtbl_headerContextMenu(event,\"" + lo.Name + "\");'");
			}
			else if( lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo )
			{
				// Add a mousedown event to allow the header width to be adjusted
				w(" onmousedown='igtblro_headerClickDown(event);'");
				w(" onmouseup='igtblro_headerClickUp(event,\"" + this.lo.Grid.UniqueID + "\");'");
				w(" onmousemove='igtblro_headerMouseMove(event);'");
			}

			this.swl("><tr>");

			indent();

			// This has to be rendered for every variation of our outlook view,
			// since we have to include a blank column for the hierarchical controls.
			bool cornerColumnRendered = false;

			if(lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat )
			{
				// Render the left-top corner of the band group

				// set this flag to true to avoid rendering just the corner column and the header
				// when both rows and columns are stationary, but columns are freezed, and rows are scrolled
				if( this.lo.Grid.Page.Site == null || !this.lo.Grid.Page.Site.DesignMode )
				{
					cornerColumnRendered = true;

					this.siw("<th");

					if(rows.Band.HasHeaderStyle)
						this.RenderColumnNonSelHeaderBandStyleClass( rows.Band );
					else
						this.RenderColumnNonSelHeaderStyleClass();

					this.w(" height='"
						+ (((Style)currentBand.HeaderStyleMerged).Height.IsEmpty
						? currentBand.RowHeightResolved.ToString()
						: currentBand.HeaderStyleMerged.Height.ToString())
						+ "'");

					if( currentBand.Index == 0 && lo.ClientSideEvents.GridCornerImageClickHandler != null )
						this.w(" onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'");

					w(">");
					if( currentBand.Index == 0 && lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
						this.w("<img src='" + lo.ImageUrls.GridCornerImageResolved + "' border='0'" + (lo.Section508Compliant?" alt=''":"") + ">");
					else
						this.w("<img src='" + lo.ImageUrls.BlankImageResolved + "' border='0' imgType='blank' style='visibility:hidden;'" + (lo.Section508Compliant?" alt=''":"") + ">");

					// Render an empty space in the cells
					swl("");
				}
			}

			if(rows.Band.RowSelectorsResolved != RowSelectors.No)
			{
				this.siw("<th");

				if(rows.Band.HasHeaderStyle)
					this.RenderColumnNonSelHeaderBandStyleClass( rows.Band );
				else
					this.RenderColumnNonSelHeaderStyleClass();

				this.w(" height='"
					+ (((Style)currentBand.HeaderStyleMerged).Height.IsEmpty
					? currentBand.RowHeightResolved.ToString()
					: currentBand.HeaderStyleMerged.Height.ToString())
					+ "'>");

				// Always render the corner image because there may be
				// more than one column rendered in the UI layout
				if( currentBand.Index == 0 && cornerColumnRendered == false && lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
					this.w("<img src='" 
						+ lo.ImageUrls.GridCornerImageResolved + "'" 
						+ (lo.Section508Compliant?" alt=''":"")
						+ " border='0'" + ((lo.ClientSideEvents.GridCornerImageClickHandler==null)?"":" onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'") + ">");
				else
					this.w("<img src='" + lo.ImageUrls.BlankImageResolved + "'" + (lo.Section508Compliant?" alt=''":"") + " border='0' imgType='blank' style='visibility:hidden;'>");

				// Render an empty space in the cells
				swl("");
			}

			
			if(this.lo.StationaryMargins == StationaryMargins.Header || this.lo.StationaryMargins == StationaryMargins.HeaderAndFooter)
				this.noTemplateRendering = true;

			foreach(UltraGridColumn c in currentBand.Columns )
				RenderColumnHeader(c);

			this.noTemplateRendering = false;

			outdent();

			siwl("</tr></thead>");
		}
		#endregion //RenderColumnsHeaders

		#region RenderColumnNonSelHeaderStyleClass

		/// <summary>
		/// Renders css class for nonselected headers.
		/// </summary>
		/// <seealso cref="RenderColumnNonSelHeaderBandStyleClass"/>
		protected override void RenderColumnNonSelHeaderStyleClass()
		{
			if( lo.HeaderStyleMerged.IsEmpty() )
				return;

			GridItemStyle style = lo.HeaderStyleMerged;
			string temp = GetStyleName( style, lo.Name + DASH + headerClassStr );

			if( temp.Length > 0 )
				this.w( " class='" + temp + "'" );
		}
		#endregion //RenderColumnNonSelHeaderStyleClass

		#region RenderColumnNonSelHeaderBandStyleClass

		/// <summary>
		/// Renders band specific css class for nonselected headers.
		/// </summary>
		/// <seealso cref="RenderColumnNonSelHeaderStyleClass"/>
		/// <param name="band">Band is used to check if the band specific style exists</param>
		protected override void RenderColumnNonSelHeaderBandStyleClass( UltraGridBand band )
		{
			if( band.HeaderStyleMerged.IsEmpty() )
				return;

			GridItemStyle style = band.HeaderStyleMerged;
			string temp = GetStyleName( style, lo.Name + DASH + band.Index.ToString() + DASH + headerClassStr );

			if( temp.Length > 0 )
				this.w( " class='" + temp + "'" );
		}
		#endregion //RenderColumnNonSelHeaderBandStyleClass
	}

}
