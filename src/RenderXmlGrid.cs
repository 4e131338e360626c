#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Xsl;
using System.Xml.XPath;
using Infragistics.WebUI.Shared;


#endregion

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Renderes an UltraWebGrid to XML format.
	/// </summary>
	internal class RenderXmlGrid : RenderDHTMLGrid
	{

		// Resource Name
		private string rsrcName;

		/// <summary>
		/// Determines if the client sorting should be allowed.
		/// </summary>
		protected bool allowClientSort = true;

		/// <summary>
		/// The XSL stylesheet that is used to generate output that hosting browsers can understand.
		/// </summary>
		private XslTransform xslStylesheet;

		public RenderXmlGrid(UltraGridLayout lo) : base(lo) { }

		#region VisitObjects
		/// <summary>
		/// Renders an XML version of the <see cref="UltraWebGrid"/> control.
		/// </summary>
		/// <param name="output">A <see cref="System.Web.UI.HtmlTextWriter"/> to render the grid into.</param>
        public override void VisitObjects( HtmlTextWriter output)
		{
            o = output;
            if (ShouldEmitNoDataMessage(this.lo.Grid.Bands))
            {
                this.EmitNoDataMessage(this.lo.NoDataMessage);
                return;
            }

            // the script blocks that are needed (i.e. CSS and Javascript)
            // are written only on initial rendering
            if (!lo.Grid.IsXmlHttpRequest)
            {
                PreBuildAll();
                RenderCSSClasses();
                RenderSpecificJavaScript();
            }
            bool shouldWriteAll = !lo.Grid.IsXmlHttpRequest;

            wl();
            swl("<xml id='{0}_xml'><?xml version='1.0' encoding='utf-8'?>", lo.Name);
            WriteUltraWebGrid(output, lo.Grid, shouldWriteAll);
            swl("</xml>");
            if (!lo.Grid.IsXmlHttpRequest)
            {
                RenderTableFrame();
                output.Flush();
                RenderPostJavaScript();
            }
        }
		#endregion

		#region RenderTable
		/// <summary>
		/// Renders the table using the base implementation.
		/// </summary>
		/// <param name="rows"></param>
		protected override void RenderTable(RowsCollection rows)
		{
			base.RenderTable(rows);
		}
		#endregion
		
		#region RenderTableData
		/// <summary>
		/// Renders no table data; the rows are emitted as XML instead.
		/// </summary>
		/// <param name="rows"></param>
		protected override void RenderTableData(RowsCollection rows)
		{
		}
		#endregion
		
		#region RenderGeneralJavaScript
		/// <summary>
		/// Renders the general JavaScript block (gets the block content from the baseclass)
		/// </summary>
		/// <param name="page">Page to use for initializing variables.</param>
		/// <returns>JavaScript block that is ready to be emitted.</returns>
		public override string RenderGeneralJavaScript(Page page)
		{
			return RenderDHTMLGrid.RenderGeneralJavaScript(lo.Grid);
		}
		#endregion RenderGeneralJavaScript

		#region WriteXmlResponseObject

		/// <summary>
		/// Writes the xml version of the <see cref="XmlHTTPResponse"/>.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="grid"></param>
		protected virtual void WriteXmlResponseObject(HtmlTextWriter writer, UltraWebGrid grid)
		{
			string status = grid.ClientResponse.StatusMessage == null ? string.Empty : grid.ClientResponse.StatusMessage;
			status = RenderDHTMLGrid.UrlEncode(status);
			indent();
			siwl("<XmlHTTPResponse ResponseStatus='{0}' >", (int)grid.ClientResponse.ResponseStatus);
			indent();
			siwl("<StatusMessage>{0}</StatusMessage>", status.Replace("+", " "));
			status = grid.ClientResponse.Tag == null ? string.Empty : grid.ClientResponse.Tag;
			status = RenderDHTMLGrid.UrlEncode(status);
			siwl("<Tag>{0}</Tag>", status.Replace("+", " "));
			
			siwl("<Cancel>{0}</Cancel>", grid.ClientResponse.Cancel.ToString().ToLower());

			if (grid.ClientResponse.Row != null)
				WriteIndividualRow(writer, grid.ClientResponse.Row, 0, true);

			outdent();
			siwl("</XmlHTTPResponse>");
			outdent();
		}

		#endregion WriteXmlResponseObject

		/// <summary>
		/// Renders the UltraWebGrid XML object.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="grid">The <see cref="UltraWebGrid"/> controll to be rendered.</param>
		/// <param name="shouldWriteAll">if set to <c>true</c> all XML will be emmited - otherwise some parts will be ommited.</param>
		protected virtual void WriteUltraWebGrid(HtmlTextWriter writer, UltraWebGrid grid, bool shouldWriteAll)
		{
			indent();
			siw("<UltraWebGrid xmlns='http://schemas.infragistics.com/WebGrid' xmlns:igtbl='http://schemas.infragistics.com/WebGrid'" +
				" xmlns:lit='http://schemas.infragistics.com/WebGrid/Literal' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' id='");
			w(grid.ClientID);
			swl("'>");

			if (shouldWriteAll)
				WriteHeader(writer, grid.DisplayLayout);
			else
				writer.Write("<Header />");

			if (lo.Grid.IsXmlHttpRequest && grid.Page.IsPostBack)
			{
				WriteXmlResponseObject(writer, grid);
			}

			if (!lo.Grid.IsXmlHttpRequest ||
				lo.Grid.ClientResponse.Row == null)
				WriteBody(writer, grid.Rows, true);

			siwl("</UltraWebGrid>");
			outdent();
		}

		/// <summary>
		/// Writes the header element.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="layout"></param>
		protected virtual void WriteHeader(HtmlTextWriter writer, UltraGridLayout layout)
		{
			indent();
			siwl("<Header>");
			WriteLayout(writer, layout);
			indent();
			siwl("<Unknown />");
			outdent();
			siwl("</Header>");
			outdent();
		}

		/// <summary>
		/// Writes the xml data representing the UltraGridLayout.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/></param>
		protected virtual void WriteLayout(HtmlTextWriter writer, UltraGridLayout layout)
		{
			indent();
			lo.allowStyleCreation = false;

			StringWriter sw = new StringWriter();
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset( (Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization)lo, sw, "", "", Infragistics.WebUI.Util.Serialization.PresetType.All );

			System.Text.StringBuilder sex = new System.Text.StringBuilder(sw.ToString());
			sex.Remove(0, sex.ToString().IndexOf("<igtbl:UltraGridLayout"));
			sex.Remove(1, 6);
			sex.Remove(sex.ToString().IndexOf("</igtbl:UltraGridLayout"), 24);
			siwl(sex.ToString());
			WriteBandsCollection(writer, layout.Bands);
			indent();
			siwl("<Unknown />");
			outdent();
			siwl("</UltraGridLayout>");
			lo.allowStyleCreation = true;
			outdent();
		}

		/// <summary>
		/// Writes the TableEvents configuration setting.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		protected virtual void WriteTableEvents(HtmlTextWriter writer, UltraGridLayout layout)
		{
			indent();
			if (layout.ReadOnly == ReadOnly.NotSet)
			{
				siw("<TableEvents");
				w(" lit:onSelectStart='igtbl_selectStart(event);'");
				w(" lit:onmousedown=\"igtbl_cellClickDown(event,'");
				w(layout.Name);
				w("');\" lit:onmouseup=\"igtbl_cellClickUp(event,'");
				w(layout.Name);
				w("');\" lit:oncontextmenu=\"igtbl_cellContextMenu(event,'");
				w(layout.Name);
				w("');\" lit:onmousemove=\"igtbl_cellMouseMove(event,'");
				w(layout.Name);
				w("');\" lit:onmouseover=\"igtbl_cellMouseOver(event,'");
				w(layout.Name);
				w("');\" lit:onmouseout=\"igtbl_cellMouseOut(event,'");
				w(layout.Name);
				w("');\" lit:ondblclick=\"igtbl_cellDblClick(event,'");
				w(layout.Name);
				w("');\" lit:onfocus=\"igtbl_activate('");
				w(layout.Name);
				w("');\" ");
				swl("/>");
			}
			else
				siwl("<TableEvents />");
			outdent();
		}

		/// <summary>
		/// Writes out the GroupByBox element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteGroupByBox(HtmlTextWriter writer, UltraGridLayout layout)
		{
			// get the height first
			writer.Write("<GroupByBox height='");
			if (layout.FrameStyle.Height.IsEmpty)
			{
				if (!layout.GroupByBox.Style.Height.IsEmpty)
					writer.Write(layout.GroupByBox.Style.Height.ToString());
			}
			else
			{
				if (layout.GroupByBox.Style.Height.IsEmpty)
					writer.Write("1%");
				else 
					writer.Write(layout.GroupByBox.StyleMerged.Height.ToString());
			}
			writer.Write('\'');
			writer.Write(' ');
			// see if we're hiding it
			if (!layout.GroupByBox.Hidden)
			{
				if (layout.GroupByBox.Location == BoxLocation.Top)
					writer.Write("where='top' ");
				else
					writer.Write("where='bottom' ");
			}
			// check the prompt
			if (layout.GroupByBox.Prompt.Trim().Length != 0)
			{
				writer.Write("prompt='");
				writer.Write(layout.GroupByBox.Prompt);
				writer.Write('\'');
				writer.Write(' ');
			}

			writer.Write("lit:id='");
			writer.Write(layout.Name);
			writer.Write("_groupBox' lit:style='overflow:auto;");
			writeStyle(layout.GroupByBox.StyleMerged, "font");
			writeStyle(layout.GroupByBox.StyleMerged, "background");
			writeStyle(layout.GroupByBox.StyleMerged, "border-color");
			writeStyle(layout.GroupByBox.StyleMerged, "border-left-color");
			writeStyle(layout.GroupByBox.StyleMerged, "border-top-color");
			writeStyle(layout.GroupByBox.StyleMerged, "border-right-color");
			writeStyle(layout.GroupByBox.StyleMerged, "border-bottom-color");
			writeStyle(layout.GroupByBox.StyleMerged, "color");
			writeStyle(layout.GroupByBox.StyleMerged, "border-style");
			writeStyle(layout.GroupByBox.StyleMerged, "border-width");
			writeStyle(layout.GroupByBox.StyleMerged, "border-left-width");
			writeStyle(layout.GroupByBox.StyleMerged, "border-top-width");
			writeStyle(layout.GroupByBox.StyleMerged, "border-right-width");
			writeStyle(layout.GroupByBox.StyleMerged, "border-bottom-width");
			writeStyle(layout.GroupByBox.StyleMerged, "margin");
			writeStyle(layout.GroupByBox.StyleMerged, "padding");
			writeStyle(layout.GroupByBox.StyleMerged, "cursor");
			writeStyle(layout.GroupByBox.StyleMerged, "background-image");
			writeStyle(layout.GroupByBox.StyleMerged, "vertical-align");
			writeStyle(layout.GroupByBox.StyleMerged, "text-overflow");
			writer.Write("width:100%;padding:5;' ");
			writer.Write("lit:onfocus=\"igtbl_activate('");
			writer.Write(layout.Name);
			writer.Write("');\" ");

			// for middle-level check for the parent id
			writer.Write("lit:groupInfo='top' ");
		
			// check the btnconnector color and style
			if (layout.GroupByBox.ButtonConnectorStyle != BorderStyle.NotSet)
			{
				writer.Write("btnConStyle='");
				writer.Write(layout.GroupByBox.ButtonConnectorStyle.ToString());
				writer.Write("' ");
				writer.Write("btnConColor='#");
				writer.Write(this.tohex(layout.GroupByBox.ButtonConnectorColor.ToArgb()));
				writer.Write("' ");
			}

			writer.Write('>');

			// next, get all bands that need to be written out

			ArrayList al = new ArrayList();
			int count = layout.Bands.Count;
			int subCount;
			int groupedCount;
			int gbCount;
			int i;
			int j;
			UltraGridColumn col;
			for (i = 0, count = layout.Bands.Count; i < count; i++)
			{
				groupedCount = 0;
				for (j = 0, subCount = layout.Bands[i].SortedColumns.Count; j < subCount; j++)
				{
					col = layout.Bands[i].SortedColumns[j];
					if (col.IsGroupByColumn)
					{
						al.Add(col);
						groupedCount++;
					}
				}

				if (layout.GroupByBox.ShowBandLabels == ShowBandLabels.All)
				{
					al.Add(layout.Bands[i]);
				}
				else if (layout.GroupByBox.ShowBandLabels == ShowBandLabels.AllWithGroupByColumnsOnly && groupedCount > 0)
				{
					al.Add(layout.Bands[i]);
				}
				else if (layout.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly || layout.GroupByBox.ShowBandLabels == ShowBandLabels.Default)
				{
					if (groupedCount > 0 && i < count - 1)
						al.Add(layout.Bands[i]);
				}
			}

			// remove the last band if it is the one that should be there
			if (layout.GroupByBox.ShowBandLabels == ShowBandLabels.IntermediateBandsOnly ||
				layout.GroupByBox.ShowBandLabels == ShowBandLabels.Default)
			{
				if (al.Count > 0 && al[al.Count - 1] is UltraGridBand)
					al.RemoveAt(al.Count - 1);
			}

			UltraGridBand band;
			for (i = 0, gbCount = al.Count; i < gbCount; i++)
			{
				if (al[i] is UltraGridColumn)
				{
					col = (UltraGridColumn) al[i];
					WriteGroupByItem(writer, layout, col.Band, col);
				}
				else if (al[i] is UltraGridBand)
				{
					band = (UltraGridBand) al[i];
					WriteGroupByItem(writer, layout, band);
				}
			}
			
			writer.WriteLine("</GroupByBox>");
		}

		/// <summary>
		/// Renders a GroupByItem.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		/// <param name="band">The <see cref="UltraGridBand"/> to use.</param>
		protected virtual void WriteGroupByItem(HtmlTextWriter writer, UltraGridLayout layout, UltraGridBand band)
		{
			int bandNo = band.Index;

			writer.Write("<Item lit:id='");
            writer.Write(layout.Name);
            
			writer.Write("bg_");
			writer.Write(bandNo);
			writer.Write("' lit:groupInfo='band:");
			writer.Write(bandNo);
			writer.Write("' ");
			writer.Write("bandLabel='");
			writer.Write(band.AddButtonCaption);
			writer.Write("'/>");
		}

		/// <summary>
		/// Renders a GroupByItem.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		/// <param name="band">The <see cref="UltraGridBand"/> to use.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> to use.</param>
		protected virtual void WriteGroupByItem(HtmlTextWriter writer, UltraGridLayout layout, UltraGridBand band, UltraGridColumn column)
		{
			int bandIndex = band.Index;
			int columnIndex = column.Index;

			// now write out the group item
			writer.Write("<Item lit:id='");
            writer.Write(layout.Name);
			writer.Write("cg_");
			writer.Write(bandIndex);
			writer.Write('_');
			writer.Write(columnIndex);
			writer.Write("' ");
			// for middle-level check for the parent id
			writer.Write("lit:groupInfo='col:");
			writer.Write(bandIndex);
			writer.Write(':');
			writer.Write(columnIndex);
			writer.Write("' ");

			if (column is TemplatedColumn && ((TemplatedColumn) column).HeaderItem != null)
			{
				writer.Write("><![CDATA[");
				((TemplatedColumn) column).HeaderItem.RenderControl( writer );
				writer.WriteLine("]]></Item>");
			}
			else
			{
				string altTags = layout.Section508Compliant ? "alt='' " : "";
				writer.Write('>');

				// anchor tag for ungrouping a group by column via client-side hyperlinking
				if (layout.IsMiddleLevelBrowser())
				{
					writer.Write("<a href=\"javascript:igtbl_doPostBack('");
					writer.Write(layout.Grid.UniqueID);
					writer.Write("','GroupByDrop:ungroup:");
					writer.Write(bandIndex);
					writer.Write(':');
					writer.Write(columnIndex);
					writer.Write("');\"><img src='");
					writer.Write(layout.ImageUrls.UnGroupByImageResolved);
					writer.Write("' border='0' ");
					writer.Write(altTags);
					writer.Write("onmouseup=\"return igtbl_cancelEvent(event);\" /></a>");
				}

				writer.Write("&#xa0;");
				writer.Write(column.HeaderText);
				writer.Write("&#xa0;");
				writer.Write("<img src='");
				if (column.SortIndicator == SortIndicator.Ascending)
				{
					writer.Write(layout.ImageUrls.SortAscendingResolved);
				}
				else
				{
					writer.Write(layout.ImageUrls.SortDescendingResolved);
				}			
				writer.Write("' border='0' width='12' height='12' imgType='sort' ");
				writer.Write(altTags);
				writer.Write("/>");
				writer.WriteLine("</Item>");
			}
		}

		/// <summary>
		/// Writes out the Frame element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteFrame(HtmlTextWriter writer, UltraGridLayout layout)
		{
			writer.Write("<Frame overflow='");
			switch(layout.ScrollBarView)
			{
				case ScrollBarView.Horizontal :
					writer.Write("overflow:hidden;");
					writer.Write("overflow-x:");
					break;
				case ScrollBarView.Vertical : 
					writer.Write("overflow:hidden;");
					writer.Write("overflow-y:");
					break;
				default :
					writer.Write("overflow:");
					break;
			}

			switch(layout.ScrollBar )
			{
				case ScrollBar.Always:
					writer.Write("scroll;");
					break;
				case ScrollBar.Never:
					writer.Write("hidden;");
					break;
				default:
					writer.Write("auto;");
					break;
			}

			writer.Write("' style='width:100%;");
			
			if(layout.FrameStyle.Height != Unit.Empty)
				writer.Write("height:100%;");

			writer.Write("' ");

			writer.Write("lit:tabIndex='");
			writer.Write((int)layout.Grid.TabIndex);
			writer.Write("' lit:hideFocus='true' ");

			if (layout.ReadOnly == ReadOnly.NotSet)
			{
				if (layout.ActivationObject.AllowActivation)
				{
					writer.Write("lit:onkeydown=\"igtbl_onKeyDown(event,'");
					writer.Write(layout.Name);
					writer.Write("');\" ");
                    // OnKeyUp is registered as well so that any key can be handled
                    writer.Write("lit:onkeyup=\"igtbl_onKeyUp(event,'");
                    writer.Write(layout.Name);
                    writer.Write("');\" ");
				}
				writer.Write("lit:onscroll=\"igtbl_onScroll(event,'");
				writer.Write(layout.Name);
				writer.Write("');\" lit:onfocus=\"igtbl_activate('");
				writer.Write(layout.Name);
				writer.Write("');\" ");

			}
			else if (layout.ReadOnly == ReadOnly.LevelTwo && layout.StationaryMargins != StationaryMargins.No)
			{
				writer.Write("lit:onscroll=\"igtblro_onScrollResize('");
				writer.Write(layout.Name);
				writer.Write("');\" lit:onresize=\"igtblro_onScrollResize('");
				writer.Write(layout.Name);
				writer.Write("');\" ");
			}
			
			writer.WriteLine(" />");
		}
		
		/// <summary>
		/// Writes out an ImageUrlCollection representative of the specified ImageUrlCollection object.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="images">The <see cref="ImageUrlCollection"/> to use </param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteImageUrlCollection(HtmlTextWriter writer, ImageUrls images)
		{
			writer.Write("<ImageUrls baseUrl='");
			writer.Write(images.ImageDirectory);
			writer.WriteLine("'>");
			writer.Write("<Blank lit:src='");
			writer.Write(images.BlankImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<Collapse lit:src='");
			writer.Write(images.CollapseImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<CurrentEditRow lit:src='");
			writer.Write(images.CurrentEditRowImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<CurrentRow lit:src='");
			writer.Write(images.CurrentRowImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<Expand lit:src='");
			writer.Write(images.ExpandImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<GridCorner lit:src='");
			writer.Write(images.GridCornerImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<GroupBy lit:src='");
			writer.Write(images.GroupByImageResolved);
			writer.WriteLine("' />");			

			// walk through the bands to get the correct value for Outlook bar support
			bool useDown = lo.ViewType == ViewType.OutlookGroupBy;
			BandsCollection bands = lo.Bands;
			int bandsCount = bands.Count;
			int cci;
			bool save;
			for (cci = 0; !useDown && cci < bandsCount; cci++)
			{
				save = bands[cci].AllowColumnMovingResolved == AllowColumnMoving.OnServer ||
					bands[cci].AllowColumnMovingResolved == AllowColumnMoving.OnClient;
				useDown = save;
			}

			writer.Write("<GroupDownArrow use='");
			writer.Write(useDown ? "1" : "0");
			writer.Write("' lit:src='");
			writer.Write(images.GroupDownArrowResolved);
			writer.Write("' lit:border='0' lit:width='10' lit:height='12' lit:id='");
			writer.Write(lo.Name);
			writer.Write("_pimgUp' ");
			if (lo.Section508Compliant)
				writer.Write("lit:alt='' ");
			writer.Write("lit:style='overflow:hidden;position:absolute;left:0px;top:0px;display:none;' />");

			writer.Write("<GroupUpArrow use='");
			writer.Write(useDown ? "1" : "0");
			writer.Write("' lit:src='");
			writer.Write(images.GroupUpArrowResolved);
			writer.Write("' lit:border='0' lit:width='10' lit:height='12' lit:id='");
			writer.Write(lo.Name);
			writer.Write("_pimgDn' ");
			if (lo.Section508Compliant)
				writer.Write("lit:alt='' ");
			writer.Write("lit:style='overflow:hidden;position:absolute;left:0px;top:0px;display:none;' />");

			writer.Write("<NewRow lit:src='");
			writer.Write(images.NewRowImageResolved);
			writer.WriteLine("' />");			
			writer.Write("<RowLabelBlank lit:src='");
			writer.Write(images.RowLabelBlankImageResolved);
			writer.WriteLine("' />");
			writer.Write("<SortAscending lit:src='");
			writer.Write(images.SortAscendingResolved);
			writer.WriteLine("' />");			
			writer.Write("<SortDescending lit:src='");
			writer.Write(images.SortDescendingResolved);
			writer.WriteLine("' />");			
			writer.Write("<UnGroupBy lit:src='");
			writer.Write(images.UnGroupByImageResolved);
			writer.WriteLine("' />");			
			writer.WriteLine("</ImageUrls>");
		}

		/// <summary>
		/// Render the Bands element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="bands">The <see cref="BandsCollection"/> to use.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteBandsCollection(HtmlTextWriter writer, BandsCollection bands)
		{
			indent();
			int count = (lo.ViewType == ViewType.Flat) ? 1 : bands.Count;
			siw("<Bands ");
			w("num='");
			w(count.ToString());
			swl("'>");

			for (int i = 0; i < count; i++)
			{
				WriteBand(writer, bands[i]);
			}
			siwl("</Bands>");
			outdent();
		}
		
		/// <summary>
		/// Renders the Band element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="band">The <see cref="UltraGridBand"/> to use.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteBand(HtmlTextWriter writer, UltraGridBand band)
		{
			indent();
			//output band tags
			siw("<Band lit:bandNo='");
			w(band.Index.ToString());
			w("' ");

			w("rowHeight='");
			if (band.DefaultRowHeight.IsEmpty)
			{
				w(lo.RowHeightDefault.ToString());
			}
			else
			{
				w(band.DefaultRowHeight.ToString());
			}
			w("' ");

			// only provide the BorderCollapse if we're using Separate - otherwise no need
			if (band.BorderCollapseResolved == BorderCollapse.Separate)
				w(" BorderCollapse='Separate'");

			w(" colWidth='");
			if (band.DefaultColWidth.IsEmpty)
			{
				w(lo.ColWidthDefault.ToString());
			}
			else
			{
				w(band.DefaultColWidth.ToString());
			}
			w("' ");
			w("expandable='");
			w(band.Expandable.ToString());
			w("' ");
			if (band.DataKeyField != null && band.DataKeyField.Trim().Length > 0)
			{
				w("lit:DataKeyField='");
				w(band.DataKeyField.ToString());
				w("' ");
			}
			if (!band.HasStationaryHeader && lo.ReadOnly == ReadOnly.NotSet)
			{
				w("lit:onmousedown=\"igtbl_headerClickDown(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:onmouseup=\"igtbl_headerClickUp(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:onmouseout=\"igtbl_headerMouseOut(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:onmousemove=\"igtbl_headerMouseMove(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:onmouseover=\"igtbl_headerMouseOver(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:oncontextmenu=\"igtbl_headerContextMenu(event,'");
				w(lo.Name);
				w("');\" ");
			}
			else if (lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo)
			{
				w("lit:onmousedown=\"igtblro_headerClickDown(event);\" ");
				w("lit:onmouseup=\"igtblro_headerClickUp(event,'");
				w(lo.Name);
				w("');\" ");
				w("lit:onmousemove=\"igtblro_headerMouseMove(event);\" ");
			}
			swl(">");
			//write column collections
			WriteColumnsCollection(writer, band.Columns);

			indent();

			if ((lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat) || band.RowSelectorsResolved != RowSelectors.No)
			{
				bool hasCornerImgClick = false;
				siw("<RowSelector ");

				if (lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat)
				{
					w("indentation='");
					w(band.IndentationResolved.ToString());
					w("' ");
				}
				if (band.RowSelectorsResolved != RowSelectors.No)
				{
					w("width='");
					if (!band.RowSelectorStyleMerged.Width.IsEmpty)
						w(band.RowSelectorStyleMerged.Width.ToString());
					else
						w(band.IndentationResolved.ToString());
					w("' ");
				}
				if (band.Index == 0 && lo.Bands.Count > 1 && lo.ClientSideEvents.GridCornerImageClickHandler != null)
				{
					w("lit:onclick=\"");
					w(lo.ClientSideEvents.GridCornerImageClickHandler);
					w("('");
					w(lo.Name);
					w("');\" ");
					hasCornerImgClick = true;
				}
				w("lit:height='");
				if (!band.HeaderStyleMerged.Height.IsEmpty)
					w(band.HeaderStyleMerged.Height.ToString());
				else
					w(band.RowHeightResolved.ToString());
				w("' ");
				swl(">");
				indent();
				if (band.Index == 0 && lo.Bands.Count > 1 && lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif")
				{
					siw("<img src='");
					w(lo.ImageUrls.GridCornerImageResolved);
					w("' ");
					if (!hasCornerImgClick)
					{
						if (lo.ClientSideEvents.GridCornerImageClickHandler != null)
						{
							w("onclick=\"");
							w(lo.ClientSideEvents.GridCornerImageClickHandler);
							w("('");
							w(lo.Name);
							w("');\" ");
							hasCornerImgClick = true;
						}
					}
					if (lo.Section508Compliant)
						w("alt='' ");
					swl("border='0' />");
				}
				else
				{
					siw("<img src='");
					w(lo.ImageUrls.BlankImageResolved);
					swl("' border='0' imgType='blank' alt='' />");
				}
				outdent();
				siwl("</RowSelector>");
			}

			siw("<Wrapper lit:id='");
			if (band.Index == 0)
			{
				w("G_");
				w(lo.Name);
				w("' ");
			}
			else
				w("' ");

			w("lit:border='0' lit:cellpadding='");
			w(band.CellPaddingResolved.ToString());
			w("' lit:cellspacing='");
			w(band.CellSpacingResolved.ToString());
			w("' lit:bandNo='");
			w(band.Index.ToString());

			swl("'>");
			// write out table events
			WriteTableEvents(writer, lo);			

			siwl("</Wrapper>");
			outdent();
			siwl("</Band>");
			outdent();
		}
		
		/// <summary>
		/// Writes out the Columns element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="columns">The <see cref="ColumnsCollection"/> to use.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteColumnsCollection(HtmlTextWriter writer, ColumnsCollection columns)
		{
			indent();
			int count = columns.Count;
			bool isReadonly = lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo;
			int bandOwner = columns.Band.Index;
			siw("<Columns num='");
			w(count.ToString());
			swl("'>");

			for (int i = 0; i < count; i++)
			{
				WriteColumn(writer, columns[i], isReadonly, bandOwner);
			}
			siwl("</Columns>");
			outdent();
		}

		/// <summary>
		/// Writes out a Column element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> to be rendered.</param>
		/// <param name="isRo">The value of this property depends of the value of the ReadOnly property.</param>
		/// <param name="cbIndex">Band index of this column.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteColumn(HtmlTextWriter writer, UltraGridColumn column, bool isRo, int cbIndex)
		{
			indent();
			int columnIndex = column.Index;
			bool isResizable = false;
			string celId = String.Format("{0}c_{1}_{2}", lo.Name, cbIndex, columnIndex);
			siw("<Column id='");
			w(celId);
			w("' ");
			w("lit:id='");
			w(celId);
			w("'");
			if (column.IsGroupByColumn)
				w(" grouped='true'");
			if (column.ServerOnly)
				w(" serverOnly='true'");

			if (column.WidthResolved != Unit.Empty)
			{
				w(" lit:width='");
				if (column.Hidden)
					w("1");
				else
					w(column.WidthResolved.ToString());
				w("'");
			}
			if (column.Type != ColumnType.NotSet)
			{
				w(" rule='");
				switch (column.Type)
				{
					case ColumnType.Button:
						w("Button");
						break;
					case ColumnType.CheckBox:
						w("CheckBox");
						break;
					case ColumnType.DropDownList:
						w("DropDownList");
						break;
					case ColumnType.HyperLink:
						w("HyperLink");
						break;
                    case ColumnType.Custom:
						w("Custom");
						break;
                    default:
                        w("NotSet");       
                        break;
				}
				w("'");
			}
			if (column.Case != Case.Unchanged)
			{
				w(" casing='");
				switch (column.Case)
				{
					case Case.Lower:
						w("Lower");
						break;
					case Case.Upper:
						w("Upper");
						break;
					default:
						w("Unchanged");
						break;
				}
				w("'");
			}
			if (column.AllowGroupBy != AllowGroupBy.NotSet)
			{
				w(" allowGroupBy='");
				switch (column.AllowGroupBy)
				{
					case AllowGroupBy.Yes:
						w("yes");
						break;
					case AllowGroupBy.No:
						w("no");
						break;
					default:
						w("default");
						break;
				}
				w("'");
			}
			if (column.CellMultiline != CellMultiline.NotSet)
			{
				w(" cellMultiline='");
				switch (column.CellMultiline)
				{
					case CellMultiline.Yes:
						w("yes");
						break;
					case CellMultiline.No:
						w("no");
						break;
					default:
						w("default");
						break;
				}
				w("'");
			}
			if (column.Hidden)
			{
				// always write out the hidden attribute
				// otherwise it depends on the width whether
				// the hidden value is taken into consideration
				w(" hidden='true'");
			}
			w(" key=\"");
			w(HttpUtility.HtmlEncode(column.Key));
			w("\"");


			w(" index='");
			int index = column.Index;
			w(index.ToString());
			w("'");

			string cls = column.HasCellStyle ? column.CellStyle.CssClass : "";

			if (lo.UseFixedHeaders )
			{
				if (!column.Header.Fixed)
				{
					cls = cls + (cls.Length > 0 ? " " : "") + (lo.Name + "-" + cellDivFix + "-" + column.Band.Index + "-" + column.Index);
				}
				else
				{
					if (column.Header.IsFixed)
					{
						if (column.Band.HasFixedCellStyle || column.Band.Layout.HasFixedCellStyleDefault)
							cls = this.GetStyleName(column.Band.FixedCellStyleMerged, lo.Name + RenderDHTMLGrid.DASH + column.Band.Index + RenderDHTMLGrid.DASH + fixedCellClassStr) + (cls.Length > 0 ? " " : "") + cls;
					}

					if (column.Header.IsFixed && cls.Length == 0 && lo.HasFixedCellStyleDefault)
					{
						cls = this.GetStyleName(lo.FixedCellStyleMerged, lo.Name + RenderDHTMLGrid.DASH + fixedCellClassStr) + (cls.Length > 0 ? " " : "") + cls;
					}
				}
			}

			if (cls.Length > 0)
				w(" class='{0}'", cls);

			if (column.HasCellStyle)
				w(" style='{0}'", writeStyles(column.CellStyle, ""));
            
			// mark column as nonfixed so the client sizes it to the right width
			if (lo.UseFixedHeaders && 
				!column.Header.Fixed)
			{
				w(" nonfixed='true'");
			}
				

			swl(">");
			WriteColumnHeader(writer, column, isRo, isResizable);
			WriteColumnFooter(writer, column);
			siwl("</Column>");
			outdent();		
		}
		
		/// <summary>
		/// Writes out the Header element for columns.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> to be rendered.</param>
		/// <param name="isRo">if set to <c>true</c> the header is write-only otherwise it is user-editable.</param>
		/// <param name="isResizable">if set to <c>true</c> the header is resizable by users.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteColumnHeader(HtmlTextWriter writer, UltraGridColumn column, bool isRo, bool isResizable)
		{
			indent();
			int columnIndex = column.Index;
			int bandOwner = column.Band.Index;

			siw("<Header ");
			w(" lit:columnNo='");
			w(columnIndex.ToString());
			w("' ");
			w("lit:id='");
			w(lo.Name);
			w("c_");
			w(column.Band.Index.ToString());
			w("_");
			w(columnIndex.ToString());
			w("' ");
			if (column.Header.Title != null && column.Header.Title.Length > 0)
			{
				w("lit:title=\"" + RenderDHTMLGrid.UrlEncode(column.Header.Title).Replace('+', ' ') + "\"");
			}
			if (isRo)
			{
				if (column.AllowResizeResolved == AllowSizing.Free)
				{
					w("lit:resizable='true' ");
					isResizable = true;
				}
			}

			if (isRo &&
			   (column.HeaderClickActionResolved == HeaderClickAction.SortSingle ||
				column.HeaderClickActionResolved == HeaderClickAction.SortMulti))
			{
				w("lit:sortable='");
				w(bandOwner.ToString());
				w("_");
				w(columnIndex.ToString());
				w("' ");
			}

			{

				GridItemStyle headerStyle = column.Band.HeaderStyleMerged;
				if (!headerStyle.IsEmpty())
				{
					bool saveHeight = false;
					if (column.Band.RowSelectorsResolved != RowSelectors.No ||
						column.Band.HasStationaryHeader &&
						(lo.ReadOnly == ReadOnly.NotSet || lo.ReadOnly == ReadOnly.LevelTwo) &&
						lo.Bands.Count > 1 && (lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode))
					{
						w(" lit:width='");
						w(column.WidthResolved.IsEmpty ? "auto" : column.WidthResolved.ToString());
						w("' ");
						// the row height is rendered when the header style height is empty
						w(" lit:height='");
						w(!column.Band.HeaderStyleMerged.Height.IsEmpty ? column.Band.HeaderStyleMerged.Height.ToString() : column.Band.RowHeightResolved.ToString());						
						w("' ");
						saveHeight = true;
					}

					if (saveHeight && column.Band.Index == 0 && column.Band.HasHeaderStyle)
						this.GetStyleName(headerStyle, lo.Name + RenderDHTMLGrid.DASH + "0" + RenderDHTMLGrid.DASH + headerClassStr);
					else
						this.GetStyleName(headerStyle, lo.Name + RenderDHTMLGrid.DASH + headerClassStr);
				}
			}

			if (column.HeaderClickActionResolved != HeaderClickAction.Select)
			{
				w("clickAction='");
				switch (column.HeaderClickActionResolved)
				{
					case HeaderClickAction.NotSet:
						w("NotSet");
						break;
					case HeaderClickAction.SortSingle:
						w("SortSingle");
						break;
					case HeaderClickAction.SortMulti:
						w("SortMulti");
						break;
					default:
						w("Select");
						break;
				}
				w("' ");
			}
			if (isResizable)
			{
				w("resizable='true' ");
			}

			if (column.IsSortable())
			{
				if (column.HeaderClickActionResolved == HeaderClickAction.SortMulti ||
					column.HeaderClickActionResolved == HeaderClickAction.SortSingle)
				{
					w("sortIndicator='");
					switch (column.SortIndicator)
					{
						case SortIndicator.Disabled:
							w("Disabled");
							break;
						case SortIndicator.Ascending:
							w("Ascending");
							break;
						case SortIndicator.Descending:
							w("Descending");
							break;
						default:
							w("None");
							break;
					}
					w("' ");
				}
			}
			swl(">");
			WriteColumnHeaderContent(writer, column);
			WriteColumnHeaderStyles(writer, column);
			siwl("</Header>");
			outdent();
		}
		
		/// <summary>
		/// Writes out the content element of a column header.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> whose header content should be rendered.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteColumnHeaderContent(HtmlTextWriter writer, UltraGridColumn column)
		{
			indent();
			if (column.HeaderText == null)
			{
				siwl("<Content xsi:nil='true' />");
			}
			else
			{
				if (column.AllowGroupBy == AllowGroupBy.Yes && lo.IsMiddleLevelBrowser())
				{
					siw("<Content><![CDATA[");
					w("<a href=\"javascript:igtbl_doPostBack('");
					w(lo.Grid.UniqueID);
					w("','GroupByDrop:group:");
					w(column.Band.Index.ToString());
					w(":");
					w(column.Index.ToString());
					w(":true:band:");
					w(column.Band.Index.ToString());
					w("');\" >");
					w("<img src='");
					w(lo.ImageUrls.GroupByImageResolved);
					w("' border='0' ");
					if (lo.Section508Compliant)
						w("alt='' ");
					w("onmouseup='return igtbl_cancelEvent(event);' />");
					w("</a>");
					WriteHeaderText(writer, column.HeaderText, column.HasCellStyle && column.CellStyle.Wrap);
				}
				else if (column is TemplatedColumn && ((TemplatedColumn) column).HeaderItem != null)
				{					
					siw("<Content><![CDATA[");					
					((TemplatedColumn) column).HeaderItem.RenderControl( writer );
				}
				else
				{
					siw("<Content xsi:type='string'><![CDATA[");
					WriteHeaderText(writer, column.HeaderText, column.HasCellStyle && column.CellStyle.Wrap);
				}
				swl("]]></Content>");
			}
			outdent();
		}

		/// <summary>
		/// Writes out the text for a header. If the text should not be wrapped the &lt;nobr&gt; tag is used.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="text"></param>
		/// <param name="isUnbreakable"></param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteHeaderText(HtmlTextWriter writer, string text, bool isUnbreakable)
		{
			if (isUnbreakable)
				w("<nobr>");
			w(text);
			if (isUnbreakable)
				w("</nobr>");
		}

		/// <summary>
		/// Writes out the styles associated with a column header.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> whose styles are to be rendered.</param>
		/// <remarks>Use this method to customize the layout. Pass in a different HtmlTextWriter to write to a different stream.</remarks>
		protected virtual void WriteColumnHeaderStyles(HtmlTextWriter writer, UltraGridColumn column)
		{
			indent();
				if (lo.HeaderStyleDefault.Height != Unit.Empty)
				{
					siw("<Styles><DefaultStyle><Dimensions><Height>");
					w(lo.HeaderStyleDefault.Height.ToString());
					swl("</Height></Dimensions></DefaultStyle></Styles>");
				}
			outdent();
		}

		/// <summary>
		/// Writes out the Footer element of a column.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> whose footer is to be rendered.</param>
		protected virtual void WriteColumnFooter(HtmlTextWriter writer, UltraGridColumn column)
		{
			indent();
			siw("<Footer ");
			if (!column.FooterStyleMerged.Wrap)
				w("wrap='false' ");

			{

				GridItemStyle footerStyle = column.Band.FooterStyleMerged;
				if (!footerStyle.IsEmpty())
				{
					bool saveHeight = false;
					if (column.Band.RowSelectorsResolved != RowSelectors.No ||
						column.Band.HasStationaryFooter &&
						(lo.ReadOnly == ReadOnly.NotSet || lo.ReadOnly == ReadOnly.LevelTwo) &&
						lo.Bands.Count > 1 && (lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode))
					{
						w(" lit:width='");
						w(column.Band.IndentationResolved.ToString());
						w("' ");
						// the row height is rendered when the footer style height is empty
						w(" lit:height='");
						w(!column.Band.FooterStyleMerged.Height.IsEmpty ? column.Band.FooterStyleMerged.Height.ToString() : column.Band.RowHeightResolved.ToString());
						w("' ");
						saveHeight = true;
					}

					if (saveHeight && column.Band.Index == 0 && column.Band.HasHeaderStyle)
						this.GetStyleName(footerStyle, lo.Name + RenderDHTMLGrid.DASH + "0" + RenderDHTMLGrid.DASH + footerClassStr);

					else
						this.GetStyleName(footerStyle, lo.Name + RenderDHTMLGrid.DASH + footerClassStr);
				}
			}


			if (column.FooterTotal != SummaryInfo.Text)
			{
				w("footerTotal='");
				switch (column.FooterTotal)
				{
					case SummaryInfo.Avg:
						w("Avg");
						break;
					case SummaryInfo.Count:
						w("Count");
						break;
					case SummaryInfo.Max:
						w("Max");
						break;
					case SummaryInfo.Min:
						w("Min");
						break;
					case SummaryInfo.Sum:
						w("Sum");
						break;
					default:
						w("Text");
						break;
				}
				w("' ");
			}			
			w("lit:id='");
			w(lo.Name);
			w("f_");
			w(column.Band.Index.ToString());
			w("_");
			w(column.Index.ToString());
			w("' ");
		
			// write out footers
			swl(">");
			indent();
			string fText = column.FooterText;
			if (fText == null || fText.Trim().Length == 0)
			{
				siwl("<Content xsi:nil='true' />");
			}
			else
			{
				siw("<Content xsi:type='string'>");
				w("<![CDATA["); 
				w(fText); 
				w("]]>");
				swl("</Content>");
			}
			outdent();
			WriteColumnFooterStyles(writer, column);

			siwl("</Footer>");
			outdent();
		}

		/// <summary>
		/// Writes out the footer style.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="column">The <see cref="UltraGridColumn"/> whose footer style is to be rendered.</param>
		protected virtual void WriteColumnFooterStyles(HtmlTextWriter writer, UltraGridColumn column)
		{
				if (lo.FooterStyleDefault.Height != Unit.Empty)
				{
					indent();
					siw("<Styles><DefaultStyle><Dimensions><Height>");
					w(lo.FooterStyleDefault.Height.ToString());

					swl("</Height></Dimensions></DefaultStyle></Styles>");
					outdent();
				}
		}

		/// <summary>
		/// Writes out the Styles element of the Layout
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="layout">The <see cref="UltraGridLayout"/> to use.</param>
		protected virtual void WriteLayoutStyles(HtmlTextWriter writer, UltraGridLayout layout)
		{
			writer.WriteLine("<Styles>");

			if (layout.HasRowAlternateStyleDefault)
			{
				WriteLayoutStyle(writer, layout.RowAlternateStyleMerged, "AlternateStyle");
			}

			if (layout.HasRowExpAreaStyleDefault)
			{
				WriteLayoutStyle(writer, layout.RowExpAreaStyleMerged, "ExpAreaStyle");
			}

			if (layout.HasRowSelectorStyleDefault)
			{
				WriteLayoutStyle(writer, layout.RowSelectorStyleMerged, "SelectorStyle");
			}

			if (layout.HasRowStyleDefault)
			{
				WriteLayoutStyle(writer, layout.RowStyleMerged, "DefaultStyle");
			}

			if (layout.HasSelectedRowStyleDefault)
			{
				WriteLayoutStyle(writer, layout.SelectedRowStyleMerged, "SelectedStyle");
			}

			if (layout.HasHeaderStyleDefault)
			{
				WriteLayoutStyle(writer, layout.HeaderStyleMerged, "HeaderStyle");
			}

			if (layout.HasSelectedHeaderStyleDefault)
			{
				WriteLayoutStyle(writer, layout.SelectedHeaderStyleMerged, "SelectedHeaderStyle");
			}

			if (layout.HasFooterStyleDefault)
			{
				WriteLayoutStyle(writer, layout.FooterStyleMerged, "FooterStyle");
			}

			if (layout.HasGroupByRowStyleDefault)
			{
				WriteLayoutStyle(writer, layout.GroupByRowStyleMerged, "GroupByStyle");
			}

			if (layout.HasSelectedGroupByRowStyleDefault)
			{
				WriteLayoutStyle(writer, layout.SelectedGroupByRowStyleMerged, "SelectedGroupByStyle");
			}

			if (layout.HasEditCellStyleDefault)
			{
				WriteLayoutStyle(writer, layout.EditCellStyleDefault, "EditCellStyle");
			}
			writer.WriteLine("</Styles>");
		}

		/// <summary>
		/// Writes out the Style element starting with the style for the specified tag name
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="style">The <see cref="GridItemStyle"/> whose style is to be rendered.</param>
		/// <param name="tagName">The <see cref="UltraGridBand"/> to use.</param>
		protected virtual void WriteLayoutStyle(HtmlTextWriter writer, GridItemStyle style, string tagName)
		{
			writer.Write('<');
			writer.Write(tagName);
			writer.WriteLine('>');

			// write out the background color
			if (!style.BackColor.IsEmpty && style.BackColor != Color.Transparent ||
				style.BackgroundImage != null && style.BackgroundImage.Trim().Length != 0)
			{
				writer.WriteLine("<BackColor>");
				if (!style.BackColor.IsEmpty && style.BackColor != Color.Transparent)
				{
					writer.Write("<SolidBrush>");
					if (style.BackColor.IsNamedColor)
						writer.Write(style.BackColor.Name);
					else
					{
						writer.Write('#');
						writer.Write(this.tohex(style.BackColor.ToArgb()));
					}
					writer.WriteLine("</SolidBrush>");
				}
				else
				{
					writer.Write("<TextureBrush>");
					writer.Write("url(");
					writer.Write(style.BackgroundImage);
					writer.Write(')');
					writer.WriteLine("</TextureBrush>");
				}
				writer.WriteLine("</BackColor>");
			}

			// write out the border 
			bool hasColor = false;
			bool hasWidth = false;
			bool writeBorder = false;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(256);

			if (style.HasBorderDetails)
			{
				Infragistics.WebUI.Shared.BorderDetails bd = style.BorderDetails;
				Color[] clrs = new Color[] { bd.ColorBottom, bd.ColorLeft, bd.ColorRight, bd.ColorTop };
				Unit[] units = new Unit[] { bd.WidthBottom, bd.WidthLeft, bd.WidthRight, bd.WidthTop };
				string[] locations = new string[] { "Bottom", "Left", "Right", "Top" };

				for (int i = 0, count = clrs.Length; i < count; i++)
				{
					Color c = clrs[i];
					if (!c.IsEmpty && c != Color.Transparent)
					{
						if (!hasColor)
							sb.Append("<Color>");
						sb.Append('<');
						sb.Append(locations[i]);
						sb.Append('>');
						// write out the color
						if (c.IsNamedColor)
							sb.Append(c.Name);
						else
						{
							sb.Append('#');
							sb.Append(this.tohex(c.ToArgb()));
						}
						sb.Append('<');
						sb.Append('/');
						sb.Append(locations[i]);
						sb.Append('>');
						hasColor = true;
						writeBorder = true;
					}
				}
				if (hasColor)
					sb.Append("</Color>");

				for (int i = 0, count = units.Length; i < count; i++)
				{
					Unit bu = units[i];
					if (!bu.IsEmpty)
					{
						if (!hasWidth)
							sb.Append("<Width>");
						sb.Append('<');
						sb.Append(locations[i]);
						sb.Append('>');
						sb.Append(bu.ToString());
						sb.Append('<');
						sb.Append('/');
						sb.Append(locations[i]);
						sb.Append('>');
						hasWidth = true;
						writeBorder = true;
					}
				}
				if (hasWidth)
					sb.Append("</Width>");
			}

            if (!hasColor && !style.BorderColor.IsEmpty && style.BorderColor != Color.Transparent)
            {
                sb.Insert(0, "<Color><All>");
                if (style.BorderColor.IsNamedColor)
                    sb.Insert(12, style.BorderColor.Name + "</All></Color>");
                else
                    sb.Insert(12, "#" + this.tohex(style.BorderColor.ToArgb()) + "</All></Color>");
                writeBorder = true;
            }
			if (!hasWidth && !style.BorderWidth.IsEmpty)
			{
				sb.Append("<Width><All>");
				sb.Append(style.BorderWidth.ToString());
				sb.Append("</All></Width>");
				writeBorder = true;
			}
			if (style.BorderStyle != BorderStyle.NotSet)
			{
				sb.Append("<Style><All>");
				sb.Append(borderStyleToString(style.BorderStyle));
				sb.Append("</All></Style>");
				writeBorder = true;
			}

			if (writeBorder)
			{
				sb.Insert(0, "<Border>");
				sb.Append("</Border>");
				writer.Write(sb.ToString());
			}

			// output css class
			if (style.CssClass != null && style.CssClass.Trim().Length > 0)
			{
				writer.Write( "<Class>" );
				writer.Write(style.CssClass);
				writer.Write("</Class>");
			}

			if (style.Cursor != Cursors.NotSet)
			{
				writer.Write("<Cursor>");
				writer.Write(style.Cursor.ToString());
				writer.Write("</Cursor>");
			}

			if (style.CustomRules != null && style.CustomRules.Trim().Length > 0)
			{
				writer.Write("<CustomRules>");
				writer.Write(style.CustomRules);
				writer.Write("</CustomRules>");
			}

			bool writeWidth = !style.Width.IsEmpty;
			bool writeHeight = !style.Height.IsEmpty;

			if (writeHeight || writeWidth)
			{
				writer.Write("<Dimensions>");

				if (writeHeight)
				{
					writer.Write("<Height>");
					writer.Write(style.Height.ToString());
					writer.WriteLine("</Height>");
				}
				if (writeWidth)
				{
					writer.Write("<Width>");
					writer.Write(style.Width.ToString());
					writer.WriteLine("</Width>");
				}

				writer.Write("</Dimensions>");
			}

			if (!style.IsFontEmpty())
			{
				writer.Write("<FontInfo ");
				writer.Write("name='");
				writer.Write(style.Font.Name);
				writer.Write("' ");

				if (style.Font.Bold)
				{
					writer.Write("bold='1' ");
				}
		
				if (style.Font.Italic)
				{
					writer.Write("italic='1' ");
				}

				if (style.Font.Overline)
				{
					writer.Write("overline='1' ");
				}

				if (style.Font.Strikeout)
				{
					writer.Write("strikeout='1' ");
				}

				if (style.Font.Underline)
				{
					writer.Write("underline='1' ");
				}

				if (style.Font.Size.IsEmpty == false)
				{
					writer.Write("size='");
					writer.Write(style.Font.Size.ToString());
					writer.Write("' ");
				}
		
				writer.Write("/>");
			}

			if (!style.ForeColor.IsEmpty && style.ForeColor != Color.Transparent)
			{
				writer.WriteLine("<ForeColor>");
				writer.Write("<SolidBrush>");
				if (style.ForeColor.IsNamedColor)
					writer.Write(style.ForeColor.Name);
				else
				{
					writer.Write('#');
					writer.Write(this.tohex(style.ForeColor.ToArgb()));
				}
				writer.WriteLine("</SolidBrush>");
				writer.WriteLine("</ForeColor>");
			}

			if (style.Margin != null && !style.Margin.IsEmpty())
			{
				if (style.Margin.Top == style.Margin.Bottom &&
					style.Margin.Left == style.Margin.Right &&
					style.Margin.Top == style.Margin.Left)
				{
					writer.Write("<Margin><All>");
					writer.Write(style.Margin.Top.ToString());
					writer.WriteLine("</All></Margin>");
				}
				else
				{
					writer.Write("<Margin>");
					if (!style.Margin.Bottom.IsEmpty)
					{
						writer.Write("<Bottom>");
						writer.Write(style.Margin.Bottom.ToString());
						writer.Write("</Bottom>");
					}
					if (!style.Margin.Left.IsEmpty)
					{
						writer.Write("<Left>");
						writer.Write(style.Margin.Left.ToString());
						writer.Write("</Left>");
					}
					if (!style.Margin.Right.IsEmpty)
					{
						writer.Write("<Right>");
						writer.Write(style.Margin.Right.ToString());
						writer.Write("</Right>");
					}
					if (!style.Margin.Top.IsEmpty)
					{
						writer.Write("<Top>");
						writer.Write(style.Margin.Top.ToString());
						writer.Write("</Top>");
					}
					writer.WriteLine("</Margin>");
				}
			}

			if (style.Padding != null && !style.Padding.IsEmpty())
			{
				if (style.Padding.Top == style.Padding.Bottom &&
					style.Padding.Left == style.Padding.Right &&
					style.Padding.Top == style.Padding.Left)
				{
					writer.Write("<Padding><All>");
					writer.Write(style.Padding.Top.ToString());
					writer.WriteLine("</All></Padding>");
				}
				else
				{
					writer.Write("<Padding>");
					if (!style.Padding.Bottom.IsEmpty)
					{
						writer.Write("<Bottom>");
						writer.Write(style.Padding.Bottom.ToString());
						writer.Write("</Bottom>");
					}
					if (!style.Padding.Left.IsEmpty)
					{
						writer.Write("<Left>");
						writer.Write(style.Padding.Left.ToString());
						writer.Write("</Left>");
					}
					if (!style.Padding.Right.IsEmpty)
					{
						writer.Write("<Right>");
						writer.Write(style.Padding.Right.ToString());
						writer.Write("</Right>");
					}
					if (!style.Padding.Top.IsEmpty)
					{
						writer.Write("<Top>");
						writer.Write(style.Padding.Top.ToString());
						writer.Write("</Top>");
					}
					writer.WriteLine("</Padding>");
				}
			}
			
			writer.Write("<");
			writer.Write("/");
			writer.Write(tagName);
			writer.WriteLine(">");
		}

		/// <summary>
		/// Writers out the pager appearance selections.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="pagerApp">The <see cref="Pager"/> to use for pager appearance.</param>
		protected virtual void WritePagerAppearance(HtmlTextWriter writer, Pager pagerApp)
		{
			writer.Write("<PagerAppearance id='pgr' align='");
			writer.Write(pagerApp.Alignment.ToString());

			if (pagerApp.QuickPages != 0 &&
				pagerApp.StyleMode == PagerStyleMode.QuickPages)
			{
				writer.Write("' qp='");
				writer.Write(pagerApp.QuickPages);
				writer.Write("' mode='Quick");			
			}
			else
			{
				writer.Write("' mode='");
				writer.Write(pagerApp.StyleMode.ToString().ToLower());
			}
			writer.Write("' size='");
			writer.Write(pagerApp.PageSize);
			if (pagerApp.ChangeLinksColor)
			{
				writer.Write("' lit:style='");
				writer.Write("color:#");
				writer.Write(this.tohex(pagerApp.PagerStyleMerged.ForeColor.ToArgb()));
			}
			string wbgStyle = writeStyles(pagerApp.Style, "");
			writer.Write("' wbg:style='");
			writer.Write(wbgStyle);
			writer.Write("' loc='");
			writer.Write(pagerApp.PagerAppearance.ToString().ToLower());
			writer.WriteLine("'>");

			if (pagerApp.AllowCustomPaging && pagerApp.CustomLabels != null)
			{
				writer.WriteLine("<CustomLabels>");
				int index = 0;
				foreach (string str in pagerApp.CustomLabels)
				{
					writer.Write("<Label id='pgL");
					writer.Write(index);
					writer.Write("'>");
					writer.Write(str);
					writer.WriteLine("</Label>");
					index++;
				}
				writer.WriteLine("</CustomLabels>");

			}

			if (pagerApp.StyleMode == PagerStyleMode.PrevNext)
			{
				writer.Write("<Next>");
				writer.Write(pagerApp.NextText);
				writer.WriteLine("</Next>");
			}
			if (pagerApp.Pattern != null && pagerApp.Pattern.Length > 0)
			{
				writer.Write("<Pattern>");
				writer.Write(pagerApp.Pattern);
				writer.WriteLine("</Pattern>");
			}
			if (pagerApp.StyleMode == PagerStyleMode.PrevNext)
			{
				writer.Write("<Prev>");
				writer.Write(pagerApp.PrevText);
				writer.WriteLine("</Prev>");
			}

			if (pagerApp.HasStyle)
			{
				writer.WriteLine("<Style>");
				Unit height = pagerApp.Style.Height;
				if (height.IsEmpty)
				{
					// by default 1% is used as the height
					pagerApp.Style.Height = new Unit("1%");
				}
				WriteLayoutStyle(writer, pagerApp.Style, "DefaultStyle");
				pagerApp.Style.Height = height;
				writer.WriteLine("</Style>");
			}
			else
			{
				writer.WriteLine("<Style><Dimensions><Height>1%</Height></Dimensions></Style>");
			}
			
			writer.WriteLine("<Unknown />");
			writer.WriteLine("</PagerAppearance>");
		}

		/// <summary>
		/// Writes out the Body element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="rows">The <see cref="RowsCollection"/> to be rendered.</param>
		/// <param name="topLevel"></param>
		protected virtual void WriteBody(HtmlTextWriter writer, RowsCollection rows, bool topLevel)
		{
			indent();
			siwl("<Body>");
			WriteRowsCollection(writer, rows);
			indent();
			siwl("<Unknown />");
			outdent();
			
			siwl("</Body>");
			outdent();
		}

		/// <summary>
		/// Writes out the Rows element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="rows">The <see cref="RowsCollection"/> to use.</param>
		protected virtual void WriteRowsCollection(HtmlTextWriter writer, RowsCollection rows)
		{
			indent();
			siw("<Rows");
			swl(">");
			indent();
			siwl("<PrecedingContent>");
			
			if (rows.Band.Index == 0 && lo.Pager.AllowPaging && lo.Pager.PageCount > 1)
			{
				siw("<PagesBefore>");
				w((lo.Pager.CurrentPageIndex - 1).ToString());
				swl("</PagesBefore>");
			}
			siwl("</PrecedingContent>");
			outdent();


			bool emitAllRows = rows.Owner == null;

			// write out rows
			int rowsShown = 0;
			int startIndex = 0;
			int end = -1;
			int pageSize = 10;

			if ( emitAllRows && 
				lo.Pager.AllowPaging && 
				!lo.Pager.AllowCustomPaging)
			{
				int pageIndex = lo.Pager.CurrentPageIndex;
				pageSize = lo.Pager.PageSize;
				startIndex = (pageIndex - 1) * pageSize;
				if (lo.Pager.AllowCustomPaging)
					startIndex = 0;

				end = startIndex + pageSize;
			}

            int rowCount = rows.Count;
			foreach (UltraGridRow row in rows)
			{
				if ((rowsShown >= startIndex && rowsShown < end) || end == -1 || (!lo.EnableInternalRowsManagement && (rowsShown < pageSize)))
					WriteIndividualRow(writer, row, rowCount - rowsShown);
				rowsShown++;
			}

			//write COLFOOTERS string
			if (rows.Band.ColFootersVisible == ShowMarginInfo.Yes ||
				lo.ColFootersVisibleDefault != ShowMarginInfo.No)
			{
				indent();
				siwl("<Footers>");
				for (int idx = 0; idx < rows.Band.Columns.Count; idx++)
				{
					UltraGridColumn column = rows.Band.Columns[idx];
					indent();
					siw("<Footer>");
					w("<![CDATA[");
					if (column is TemplatedColumn && ((TemplatedColumn) column).FooterItem != null)
					{
						((TemplatedColumn) column).FooterItem.FooterSummary = RenderDHTMLGrid.ColumnFooterSummary( rows, column, column.FooterTotal );
						((TemplatedColumn) column).FooterItem.RenderControl( o );
					}
					else
					{						
						string footerText = rows.GetFooterText(column.Index);
						if (footerText != null && (footerText.Length == 0 || footerText.Equals(" ")))
						{
							w("");
						}
			
						else
						{
							if (!column.FooterStyleMerged.Wrap)
								w("<nobr>");
							w(footerText);
							if (!column.FooterStyleMerged.Wrap)
								w("</nobr>");
						}
					}
					w("]]>");
					swl("</Footer>");
					outdent();
				}
				siwl("</Footers>");
				outdent();
			}

			indent();
			siwl("<SucceedingContent>");
			indent();
			if (rows.Band.Index == 0 && lo.Pager.AllowPaging && lo.Pager.PageCount > 1)
			{
				siw("<PagesAfter>");
				w((lo.Pager.PageCount - lo.Pager.CurrentPageIndex).ToString());
				swl("</PagesAfter>");
			}
			outdent();
			siwl("</SucceedingContent>");
			outdent();
			siwl("</Rows>");
			outdent();
		}

		/// <summary>
		/// Renders an individual row's content.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="row">The <see cref="UltraGridRow"/> to be rendered.</param>
		/// <param name="rowsToGo"></param>
		protected virtual void WriteIndividualRow(HtmlTextWriter writer, UltraGridRow row, int rowsToGo)
		{
			WriteIndividualRow(writer, row, rowsToGo, false);
		}

		/// <summary>
		/// Renders an individual row's content.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="row">The <see cref="UltraGridRow"/> to be rendered.</param>
		/// <param name="rowsToGo"></param>
		/// <param name="writeKeys">If set to <b>true</b> then extra Keys information will be also rendered.</param>
		protected virtual void WriteIndividualRow(HtmlTextWriter writer, UltraGridRow row, int rowsToGo, bool writeKeys)
		{				
			if (row is GroupByRow)
			{
				WriteGroupByRow(writer, (GroupByRow)row, rowsToGo);
			}
			else
			{
				// begin row
				indent();
				
				string level = row.GetRowLevel();

				siw("<Row lit:level=\"");
				w(row.GetPageRowLevel(lo).Substring(1));

				int index = row.Index;

				if (lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 1 && lo.EnableInternalRowsManagement)
					index -= (lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize;

				w("_");
				w((index + (row.Band.Index == 0 ? lo.Grid.indexToStart : 0)).ToString());						
				w("\"");
				if (row.DataKey != null)
				{
					w(" lit:DataKey=\"");
					if (row.DataKey is object[])
					{
						string separator = '\u0007'.ToString();

						object[] keyValues = row.DataKey as object[];
						string itemToWrite = "";
						for (int i = 0; i < keyValues.Length; i++)
						{
							itemToWrite += keyValues[i].ToString();
							if (i < keyValues.Length - 1)
								itemToWrite += separator;
						}

						w(itemToWrite);
					}
					else
						w(row.DataKey.ToString());

					w("\"");
				}
				if (row.Hidden)
				{
					w(" lit:hidden=\"true\"");
				}
				if (row.HeightResolved.IsEmpty == false)
				{
					w(" lit:height=\""+ row.HeightResolved.ToString() +"\"");
				}
				if (row.Selected)
				{
					w(" lit:selected=\"true\"");
				}
				if(lo.HasRowAlternateStyleDefault && row.IsAlternate())
				{
					w(" lit:alt=\"true\"");
				}

				if (row.ShowExpand)
				{
					w(" lit:showExpand=\"true\"");
				}

				if (row.Expanded)
				{
					if (expandedRowsInfo == null)
						expandedRowsInfo = new StringBuilder();

					if (expandedRowsInfo.Length > 0)
						expandedRowsInfo.Append( COMMA );

					expandedRowsInfo.Append(QUOTE);
					expandedRowsInfo.Append(row.GetRowId());
					expandedRowsInfo.Append(QUOTE);
				}

				if (row.Selected)
				{
					if (selectedRowsInfo == null)
						selectedRowsInfo = new StringBuilder();

					if (selectedRowsInfo.Length > 0)
						selectedRowsInfo.Append( COMMA );

					selectedRowsInfo.Append(QUOTE);
					selectedRowsInfo.Append(row.GetRowId());
					selectedRowsInfo.Append(QUOTE);
				}

				if (row.Sizing != AllowSizing.NotSet && row.Sizing != row.Band.RowSizingResolved)
				{
					// put the sizing into the row collection
					w(" lit:sizing=\"");
					w(((int) row.Sizing).ToString());
					w("\"");
				}
			
				swl(">");

				WriteCellsCollection(writer, row.Cells, rowsToGo, writeKeys);

				// check for subrows
				if (row.HasChildRows)
				{
					WriteRowsCollection(writer, row.Rows);
				}

				// write out row styles if there are any defined
				if(row.HasRowSelectorStyle || row.HasStyle)
				{
					indent();
					siwl("<Styles>");
					if (row.HasStyle)
					{
						WriteLayoutStyle(writer, row.Style, "DefaultStyle");
					}
					if(row.HasRowSelectorStyle)
					{
						WriteLayoutStyle(writer, row.RowSelectorStyleMerged,"SelectorStyle");
					}
					siwl("</Styles>");
					outdent();
				}

				siwl("</Row>");
				outdent();
			}
		}

		/// <summary>
		/// Writes out a GroupByRow's content.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="row">The <see cref="GroupByRow"/> to use.</param>
		/// <param name="rowsToGo"></param>
		protected virtual void WriteGroupByRow(HtmlTextWriter writer, GroupByRow row, int rowsToGo)
		{
			indent();
			string level = row.GetRowLevel(true);
			siw("<Group lit:level=\"");
			w(level);
			w("_");
			int iIndex = row.Index;
			iIndex = iIndex + (row.Band.Index == 0 ? lo.Grid.indexToStart : 0);
			w(iIndex.ToString());
			UltraGridColumn col = row.Column;
			string cellId = String.Format("{0}c_{1}_{2}", lo.Name, col.Band.Index, col.Index);
			w("\" ref=\"");
			w(cellId);
			string id = String.Format("{0}cg_{1}_{2}", lo.Name, col.Band.Index, col.Index);
			w("\" lit:groupRow=\"");
			w(id);
			if (row.DataKey != null)
			{
				w("\" lit:DataKey=\"");
				w(row.DataKey.ToString());
			}
			if (row.Hidden)
			{
				w("\" lit:hidden=\"true");
			}
			if (row.Selected)
			{
				w("\" lit:selected=\"true");
			}
			if (row.ShowExpand)
			{
				w("\" lit:showExpand=\"true");
			}
			if (row.Expanded)
			{
				if (expandedRowsInfo == null)
					expandedRowsInfo = new StringBuilder();

				if (expandedRowsInfo.Length > 0)
					expandedRowsInfo.Append( COMMA );

				expandedRowsInfo.Append(QUOTE);
				expandedRowsInfo.Append(row.GetRowId());
				expandedRowsInfo.Append(QUOTE);
			}

			if (row.Selected)
			{
				if (selectedRowsInfo == null)
					selectedRowsInfo = new StringBuilder();

				if (selectedRowsInfo.Length > 0)
					selectedRowsInfo.Append( COMMA );

				selectedRowsInfo.Append(QUOTE);
				selectedRowsInfo.Append(row.GetRowId());
				selectedRowsInfo.Append(QUOTE);
			}
			if (row.Sizing != AllowSizing.NotSet && row.Sizing != row.Band.RowSizingResolved)
			{
				// put the sizing into the row collection
				w("\" lit:sizing=\"");
				w(((int) row.Sizing).ToString());
			}

			string bgColor = "";
			if (row.Band.HasGroupByRowStyle && !row.Band.GroupByRowStyle.BackColor.IsEmpty  &&
				row.Band.GroupByRowStyle.BackColor != Color.Transparent)
				bgColor = "#" + this.tohex(row.Band.GroupByRowStyle.BackColor.ToArgb());
			else if (row.Band.Layout.HasGroupByRowStyleDefault && !row.Band.Layout.GroupByRowStyleDefault.BackColor.IsEmpty &&
				row.Band.Layout.GroupByRowStyleDefault.BackColor != Color.Transparent)
				bgColor = "#" + this.tohex(row.Band.Layout.GroupByRowStyleDefault.BackColor.ToArgb());
				
			if (bgColor.Length > 0)
			{
				w("\" lit:bgcolor=\"");
				w(bgColor);
			}
			w("\" lit:bandNo=\"");
			iIndex = row.Band.Index;
			w(iIndex.ToString());
			swl("\">");

			// output the text
			string text = row.Text;
			if (text != null)
			{
				indent();
				siw("<Content>");
				w("<![CDATA[");
				text = text.Replace("]]>", "&#x5D;]>");
				w(text);
				w("]]>");
				swl("</Content>");
			}

			// go write out the subrows
			if (row.HasChildRows)
			{
				WriteRowsCollection(writer, row.Rows);
			}
			// Value output for GroupByRows
			object val = row.Value;
			if (val != null)
			{
				indent();
				siw("<Value>");
				w("<![CDATA[");
				string sVal = val.ToString().Replace("]]>", "&#x5D;D]>");
				w(sVal);
				w("]]>");
				swl("</Value>");
				outdent();
			}
			siwl("</Group>");
			outdent();
		}
		
		/// <summary>
		/// Writes out the Cells element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cells">The <see cref="CellsCollection"/> to use.</param>
		/// <param name="rowsToGo"></param>
		protected virtual void WriteCellsCollection(HtmlTextWriter writer, CellsCollection cells, int rowsToGo)
		{
			WriteCellsCollection(writer, cells, rowsToGo, false);
		}

		/// <summary>
		/// Writes out the Cells element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cells">The <see cref="CellsCollection"/> to use.</param>
		/// <param name="rowsToGo"></param>
		/// <param name="writeKeys">If set to <b>true</b> then extra Keys information will be also rendered.</param>
		protected virtual void WriteCellsCollection(HtmlTextWriter writer, CellsCollection cells, int rowsToGo, bool writeKeys)
		{
			indent();
			siwl("<Cells>");

			if( cells.Row.Band.columnsOrder != null && cells.Row.Band.columnsOrder.Length > 0 )
			{
				string[] columnsOrderInfo = cells.Row.Band.columnsOrder.Split(';');
				for(int i=0; i < columnsOrderInfo.Length; i++)
				{
					UltraGridColumn column = columnsOrderInfo[i].Length > 0 ?
						cells.Row.Band.Columns.FromKey( columnsOrderInfo[i] ) :
						cells.Row.Band.Columns[i];

					if ( column.ServerOnly )
						continue;

					WriteIndividualCell(writer, cells[column.Index], rowsToGo, writeKeys);
				}
			}
			else
			for (int idx = 0, count = cells.Count; idx < count; idx++)
			{
				UltraGridColumn column = cells[idx].Column;
				if (column.ServerOnly)
					continue;

				WriteIndividualCell(writer, cells[idx], rowsToGo, writeKeys);
			}
			
			siwl("</Cells>");
			outdent();
		}

		/// <summary>
		/// Renders an individual cell.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cell">The <see cref="UltraGridCell"/> to be rendered.</param>
		/// <param name="rowsToGo"></param>
		protected virtual void WriteIndividualCell(HtmlTextWriter writer, UltraGridCell cell, int rowsToGo)
		{
			WriteIndividualCell(writer, cell, rowsToGo, false);
		}

		/// <summary>
		/// Renders an individual cell.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cell">The <see cref="UltraGridCell"/> to be rendered.</param>
		/// <param name="rowsToGo"></param>
		/// <param name="writeKey">If set to <b>true</b> then extra Keys information will be also rendered.</param>
		protected virtual void WriteIndividualCell(HtmlTextWriter writer, UltraGridCell cell, int rowsToGo, bool writeKey)
		{
			indent();
			UltraGridColumn column = cell.Column;
			int columnIndex = column.Index;
            string id = String.Format("{0}rc{1}_{2}", lo.Name, cell.Row.GetRowLevel(), columnIndex);
			if (cell.Selected)
			{
				if (selectedCellsInfo == null)
					selectedCellsInfo = new StringBuilder();

				if (selectedCellsInfo.Length > 0)
					selectedCellsInfo.Append( COMMA );

				selectedCellsInfo.Append(QUOTE);
				selectedCellsInfo.Append(id);
				selectedCellsInfo.Append(QUOTE);
			}

			siw("<Cell");

			if ((cell.HasStyle && !cell.Style.IsEmpty())
				|| (cell.Row.HasStyle && !cell.Row.Style.IsEmpty()))
			{
				string cls = string.Empty;
				string style = string.Empty;
				if (cell.Row.HasStyle)
				{
					// css class name
					if (cell.Row.Style.CssClass != null &&
						cell.Row.Style.CssClass.Length > 0)
					{
						cls = cell.Row.Style.CssClass;
					}

					// style output
					if (!cell.Row.Style.IsEmpty())
					{
						style = writeStyles(cell.Row.Style, "");
					}
				}
				if (cell.HasStyle)
				{
					// css class name
					if (cell.Style.CssClass != null && cell.Style.CssClass.Length > 0)
					{
						cls = cls + (cls.Length > 0 ? " " : "") + cell.Style.CssClass;
					}

					// style output
					if (!cell.Style.IsEmpty())
					{
						style += writeStyles(cell.Style, "");
					}
				}

				if (cls.Length > 0)
					w(" class='{0}'", cls);
                
				if (style.Length > 0)
					w(" style='{0}'", style);
			}
	
			// check if the column permits editing the cell contents
			// and if so put the allowEdit attribute on the cell to
			// indicate that this particular cell permits editing
			if (cell.AllowEditing != AllowEditing.No)
                wf(" lit:allowedit='{0}'", cell.AllowEditing.ToString().ToLower(CultureInfo.CurrentCulture));

			// check to see if we have to use the value attribute
			if (cell.Value != null)
			{
				if (
					((column.Format != null && column.Format.Length != 0) || column.editorControl != null && column.editorControl.CanRenderType(Type.GetType(column.DataType))) &&
					column.Type != ColumnType.DropDownList ||
					(
					System.Globalization.CultureInfo.CurrentCulture.Name != "en-US" &&
					(cell.Value is System.DateTime || 
					cell.Value is float || 
					cell.Value is double || 
					cell.Value is decimal)
					)
					)
				{
					string unmaskedValue = null;

					if (column.Format != null &&
						(column.editorControl == null || !column.editorControl.CanRenderType(Type.GetType(column.DataType))) &&
						(column.Format.Equals("MM/dd/yyyy") || column.Format.Equals("MM/dd/yy") || column.Format.Equals("hh:mm") || column.Format.Equals("HH:mm") || column.Format.Equals("hh:mm tt")))
					{
						string value = column.GetFormattedText(cell.Value);
						value = HttpUtility.HtmlEncode(value);
						wf(" unmaskedValue=\"{0}\"", value);
						if (column is TemplatedColumn && ((TemplatedColumn) column).CellTemplate != null)
						{
							wf(" igCellText=\"{0}\"", value);
						}
					}
					else
					{
						unmaskedValue = HttpUtility.HtmlEncode(column.GetCulturedText(cell.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
						wf(" unmaskedValue=\"{0}\"", unmaskedValue);
						if (column is TemplatedColumn && ((TemplatedColumn) column).CellTemplate != null)
						{
							wf(" igCellText=\"{0}\"", unmaskedValue);
						}
					}

				}
				else
				{
					if (column is TemplatedColumn && ((TemplatedColumn) column).CellTemplate != null)
					{
						wf(" igCellText=\"{0}\"", HttpUtility.HtmlEncode(column.GetCulturedText(cell.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"))));
					}
					else if (column.Type == ColumnType.DropDownList &&
						(cell.Value.ToString() != cell.Text))
					{
						wf(" igDataValue=\"{0}\"", HttpUtility.HtmlEncode(column.GetCulturedText(cell.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"))));
					}
				}
			}
			if (cell.Title != null && cell.Title.Length > 0)
			{
                wf(" title=\"{0}\"", HttpUtility.HtmlEncode(cell.Title));
			}
			else if (lo.Section508Compliant)
			{
				wf(" title=\"{0}: {1}\"", HttpUtility.HtmlEncode(column.HeaderText), HttpUtility.HtmlEncode(column.GetFormattedText(cell.Value)));
			}

			if (writeKey)
			{
                wf(" lit:key=\"{0}\"", HttpUtility.HtmlEncode(cell.Key));
			}
			
			//display cell content and value
			swl(">");
			WriteCellContent(writer, cell);
			WriteCellValue(writer, cell);
			siwl("</Cell>");
			outdent();
		}

		/// <summary>
		/// Writes out the Content element of a cell.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cell">The <see cref="UltraGridCell"/> whose contents is to be rendered.</param>
		protected virtual void WriteCellContent(HtmlTextWriter writer, UltraGridCell cell)
		{
			indent();
			siw("<Content>");
			w("<![CDATA[");
			string contentText = string.Empty;
			if (cell.Column.Type == ColumnType.CheckBox)
			{
				bool isChecked = false;
				if (cell.Value is bool)
				{
					isChecked = (bool)cell.Value;
				}
				else
				{
					if (cell.Value == null || (cell.Value is string && (cell.Value.ToString().Length == 0 ||
						cell.Value.ToString().ToLower(CultureInfo.CurrentCulture).Equals("false") ||
						cell.Text.ToLower(CultureInfo.CurrentCulture).Equals("false") || 
						cell.Text.Equals("0"))))
					{
						isChecked = false;
					}
					else
					{
						isChecked = true;
					}

				}
				contentText = RenderCellCheckbox(cell, isChecked);
			}
			else if (cell.Column.Type == ColumnType.Button && cell.Column.CellButtonDisplay == CellButtonDisplay.Always)
			{
				contentText = RenderCellButton(cell);
			}
			else
			{
				contentText = GetRenderedCellText(cell);
			}

            contentText = contentText.Replace("]]>", "&#x5D;]>");
			w(contentText);
			w("]]>");
			swl("</Content>");
			outdent();
		}

		/// <summary>
		/// Writes out the Value element of a cell. 
		/// If a mask is to be used then the Value attribute is also added to this element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for output.</param>
		/// <param name="cell">The <see cref="UltraGridCell"/> whose value is to be rendered.</param>
		protected virtual void WriteCellValue(HtmlTextWriter writer, UltraGridCell cell)
		{
			indent();
			UltraGridColumn column = cell.Column;
			string newValue = null;
			string normalValue = null;

			if (cell.Value == null)
			{
				siwl("<Value xsi:nil='true' />");
				outdent();
				return;			
			}
			
			siw("<Value>");
			if (
				((column.Format != null && column.Format.Length != 0 ) || column.editorControl != null && column.editorControl.CanRenderType(Type.GetType(column.DataType))) &&
				column.Type != ColumnType.DropDownList
				)
			{
				if (
					(column.editorControl == null || !column.editorControl.CanRenderType(Type.GetType(column.DataType))) && 
					(
					column.Format.Equals("MM/dd/yyyy")
					|| column.Format.Equals("MM/dd/yy")
					|| column.Format.Equals("hh:mm")
					|| column.Format.Equals("HH:mm")
					|| column.Format.Equals("hh:mm tt")
					)// specific formatting
					)
				{
					newValue = column.GetFormattedText(cell.Value);
					newValue = HttpUtility.HtmlEncode(newValue);
					w(newValue);
				}
				else
				{
					newValue = (cell.Value != null && cell.Value is DateTime) ? 
						((DateTime) cell.Value).ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) : cell.Column.GetCulturedText(cell.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
					newValue = HttpUtility.HtmlEncode(newValue);
					w(newValue);
				}
			}
			else
			{
				normalValue = (cell.Value != null && cell.Value is DateTime) ? 
					((DateTime) cell.Value).ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) : cell.Column.GetCulturedText(cell.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
				normalValue = HttpUtility.HtmlEncode(normalValue);
				w(normalValue);
			}
	
			swl("</Value>");
			outdent();
		}
	}
}
