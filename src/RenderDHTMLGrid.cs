/*
 * Writes the grid's client-side DHTML markup to an HtmlTextWriter. VisitObjects is the entry
 * point: it stores the writer and then either emits the no-data message or runs PreBuildAll,
 * adjusts Netscape styles, and writes the CSS classes, specific script, table frame and post
 * script in that order. RenderTableFrame builds the outer table around RenderHeadingArea and
 * RenderTableDiv, then adds the status line, pagers, row edit templates and arrow images.
 * PreBuildAll sets currentBand, useFixedHeaders and addNewIncl, which the later render methods
 * read, so it must run first. lo.ReadOnly decides most of the output: only NotSet gets the full
 * set of editing handlers and hidden editor elements.
 */
namespace Infragistics.WebUI.UltraWebGrid 
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// Class RendererDHTMLGrid.
	/// </summary>
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// Script text for a read-only init function. If the main table has no inline height and
		/// its div's content overflows, it appends a filler div of the overflow height and hides
		/// vertical overflow. For example, scrollHeight 500 and clientHeight 400 give a 100 filler.
		/// </summary>
		private const string gridReadOnlyInitCode = "function igtblro_initGrid(gridId){\n" +
			"var mainGrid=document.getElementById(gridId+\"_main\");\n" +
			"var de=document.getElementById(gridId+\"_div\");\n" +
			"if(!mainGrid.style.height && de.clientHeight!=de.scrollHeight)\n" +
			"{\n" +
			"var scDiv=document.createElement(\"DIV\");\n" +
			"scDiv.innerHTML=\"&nbsp;\";\n" +
			"scDiv.style.height=de.scrollHeight-de.clientHeight;\n" +
			"de.appendChild(scDiv);\n" +
			"de.style.overflowY=\"hidden\";\n" +
			"}\n" +
			"}";

       

		private bool enableClientSideSorting 
		{
			get { return lo.Grid.enableClientSideSorting; }
		}


		/// <summary>
		/// Copied from lo.UseFixedHeaders in PreBuildAll and forced false in design mode; when
		/// true, RenderTableDiv writes extra wrapper divs.
		/// </summary>
		private bool useFixedHeaders= false;
		private bool noTemplateRendering = false;
		private bool allowClientSort = true;
		private ArrayList mergedCells  = new ArrayList();
		/// <summary>
		/// Bit flags read in RenderTableDiv: bit 1 forces the text box, bit 2 the drop-down select
		/// and bit 4 the textarea, even when the column scan finds no matching column.
		/// </summary>
		private byte hasEditableCells = 0;

		protected StringBuilder expandedRowsInfo = null;
		protected StringBuilder selectedRowsInfo = null;
		protected StringBuilder selectedCellsInfo = null;

		/// <summary>
		/// ClientBinding 2.0 simple group by customization - rows collection that keeps grouped by rows
		/// </summary>
		internal RowsCollection groupByRows = null;

		private StringBuilder sb = new System.Text.StringBuilder();
			
		public RenderDHTMLGrid(UltraGridLayout lo): base(lo) 
		{
			// Empty...
		}

		public override void VisitObjects(HtmlTextWriter output)
		{
            // With no layout nothing is written and the writer is not stored.
            if (lo == null)
            {
                return;
            }

			o = output;

			// When the no-data message is emitted, no CSS, script or frame markup follows.
			if(ShouldEmitNoDataMessage(lo.Grid.Bands))
			{
				this.EmitNoDataMessage(lo.NoDataMessage);
				return;
			}
			this.PreBuildAll();

			// The row default style always gets the overflow rule; the other default styles get it
			// only when MergeStyles is false.
			if( lo.IsNetscape() ) 
			{//for netscape don't allow <tr><td> overflow when rendering colspan
				lo.RowStyleDefault.CustomRules += "overflow:hidden;";
				if (!lo.MergeStyles)
				{
					lo.FooterStyleDefault.CustomRules+="overflow:hidden;";
					lo.GroupByRowStyleDefault.CustomRules += "overflow:hidden;";
					lo.HeaderStyleDefault.CustomRules+="overflow:hidden;";
					lo.RowAlternateStyleDefault.CustomRules+="overflow:hidden;";
					lo.SelectedGroupByRowStyleDefault.CustomRules+="overflow:hidden;";					
					lo.SelectedHeaderStyleDefault.CustomRules+="overflow:hidden;";
					lo.SelectedRowStyleDefault.CustomRules+="overflow:hidden;";
				}	
			}			
			// The CSS classes and specific script precede the frame markup, and the post script
			// follows it.
			this.RenderCSSClasses();
			this.RenderSpecificJavaScript();
			this.RenderTableFrame();

			this.RenderPostJavaScript();
		}

		protected override void PreBuildAll() 
		{
			// Band 0 becomes currentBand; RenderTableFrame, RenderTableDiv and RenderHeadingArea
			// read its Index and HasStationaryHeader.
			this.currentBand = lo.Bands[0];

			this.useFixedHeaders = lo.UseFixedHeaders;

			// Design mode is detected through the page's Site; each link is null-checked, so a
			// grid without a page or site keeps the layout setting.
			if(lo.Grid != null && lo.Grid.Page != null && lo.Grid.Page.Site != null && lo.Grid.Page.Site.DesignMode)
				this.useFixedHeaders = false;

			// addNewIncl becomes true if the layout default or any band allows adding, and stays
			// true once set. For example, default No with band 2 set to Yes gives true.
			addNewIncl = lo.AllowAddNewDefault == AllowAddNew.Yes;

			// Only existing header styles are marked, because each is guarded by its Has check.
			if (lo.HasHeaderStyleDefault)
			{
				lo.HeaderStyleDefault.renderNoBold = true;
			}
			for(int i = 0; i < lo.Bands.Count; i++ ) 
			{
				if (lo.Bands[i].HasHeaderStyle)
				{
					lo.Bands[i].HeaderStyle.renderNoBold = true;
				}
				if (!addNewIncl) 
				{
					addNewIncl = lo.Bands[i].AllowAdd == AllowAddNew.Yes;
				}
			}
		}

		protected override void RenderTableFrame() 
		{
			// With no bands or no first-band columns nothing is written, not even the hidden
			// input.
			if( lo.Grid.Bands.Count == 0 || lo.Grid.Bands[0].Columns == null || lo.Grid.Bands[0].Columns.Count == 0 ) 
			{
				return ;
			}

			indent();

			StringBuilder sb = new System.Text.StringBuilder();

			// The hidden value stays empty unless an offset is positive; then a URL-encoded
			// fragment carries both offsets, so scrollLeft 0 with scrollTop 40 still writes both.
			if( lo.scrollLeft > 0 || lo.scrollTop > 0 ) 
			{
				sb.Append("%3CWEBGRID%3E%3CScrollLeft%20value%3D%22" + lo.scrollLeft + "%22%3E%3C/ScrollLeft%3E%3CScrollTop%20value%3D%22" + lo.scrollTop + "%22%3E%3C/ScrollTop%3E%3C/WEBGRID%3E"); 
			}
			// The hidden input uses lo.Name as both id and name, so it posts with the form under
			// the grid's name.
			siwl("<input type='hidden' id='" + lo.Name + "' name='" + lo.Name + "' value=\"" + sb.ToString() + "\">");
			
			siw("<table border='0' cellpadding='0' cellspacing='0' id='" + lo.Name + "_main'" + (lo.Section508Compliant ? " summary=''":""));
			RenderTableFrameStyle();
			// NotSet gets the igtbl_ focus, resize and mouse handlers, and LevelOne or LevelTwo
			// gets the igtblro_ mouse handlers. Any other value gets none.
			if( lo.ReadOnly == ReadOnly.NotSet ) 
			{
				w(" onfocus=\"igtbl_activate('" + lo.Name + "');\"");
				w(" onresize=\"igtbl_onResize('" + lo.Name + "');\" onmousemove=\"igtbl_tableMouseMove(event,'" + lo.Name + "');\" onmouseup=\"igtbl_tableMouseUp(event,'" + lo.Name + "');\"");			
				// The blur handler is added only when currentBand is band 0.
				if( currentBand.Index == 0 ) 
				{
					w(" onblur=\"igtbl_blur('" + lo.Name + "');\"");
				}
			}
			if( lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo) 
			{
				w(" onmousemove=\"igtblro_tableMouseMove(event,'" + lo.Name + "');\" onmouseup=\"igtblro_tableMouseUp(event,'" + lo.Name + "');\"");			
			}
			swl(">");
			indent();
			// The external consumer renders twice, once with Location set to Top and once with
			// Bottom, and Location is set before each call.
			lo.Grid.mRendererConsumer.Location = RenderLocation.Top;
			lo.Grid.mRendererConsumer.RenderExternal(o);
			// The pager renders above the heading area for Top or Both and below the status line
			// for Bottom or Both. With Both it renders twice, with the flag telling top from
			// bottom.
			if (lo.Pager != null && lo.Pager.AllowPaging)
			{
				if(lo.Pager.PagerAppearance == PagerAppearance.Top
					|| lo.Pager.PagerAppearance == PagerAppearance.Both)
				{
					lo.Pager.RenderPager(this,lo,true);
				}
			}

			this.RenderHeadingArea();

			siw("<tr style=\"");
			// On non-Netscape browsers, or when the height is a percentage, the cell gets 100% if
			// a height is set. Otherwise the frame's own height is written.
			if( !lo.IsNetscape() || lo.FrameStyle.Height.Type == UnitType.Percentage )
			{
				if( lo.FrameStyle.Height != Unit.Empty ) w("height:100%;");
			}
			else
			{
				if( lo.FrameStyle.Height != Unit.Empty ) writeStyle(lo.FrameStyle, "height");
			}
			w("\"><td style=\"");
			// The width uses the same test on the height's unit type as the row height above.
			if( !lo.IsNetscape() || lo.FrameStyle.Height.Type == UnitType.Percentage )
			{
				if( lo.FrameStyle.Width != Unit.Empty ) w("width:100%;");
			}
			else 
			{
				if( lo.FrameStyle.Width != Unit.Empty ) writeStyle(lo.FrameStyle, "width");
			}
			w("vertical-align:top;");
			w("\">");
			this.RenderTableDiv();
			w("</td></tr>");
			swl("");

			this.RenderStatusLineArea();	
			if (lo.Pager != null && lo.Pager.AllowPaging)
			{
				if(lo.Pager.PagerAppearance == PagerAppearance.Bottom 
					|| lo.Pager.PagerAppearance == PagerAppearance.Both)
				{
					lo.Pager.RenderPager(this,lo,false);
				}
			}
			lo.Grid.mRendererConsumer.Location = RenderLocation.Bottom;
			lo.Grid.mRendererConsumer.RenderExternal(o);
			outdent();
			siwl("</table>");
			this.RenderRowEditTemplates();

		    	bool foundColsToMove = false;

			// In flat view only band 0 is checked for column moving; otherwise every band is
			// checked until one allows server or client moving.
			for(int i = 0; i < (lo.ViewType == ViewType.Flat ? 1:lo.Bands.Count); i++)
			{
				if(lo.Bands[i].AllowColumnMovingResolved == AllowColumnMoving.OnServer || 
				   lo.Bands[i].AllowColumnMovingResolved == AllowColumnMoving.OnClient)
				{
					foundColsToMove = true;
					break;
				}
			}

			// Both arrow images are written hidden and absolutely positioned at 0,0, once for the
			// grid.
			if (lo.ViewType == ViewType.OutlookGroupBy || foundColsToMove)
			{
				siwl("<img src='" + lo.ImageUrls.GroupUpArrowResolved + "' border='0' width='10' height='12' id=\"" + lo.Name + "_pimgUp\"" + (lo.Section508Compliant ? " alt=''":"") + " style=\"overflow:hidden;position:absolute;left:0px;top:0px;display:none;\">");
				siwl("<img src='" + lo.ImageUrls.GroupDownArrowResolved + "' border='0' width='10' height='12' id=\"" + lo.Name + "_pimgDn\"" + (lo.Section508Compliant ? " alt=''":"") + " style=\"overflow:hidden;position:absolute;left:0px;top:0px;display:none;\">");
			}

			outdent();		
		}

		protected override void RenderTableDiv() 
		{
			w("<div");
			// With fixed headers, an outer hidden-overflow div holds the scrolling _divscr div,
			// which closes around an empty div. A zero-size _div then holds the table, and the
			// second closing div at the end closes the outer wrapper.
			if( this.useFixedHeaders ) 
			{
				w(" style=\"overflow:hidden;width:100%;height:100%\" onscroll='igtbl_onScrollFixed(event,\"" + lo.Name + "\");'><div");
				w(" id=\"" + lo.Name + "_divscr\"");
			}
			else 
			{
				w(" id=\"" + lo.Name + "_div\"");
			}
			w(" style=\"");
			if( this.useFixedHeaders )
			{
				w("position:relative;");
			}
			// Non-Netscape Horizontal writes "overflow:hidden;overflow-x:" and Vertical writes the
			// overflow-y form; everything else writes "overflow:". For example, Vertical with
			// ScrollBar.Always gives "overflow:hidden;overflow-y:scroll;".
			if( !lo.IsNetscape() ) 
			{
				if( lo.ScrollBarView == ScrollBarView.Horizontal ) 
				{
					w("overflow:hidden;");
					w("overflow-x:");
				}
				else
                if ( lo.ScrollBarView == ScrollBarView.Vertical ) 
				{
					w("overflow:hidden;");
					w("overflow-y:");
				}
				else 
				{
					w("overflow:");
				}
			}
			else
			{
				w("overflow:");
			}
			if( lo.ScrollBar == ScrollBar.Always ) 
				w("scroll;");
			else if( lo.ScrollBar == ScrollBar.Never ) 
				w("hidden;");
			else 
				w("auto;");
			w("width:100%;");
			if( lo.FrameStyle.Height != Unit.Empty ) w("height:100%;");
			w("\"");
			if( lo.ReadOnly == ReadOnly.NotSet ) 
			{
				w(" onscroll='igtbl_onScroll(event,\"" + lo.Name + "\");'");
			}
			else if (lo.ReadOnly == ReadOnly.LevelTwo && lo.StationaryMargins != StationaryMargins.No)
			{
				w(" onscroll='igtblro_onScrollResize(\"" + lo.Name + "\");' onresize=\"igtblro_onScrollResize('" + lo.Name + "');\"");			
			}

			if(this.useFixedHeaders) 
			{
				swl("><div onscroll='igtbl_onScrollFixed(event,\"" + lo.Name + "\");' onresize='igtbl_onResizeFixed(event,\"" + lo.Name + "\");'></div></div>");
				siw("<div ");
				w("id=\"" + lo.Name + "_div\"");
				w(" style=\"");
				w("position:relative;left:0;top:0;width:0;height:0;overflow:hidden;\"");
				// The zero-size inner div pins its own scroll position at zero and cancels the
				// scroll event.
				w(" onscroll=\"this.scrollLeft=0;this.scrollTop=0;return igtbl_cancelEvent(event);\"");
			}
			w(" tabIndex='" + lo.Grid.TabIndex + "' hideFocus='true'");
			if( lo.ReadOnly == ReadOnly.NotSet )
			{
				// Key handlers are added only when activation is allowed; the focus handler is
				// added regardless.
				if(lo.ActivationObject.AllowActivation) 
				{
					w(" onkeydown='igtbl_onKeyDown(event,\"" + lo.Name + "\");'");
					w(" onkeyup='igtbl_onKeyUp(event,\"" + lo.Name + "\");'");
				}
				w(" onfocus=\"igtbl_activate('" + lo.Name + "');\"");
				if( currentBand.Index == 0 )
				{
					w(" onblur=\"igtbl_blur('" + lo.Name + "');\"");
				}
			}
			swl(">");
			RenderTable(lo.Grid.Rows);

			if( lo.ReadOnly == ReadOnly.NotSet ) 
			{
				// The scan sets vl for drop-down list columns with items, et for editable
				// single-line columns, ml for editable multiline columns and bt for always-shown
				// buttons. It stops once all four are true and, in flat view, scans band 0 only.
				bool vl = false, et = false, ml = false, bt = false;
				for( int i = 0 ; i < (lo.ViewType == ViewType.Flat ? 1:lo.Bands.Count) && (!vl || !et || !ml || !bt) ; i++ ) 
				{
					for( int c = 0 ; c < lo.Bands[i].Columns.Count && (!vl || !et || !ml || !bt) ; c++ ) 
					{
						if( lo.Bands[i].Columns[c].ValueList.ValueListItems.Count > 0 && 
							lo.Bands[i].Columns[c].Type == ColumnType.DropDownList )
						{
							vl = true;
						}
						if (lo.Bands[i].Columns[c].IsEditable()) 
						{
							if (lo.Bands[i].Columns[c].CellMultiline == CellMultiline.Yes)
							{
								ml = true;
							}
							else
							{
								et = true;
							}
						}
						if( lo.Bands[i].Columns[c].Type == ColumnType.Button && lo.Bands[i].Columns[c].CellButtonDisplay == CellButtonDisplay.Always )
						{ 
							bt = true; 
						}
					}
				}

				// Each editor kind is written at most once as a hidden, absolutely positioned
				// element, and never for middle-level browsers. The button below has no browser
				// check.
				if (vl || (hasEditableCells & 2) == 2)
				{
					if(!lo.IsMiddleLevelBrowser())
					{
						siwl("<select id=\"" + lo.Name + "_vl\" size=\"1\" style=\"overflow:hidden;position:absolute;left:0px;top:0px;display:none;\" onkeydown=\"igtbl_dropDownListKeyDown(event,'" + lo.Name + "');\" onkeyup=\"igtbl_editBoxKeyUp(event,'" + lo.Name + "');\" onblur=\"igtbl_dropDownListFocusOut(event,'" + lo.Name + "');\" onchange=\"igtbl_dropDownChange(event,'" + lo.Name + "');\">");
						siwl("</select>");
					}
				}
				if (et || (hasEditableCells & 1) == 1)
				{
					if(!lo.IsMiddleLevelBrowser())
					{
						// When an edit-cell default style exists, the class is its CssClass, if
						// non-empty, followed by lo.Name, DASH and editCellClassStr.
						siwl("<input type='text' id=\"" + lo.Name + "_tb\" style=\"overflow:hidden;position:absolute;left:0px;top:0px;display:none;\"" + (lo.HasEditCellStyleDefault ? " class=\"" + (lo.EditCellStyleDefault.CssClass != null && lo.EditCellStyleDefault.CssClass.Length > 0 ? lo.EditCellStyleDefault.CssClass + " " :"") + lo.Name + DASH + editCellClassStr + "\"":"") + " onkeydown=\"igtbl_editBoxKeyDown(event,'" + lo.Name + "');\" onkeyup=\"igtbl_editBoxKeyUp(event,'" + lo.Name + "');\" onblur=\"igtbl_editBoxFocusOut(event,'" + lo.Name + "');\">");
					}
				}
				if (ml || (hasEditableCells & 4) == 4)
				{
					if(!lo.IsMiddleLevelBrowser())
					{
						siwl("<textarea id=\"" + lo.Name + "_ta\" style=\"overflow:auto;position:absolute;left:0px;top:0px;display:none;\"" +  (lo.HasEditCellStyleDefault ? " class=\"" + (lo.EditCellStyleDefault.CssClass != null && lo.EditCellStyleDefault.CssClass.Length > 0 ? lo.EditCellStyleDefault.CssClass + " " :"") + lo.Name + DASH + editCellClassStr + "\"":"") + " onkeydown=\"igtbl_editBoxMLKeyDown(event,'" +  lo.Name + "');\" onkeyup=\"igtbl_editBoxMLKeyUp(event,'" +  lo.Name + "');\" onblur=\"igtbl_editBoxMLFocusOut(event,'" +  lo.Name + "');\"></textarea>");
					}
				}
				if( bt ) 
				{
					siwl("<input type='button' id=\"" + lo.Name + "_bt\" style=\"overflow:hidden;position:absolute;left:0px;top:0px;display:none;\"" + " onclick=\"igtbl_colButtonClick(event,'" + lo.Name + "');\" onmouseout=\"igtbl_colButtonMouseOut('" + lo.Name + "');\" onblur=\"igtbl_colButtonMouseOut('" + lo.Name + "');\" onkeydown='igtbl_colButtonEvent(event,\"" + lo.Name + "\")'>");
				}
			}

			siw("</div>");
			if( this.useFixedHeaders ) 
			{
				siw("</div>");
			}
		}

		protected override void RenderTableFrameStyle() 
		{
			w(" style=\"");
			w("overflow:hidden;");
			// Fixed table layout is used only when a frame width is set.
			if( lo.FrameStyle.Width != Unit.Empty ) w("table-layout:fixed;");
			if( lo.Grid.Attributes.CssStyle["Z-INDEX"] != null ) 
				w("z-index:" + lo.Grid.Attributes.CssStyle["Z-INDEX"] + ";");
			// At design time position:absolute is left out, but left and top are still written.
			if( lo.Position != null && lo.Position.Equals("absolute") ) 
			{
				if( !base.DesignTime ) w("position:absolute;");
				w("left:" + lo.Left + ";top:" + lo.Top + ";");
			}
			if( lo.FrameStyle.Width != Unit.Empty ) writeStyle(lo.FrameStyle, "width");
			if( lo.FrameStyle.Height != Unit.Empty ) writeStyle(lo.FrameStyle, "height");
			writeStyle(lo.FrameStyle, "font");
			writeStyle(lo.FrameStyle, "background");
			writeStyle(lo.FrameStyle, "border-color");
			writeStyle(lo.FrameStyle, "border-left-color");
			writeStyle(lo.FrameStyle, "border-top-color");
			writeStyle(lo.FrameStyle, "border-right-color");
			writeStyle(lo.FrameStyle, "border-bottom-color");
			writeStyle(lo.FrameStyle, "color");
			writeStyle(lo.FrameStyle, "border-style");
			writeStyle(lo.FrameStyle, "border-width");
			writeStyle(lo.FrameStyle, "border-left-width");
			writeStyle(lo.FrameStyle, "border-top-width");
			writeStyle(lo.FrameStyle, "border-right-width");
			writeStyle(lo.FrameStyle, "border-bottom-width");
			writeStyle(lo.FrameStyle, "margin");
			writeStyle(lo.FrameStyle, "padding");
			writeStyle(lo.FrameStyle, "cursor");
			writeStyle(lo.FrameStyle, "background-image");
			writeStyle(lo.FrameStyle, "");

			w("\"");
			// A class attribute is written only for a non-empty CssClass.
			if( lo.FrameStyle.CssClass.Length != 0 ) 
			{
				w(" class=\"" + lo.FrameStyle.CssClass + "\"");
			}
		}

		protected override void RenderRowEditTemplates()
		{
			// Edit templates render only when the grid is fully editable.
			if (lo.ReadOnly != ReadOnly.NotSet)
			{
				return;
			}
			for (int i = 0; i < lo.Bands.Count; i++)
			{
				if(lo.Bands[i].RowEditTemplate != null)
				{
					// A band needs both a template and an edit item. The div id uses the band
					// index, so band 1 of grid G gets G_rowtempl_1, hidden at z-index 10000.
					if(lo.Bands[i].RowEditItem != null)
					{
						siwl("<div id='" + lo.Name + "_rowtempl_" + i + "'" + (lo.Bands[i].HasRowTemplateStyle && lo.Bands[i].RowTemplateStyle.CssClass != null && lo.Bands[i].RowTemplateStyle.CssClass.Length > 0 ? " class='" + lo.Bands[i].RowTemplateStyle.CssClass + "'" :string.Empty) + " style='z-index:10000;overflow:hidden;position:absolute;display:none;" + writeStyles(lo.Bands[i].RowTemplateStyleMerged,"") + "'>");
						lo.Bands[i].RowEditItem.RenderControl(o);
						siwl("</div>");
					}
				}
			}
		}

		protected override void RenderHeadingArea() 
		{
			// The group-by box is rendered only in OutlookGroupBy view, at the top and when not
			// hidden. The add-new box follows when addNewIncl is set and it is placed at the top.
			if( lo.ViewType == ViewType.OutlookGroupBy && lo.GroupByBox.Location == BoxLocation.Top && !lo.GroupByBox.Hidden) 
			{
				this.RenderGroupByBox();
			}
			
			if( this.addNewIncl && lo.AddNewBox.Location == BoxLocation.Top ) 
			{
				this.RenderAddNewBox();
			}

			if(currentBand.HasStationaryHeader)
			{
				// The stationary header is rendered for NotSet or LevelTwo only, not for LevelOne.
				if(lo.ReadOnly == ReadOnly.NotSet || lo.ReadOnly == ReadOnly.LevelTwo)
				{
					this.RenderHeaderStationary();
				}
			}
		}
	}  // RendererDHTMLGrid
}  // namespace Infragistics.WebUI.UltraWebGrid
