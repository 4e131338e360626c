namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Web;
    using System.Web.UI;
    using Infragistics.WebUI.Shared;

    internal partial class RenderDHTMLGrid : GridRendererBase
    {
        protected override void RenderHeaderStationary()
        {
            siw(@"<tr");

            if ( lo.FrameStyle.Height != System.Web.UI.WebControls.Unit.Empty )
            {
                w(@" style='height:1%;'");
            }

            swl(@"><td style='overflow:hidden;width:100%;'><div id='" + this.lo.Name + @"_hdiv' style='overflow:hidden;width:100%'>");
            indent();
            
            int tableWidth	= this.TopTableWidth();

            
            // do header start table
            siwl(
                @"<table border='0' cellpadding='" + this.currentBand.CellPaddingResolved +
                @"' cellspacing='" + this.currentBand.CellSpacingResolved + @"'" +
                ( this.lo.Section508Compliant ? " summary=''" : "" ) +
                @" style='position:relative;" +
                ( this.currentBand.CellSpacingResolved > 0 ||
                this.currentBand.BorderCollapseResolved == Infragistics.WebUI.UltraWebGrid.BorderCollapse.Separate ?
                "" : "border-collapse:collapse;" ) +
                "table-layout:fixed;height:100%;" +
                ( tableWidth != -1 ? "width:" + tableWidth.ToString() + "px;" : string.Empty ) +
                @"' bandNo='0'>"
                );
            indent();

            // TABLE COLUMNS---------------------------------------------------

            siwl(@"<colgroup>");
            indent();

            if ( this.lo.Bands.Count > 1 && this.lo.ViewType != ViewType.Flat ) 
            {
                if (lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode)	// We do not need this in design mode (this breakes W2K design mode header)
                {
                    siwl(
                        @"<col width='" + 
                        this.lo.Rows.Band.IndentationResolved +
                        @"px'"           + 
                        // Strict compliant browsers don't factor in cell
                        // borders when rendering col tags
                        string.Empty +
                        @">" );
                }
            }

            if ( this.lo.Rows.Band.RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
            {
                siwl(@"<col width='" + (
                    this.lo.Rows.Band.RowSelectorStyleMerged.Width.IsEmpty ?
                    "22px" : this.lo.Rows.Band.RowSelectorStyleMerged.Width.ToString() ) +
                @"'>" );
            }

            foreach( UltraGridColumn col in this.currentBand.Columns )
            {
                if ( !col.ServerOnly && !col.Hidden && !col.IsGroupByColumn )
                {
                    siwl(@"<col width='" + col.WidthResolved.ToString() + @"'" + @">" );
                }
            }

            foreach( UltraGridColumn col in this.currentBand.Columns )
            {
                if (col.Hidden && !col.ServerOnly && !col.IsGroupByColumn)
                {
                    siwl(@"<col width='1' style='display:none;'>");
                }
            }

            outdent();
            siwl(@"</colgroup>" );
            //------------------------------------------------ END TABLE COLUMNS


            siw( @"<thead" );
            if ( this.lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.NotSet )
            {
                w(@" onmousedown='igtbl_headerClickDown(event,""" + lo.Name + @""");'" +
                    @" onmouseup='igtbl_headerClickUp(event,""" + lo.Name +	@""");'"		+
                    @" onmouseout='igtbl_headerMouseOut(event,""" + lo.Name + @""");'"		+
                    @" onmousemove='igtbl_headerMouseMove(event,""" + lo.Name + @""");'"	+
                    @" onmouseover='igtbl_headerMouseOver(event,""" + lo.Name + @""");'");
                w(@" oncontextmenu='igtbl_headerContextMenu(event,""" + lo.Name + @""");'");
            }
            else
            {
                w(@" onmousedown='igtblro_headerClickDown(event);'");
                w(@" onmouseup='igtblro_headerClickUp(event,""" + lo.Grid.UniqueID + @""");'");
                w(@" onmousemove='igtblro_headerMouseMove(event);'");
                wf(@" id='{0}_head'", lo.Name);
                w(@" stationary='true'");
            }
            w(@"><tr" );

            {
                if (this.lo.UseFixedHeaders)
                {
                    System.Web.UI.WebControls.Unit height =
                        !this.currentBand.HeaderStyleMerged.Height.IsEmpty ?
                        this.currentBand.HeaderStyleMerged.Height :				// specific band
                        !this.lo.HeaderStyleMerged.Height.IsEmpty ?
                        this.lo.HeaderStyleMerged.Height :			// overrall
                        this.currentBand.RowHeightResolved;						// default

                    w(@" height='" + height.ToString() + @"'" );
                }
                swl(@">" );
                indent();

                {
                    // HEADER CORNER -----------------------------------------------

                    bool renderGridCorner = false;	

                    if ( this.lo.Bands.Count > 1 && this.lo.ViewType != ViewType.Flat )
                    {
                        if ( lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode )	// We do not need this in design mode (this breakes W2K design mode header)
                        {
                            renderGridCorner = true;	

                            siw( @"<th" );
                            if ( this.lo.Bands[0].HasHeaderStyle )
                            {
                                this.RenderColumnNonSelHeaderBandStyleClass( this.lo.Bands[0] );
                            }
                            else
                            {
                                this.RenderColumnNonSelHeaderStyleClass();
                            }

                            w( @" width='" + this.currentBand.IndentationResolved + @"px'" );

                            w( @" height='" + ( !this.currentBand.HeaderStyleMerged.Height.IsEmpty ?
                                this.currentBand.HeaderStyleMerged.Height.ToString() :
                                this.currentBand.RowHeightResolved.ToString() ) + @"'>" );

                            if ( this.lo.ImageUrls.GridCornerImage != @"ig_tblBlank.gif" )
                            {
                                w( @"<img src='" + this.lo.ImageUrls.GridCornerImageResolved + @"'" +
                                    ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                                    @" border='0'" +
                                    ( this.lo.ClientSideEvents.GridCornerImageClickHandler == null ? "" :
                                    @" onclick='" + this.lo.ClientSideEvents.GridCornerImageClickHandler +	@"(""" + this.lo.Name + @""");'" )+
                                    @">" );
                            }
                            else
                            {
                                w( @"<img src='" + this.lo.ImageUrls.BlankImageResolved + @"'" +
                                    ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                                    @" border='0' imgType='blank' style='visibility:hidden;'>" );
                            }
                            swl( string.Empty );
                        }
                    }

                    //
                    // Row-selector cell(s)
                    //
			
                    if( this.lo.Bands[0].RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
                    {
                        siw( @"<th" );
                        if ( this.lo.Bands[0].HasHeaderStyle )
                        {
                            this.RenderColumnNonSelHeaderBandStyleClass( this.lo.Bands[0] );
                        }
                        else
                        {
                            this.RenderColumnNonSelHeaderStyleClass();
                        }

                        w( @" width='" + (
                            this.currentBand.RowSelectorStyleMerged.Width.IsEmpty ?
                            "22px" : this.currentBand.RowSelectorStyleMerged.Width.ToString() ) + @"'" );

                        w( @" height='" + ( !this.currentBand.HeaderStyleMerged.Height.IsEmpty ?
                            this.currentBand.HeaderStyleMerged.Height.ToString() :
                            this.currentBand.RowHeightResolved.ToString() ) + @"'>" );

                        if ( !renderGridCorner && this.lo.ImageUrls.GridCornerImage != @"ig_tblBlank.gif" )
                        {
                            w( @"<img src='" + this.lo.ImageUrls.GridCornerImageResolved + @"'" +
                                ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                                @" border='0'" +
                                ( this.lo.ClientSideEvents.GridCornerImageClickHandler == null ? "" :
                                @" onclick='" + this.lo.ClientSideEvents.GridCornerImageClickHandler +	@"(""" + this.lo.Name + @""");'" )+                               
                                @">" );
                        }
                        else
                        {
                            w( @"<img src='" + this.lo.ImageUrls.BlankImageResolved + @"'" +
                                ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                                @" border='0' imgType='blank' style='visibility:hidden;'>" );
                        }
                        swl( string.Empty );
                    }

                    
                    // HEADER CELLS ------------------------------------------------

                    foreach (UltraGridColumn column in this.lo.Bands[0].Columns)
                    {
                        RenderColumnHeader(column);
                    }

                    outdent();
                    siwl(@"</tr></thead>");

                    outdent();
                    siwl(@"</table>");

                    outdent();
                    siwl(@"</div></td></tr>");
                }
            }
        }
        protected override void RenderColumnHeader( UltraGridColumn column )
        {
            // Do not render serveronly columns
            if(column.ServerOnly )
            {
                return;
            }
        
            // With new style Outlook-Groupby, don't render a non-sortable grouped column.
            if( column.IsGroupByColumn  && this.lo.ViewType == ViewType.OutlookGroupBy )
            {
                if ( !( this.currentBand.SortedColumns.IndexOf(column) == this.currentBand.SortedColumns.Count - 1 && 
                    this.currentBand.GrouppedColumnsCount() == this.currentBand.Columns.Count ) )
                {
                    return;
                }
            }

            siw (@"<th" );
            RenderColumnHeaderPreArea(column);
            w(">");
            
            string colStyle, highLightStyle;
			
            if ( this.useFixedHeaders && !column.Header.Fixed )
            {
                w(@"<div class='" + this.lo.Name + @"-" + cellDivScr + @"'>");
                colStyle = this.ResolveStyleString( column, 0);
                if ( colStyle.Length > 0 )
                {
                    colStyle += @" ";
                }
				
                highLightStyle = this.ResolveStyleString( column, 1);
                if ( highLightStyle.Length > 0 )
                {
                    highLightStyle = @" style='" + highLightStyle + @"'";
                }

                w(@"<div class='" + colStyle + this.lo.Name + @"-" + GridRendererBase.headDivFix + 
                    @"-" + column.Band.Index.ToString() + @"-" + column.Index.ToString() + "'" +
                    highLightStyle + @">");				
            }

            RenderColumnHeaderBeforeText(column);

            if(column is TemplatedColumn && ((TemplatedColumn)column).HeaderItem != null && !this.noTemplateRendering ) 
            {   
                // Render as a template
                ((TemplatedColumn)column).HeaderItem.RenderControl(this.o);
            }
            else
            {				
                // Render column header text
                if (column.HeaderText == null || column.HeaderText.Length == 0)
                {
                    if ( column.SortIndicator == Infragistics.WebUI.UltraWebGrid.SortIndicator.Ascending ||
                        column.SortIndicator == Infragistics.WebUI.UltraWebGrid.SortIndicator.Descending )
                    {
                        w( column.SortIndicatorHTMLCode );
                    }
                    else
                    {
                        w( string.Empty );
                    }
                }
                else
                {
                    bool noWrap = !column.HeaderStyleMerged.Wrap;

                    if (noWrap)	{ w(@"<nobr>"); }
					
                    w(column.ConvertToBrowserFriendly(column.HeaderText));

                    if ( column.SortIndicator == Infragistics.WebUI.UltraWebGrid.SortIndicator.Ascending ||
                        column.SortIndicator == Infragistics.WebUI.UltraWebGrid.SortIndicator.Descending )
                    {
                        w( @" " + column.SortIndicatorHTMLCode );
                    }
					
                    if (noWrap)	{ w(@"</nobr>"); }
                }
            }

            if (this.useFixedHeaders && column.Header.FixedHeaderIndicatorResolved
                == Infragistics.WebUI.UltraWebGrid.FixedHeaderIndicator.Button )
            {
                w(@" " + column.Header.FixedHeaderIndicatorHTMLCode);
            }
            
            if (this.useFixedHeaders && !column.Header.Fixed)
            {
                w(@"</div></div>");
            }
            swl( string.Empty );
        }
        
        protected override void RenderColumnHeaderPreArea( UltraGridColumn column )
        {
            w(@" id='" + this.lo.Name + @"c_" + this.currentBand.Index.ToString() + @"_" + column.Index.ToString() + @"'");
			            
            // Section 508 compliance
            if ( column.Header.Title != null && column.Header.Title.Length > 0 )
            {
                w(@" title=""" + column.ConvertToBrowserFriendly(column.Header.Title, true) + @"""");
            }

            w(@" columnNo='" + column.Index.ToString() + @"'");

            if ( this.lo.StationaryMargins == Infragistics.WebUI.UltraWebGrid.StationaryMargins.Header ||
                this.lo.StationaryMargins == Infragistics.WebUI.UltraWebGrid.StationaryMargins.HeaderAndFooter )
            {
                if (column.WidthResolved != System.Web.UI.WebControls.Unit.Empty)
                {
                    w(@" width='" + column.WidthResolved.ToString() + @"'");
                }
            }

            if ( !this.useFixedHeaders || column.Header.Fixed )
            {
                w(ResolveStyleString( column ));
            }
            else
            {
                if (column.Hidden && this.useFixedHeaders && !column.Header.Fixed )
                {
                    w(@" style='display:none;'");
                }
            }

            if ( this.lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelOne ||
                this.lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelTwo )
            {
                if ( column.AllowResizeResolved == Infragistics.WebUI.UltraWebGrid.AllowSizing.Free )
                {
                    w(@" resizable='true'");
                }
            }

            if ( this.lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelOne ||
                this.lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelTwo )
            {
                if ( column.HeaderClickActionResolved == Infragistics.WebUI.UltraWebGrid.HeaderClickAction.SortMulti ||
                    column.HeaderClickActionResolved == Infragistics.WebUI.UltraWebGrid.HeaderClickAction.SortSingle )
                {
                    w(@" sortable='" + this.currentBand.Index.ToString() + @"_" + column.Index.ToString() + @"'");
                }
            }
        }
        protected override void RenderColumnHeaderBeforeText( UltraGridColumn column )
        {
            // outlook bar grouping
            if( column.AllowGroupBy == Infragistics.WebUI.UltraWebGrid.AllowGroupBy.Yes && 
                this.lo.ViewType == ViewType.OutlookGroupBy &&  this.lo.IsMiddleLevelBrowser() ) 
            {
                //If there's only one column that's not grouped in the band we wont render the group by image
                int colsToSort = 0;
                int index=0;
				
                while (index < column.Band.SortedColumns.Count && column.Band.SortedColumns[index++].IsGroupByColumn==true)
                {
                    colsToSort++;
                }

                if (colsToSort < column.Band.Columns.Count - 1 )
                {
                    w(@"<a href=""javascript:igtbl_doPostBack('" + 
                        lo.Grid.UniqueID +
                        @"','GroupByDrop:group:" + currentBand.Index.ToString() + ":" + column.Index.ToString() +
                        @":true:band:" + currentBand.Index.ToString() +@"');"">");
                    w(@"<img src=""" + lo.ImageUrls.GroupByImageResolved + @""" border='0'" + 
                        ( this.lo.Section508Compliant ? " alt='" + SR.GetString("S508Group") + "'" : "" ) +
                        @" onmouseup=""return igtbl_cancelEvent(event);"" imgType='group'></a>" );
                }
            }
        }
        
        protected override void RenderColumnNonSelFooterStyleClass()
        {
            if ( this.lo.FooterStyleMerged.IsEmpty() )
            {				
                return;
            }		

            GridItemStyle mergedStyle = this.lo.FooterStyleMerged;

            string styleName = GetStyleName( mergedStyle, this.lo.Name + DASH + GridRendererBase.footerClassStr );
            if(styleName.Length > 0) 
            {
                w(@" class='" + styleName + @"'");
            }
        }

        protected override void RenderColumnNonSelFooterBandStyleClass( UltraGridBand band )
        {
            if ( band.FooterStyleMerged.IsEmpty() )
            {				
                return;
            }

            GridItemStyle mergedStyle = band.FooterStyleMerged;

            string styleName = GetStyleName( mergedStyle, this.lo.Name + GridRendererBase.DASH + 
                band.Index.ToString() + GridRendererBase.DASH + GridRendererBase.footerClassStr );
            if(styleName.Length > 0) 
            {
                w(@" class='" + styleName + @"'");
            }
        }

        protected override void RenderColumnsFooters(RowsCollection rows)
        {
            if ( this.lo.ViewType != ViewType.OutlookGroupBy || !(rows[0] is GroupByRow) )
            {
                if( this.currentBand.ColFootersVisibleResolved == Infragistics.WebUI.UltraWebGrid.ShowMarginInfo.Yes )
                {
                    if( !this.currentBand.HasStationaryFooter || 
                        ( this.lo.ReadOnly != ReadOnly.NotSet && 
                        this.lo.ReadOnly != ReadOnly.LevelTwo ) ) 
                    {
                        siw( @"<tfoot" );
                        if ( this.currentBand.FooterStyleMerged.Height != System.Web.UI.WebControls.Unit.Empty )
                        {
                            w(@" style='height:" + this.currentBand.FooterStyleMerged.Height.ToString()+";'" );
                        }
                        swl( @"><tr>" );
                        indent();

                        
                        if ( this.lo.Bands.Count > 1 && this.lo.ViewType != ViewType.Flat )
                        {
                            if ( lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode )	// We do not need this in design mode (this breakes W2K design mode header)
                            {
                                siw( @"<th" );
                                if ( rows.Band.HasHeaderStyle )
                                {
                                    this.RenderRowExpAreaBandStyleClass( rows.Band );
                                }
                                else
                                {
                                    this.RenderRowExpAreaStyleClass();
                                }
                                w(@" height='" + ( this.currentBand.FooterStyleMerged.Height.IsEmpty ?
                                    this.currentBand.RowHeightResolved.ToString() : 
                                    this.currentBand.FooterStyleMerged.Height.ToString() )+"'" );

                                swl( @">" );
                            }
                        }
                        
                        
                        //
                        // Row-selector cell(s)
                        //
                        if( rows.Band.RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
                        {
                            siw( @"<th" );
                            if ( rows.Band.HasHeaderStyle )
                            {
                                this.RenderColumnNonSelFooterBandStyleClass( rows.Band );
                            }
                            else
                            {
                                this.RenderColumnNonSelFooterStyleClass();
                            }
                            w(@" height='" + ( this.currentBand.FooterStyleMerged.Height.IsEmpty ?
                                this.currentBand.RowHeightResolved.ToString() : 
                                this.currentBand.FooterStyleMerged.Height.ToString() )+"'" );

                            w(@">" );

                            w( @"<img src='" + this.lo.ImageUrls.BlankImageResolved + @"' border='0'" +
                                ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                                @" imgType='blank' style='visibility:hidden;'>" );
                            swl( string.Empty );
                        }

                        if ( this.lo.StationaryMargins == Infragistics.WebUI.UltraWebGrid.StationaryMargins.Footer ||
                            this.lo.StationaryMargins == Infragistics.WebUI.UltraWebGrid.StationaryMargins.HeaderAndFooter )
                        {
                            this.noTemplateRendering = true;
                        }

                        foreach (UltraGridColumn column in this.currentBand.Columns)
                        {
                            this.RenderColumnFooter(rows, column );
                        }
                        this.noTemplateRendering = false;

                        outdent();
                        siwl(@"</tr></tfoot>");
                    }
                }
            }
        }
        protected override void RenderFooterStationary()
        {
            siw( @"<tr" );

            if ( lo.FrameStyle.Height != System.Web.UI.WebControls.Unit.Empty )
            {
                w(@" style='height:1%;'");
            }

            swl(@"><td style='overflow:hidden;width:100%;'><div style='overflow:hidden;width:100%'>");
            indent();	// shifting 2

            int tableWidth = this.TopTableWidth();

            // do header start table
            siwl(
                @"<table border='0' cellpadding='" + this.currentBand.CellPaddingResolved +
                @"' cellspacing='" + this.currentBand.CellSpacingResolved + @"'" +
                ( this.lo.Section508Compliant ? " summary=''" : "" ) +
                @" style='position:relative;" +
                ( this.currentBand.CellSpacingResolved > 0 || 
                this.currentBand.BorderCollapseResolved == Infragistics.WebUI.UltraWebGrid.BorderCollapse.Separate ? 
                "" : "border-collapse:collapse;" ) +
                "table-layout:fixed;height:100%;" +
                ( tableWidth != -1 ? "width:" + tableWidth.ToString() + "px;" : string.Empty ) +
                @"' bandNo='0'>"
                );
            indent();

            // TABLE COLUMNS ---------------------------------------------------
            siwl(@"<colgroup>");
            indent();

            if ( this.lo.Bands.Count > 1 && this.lo.ViewType != ViewType.Flat ) 
            {
                if (lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode)	// We do not need this in design mode (this breakes W2K design mode header)
                {
                    siwl(
                        @"<col width='" + 
                        this.lo.Rows.Band.IndentationResolved +
                        @"px'"           + 
                        // Strict compliant browsers don't factor in cell
                        // borders when rendering col tags
                        string.Empty +
                        @">" );
                }
            }
					
            if ( this.lo.Rows.Band.RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
            {
                siwl(@"<col width='" + (
                    this.lo.Rows.Band.RowSelectorStyleMerged.Width.IsEmpty ?
                    "22px" : this.lo.Rows.Band.RowSelectorStyleMerged.Width.ToString() ) +
                @"'>" );
            }

            foreach( UltraGridColumn col in this.currentBand.Columns ) 
            {
                if ( !col.ServerOnly && !col.Hidden && !col.IsGroupByColumn ) 
                {
                    siwl(@"<col width='" + col.WidthResolved.ToString() + @"'" + @">" );
                }
            }

            foreach( UltraGridColumn col in this.currentBand.Columns ) 
            {
                if (col.Hidden && !col.ServerOnly && !col.IsGroupByColumn) 
                {
                    siwl(@"<col width='1' style='display:none;'>");
                }
            }

            outdent();
            siwl(@"</colgroup>" );
            //END TABLE COLUMNS ----------------------------------------



            siw( @"<tfoot" );
            if ( this.lo.ReadOnly == ReadOnly.LevelTwo )
            {
                wf(@" id='{0}_foot'", this.lo.Name );
                w(@" stationary='true'");
            }
            swl( @"><tr>" );
            indent();


            if ( this.lo.Bands.Count > 1 && this.lo.ViewType != ViewType.Flat )
            {
                if ( lo.Grid.Page.Site == null || !lo.Grid.Page.Site.DesignMode )	// We do not need this in design mode (this breakes W2K design mode header)
                {                
                    siw( @"<th" );
                    if ( this.lo.Bands[0].HasHeaderStyle )
                    {
                        this.RenderColumnNonSelFooterBandStyleClass( this.lo.Bands[0] );
                    }
                    else
                    {
                        this.RenderColumnNonSelFooterStyleClass();
                    }

                    w(@" width='" + this.currentBand.IndentationResolved + @"px'");
                    w (@" height='" + ( !this.currentBand.FooterStyleMerged.Height.IsEmpty ?
                                            this.currentBand.FooterStyleMerged.Height.ToString() :
                                            this.currentBand.RowHeightResolved.ToString() ) + @"'" );

                    swl( @"><img src='" + this.lo.ImageUrls.BlankImageResolved + @"' border='0'" +
                        ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                        @" imgType='blank' style='visibility:hidden;'></th>" );
                }
            }
            if( this.lo.Bands[0].RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
            {
                siw( @"<th" );
                if ( this.lo.Bands[0].HasHeaderStyle )
                {
                    this.RenderColumnNonSelFooterBandStyleClass( this.lo.Bands[0] );
                }
                else
                {
                    this.RenderColumnNonSelFooterStyleClass();
                }

                w(@" width='" + ( this.currentBand.RowSelectorStyleMerged.Width.IsEmpty ?
                    "22px" : this.currentBand.RowSelectorStyleMerged.Width.ToString() ) + @"'" );

                w (@" height='" + ( !this.currentBand.FooterStyleMerged.Height.IsEmpty ?
                                        this.currentBand.FooterStyleMerged.Height.ToString() :
                                        this.currentBand.RowHeightResolved.ToString() ) + @"'" );

                swl( @"><img src='" + this.lo.ImageUrls.BlankImageResolved + @"' border='0'" +
                    ( this.lo.Section508Compliant ? " alt=''" : "" ) +
                    @" imgType='blank' style='visibility:hidden;'></th>" );
            }

            foreach ( UltraGridColumn column in this.lo.Bands[0].Columns)
            {
                this.RenderColumnFooter(this.lo.Rows, column);
            }

            outdent();
            siwl(@"</tr></tfoot>");

            outdent();
            siwl(@"</table>");

            outdent();
            siwl(@"</div></td></tr>");		// shifting 2
        }
    }
}
