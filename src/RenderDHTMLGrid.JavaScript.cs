/*
 * Picks the client script files a grid page needs and writes the per-grid client script block.
 * RenderGeneralJavaScript reads the grid's layout and skips grids without bands and XmlHttp
 * callbacks. Otherwise it registers either the read-only script variants or the common script,
 * feature add-ons chosen from band, column, view and browser settings, and the main script,
 * returning the last name it built. Along the way it sets the grid's enableClientSideSorting and
 * addNewIncl flags. RenderSpecificJavaScript runs only when ReadOnly is NotSet and writes one
 * script element holding the grid, band, column and client event arrays.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Infragistics.WebUI.Shared.Util;
namespace Infragistics.WebUI.UltraWebGrid
{
    internal partial class RenderDHTMLGrid : GridRendererBase
    {
        /// <summary>
        /// Returns null when there are no bands, band 0 has no column collection, or ReadOnly is
        /// LevelZero. Returns String.Empty for XmlHttp requests. Otherwise it returns the last
        /// script name it built, after registering script includes on the grid's page as a side
        /// effect.
        /// </summary>
        public static string RenderGeneralJavaScript(UltraWebGrid grid)
        {
            UltraGridLayout displayLayout = grid.DisplayLayout;

            System.Web.UI.Page pg = grid.Page;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            //Nothing to do here if no columns were defined either as generated or user defined
            if ((displayLayout.Grid.Bands.Count == 0) || (displayLayout.Grid.Bands[0].Columns == null))
            {
                // Returning null here, rather than the String.Empty of the XmlHttp case, is how
                // the two early exits differ.
                return null;
            }
            else
            {
                //If this is a xmlHTTPRequest then we don't need to output GENERAL javascript
                if (displayLayout.Grid.IsXmlHttpRequest)
                {
                    return String.Empty;
                }
                else
                {
                    string newFileName = String.Empty;
                    string newFileNameExt = String.Empty;
                    int dotPos = -1;
                    int dotPos2 = -1;
                    string tmpJSFN = String.Empty;
                    string tmpJSFNCommon = String.Empty;

                    // LevelZero skips every registration and falls through to the final null
                    // return.
                    if (displayLayout.ReadOnly != ReadOnly.LevelZero)
                    {
                        if ((displayLayout.ReadOnly == ReadOnly.LevelOne) || (displayLayout.ReadOnly == ReadOnly.LevelTwo))
                        {
                            // The split needs a dot past index 0. A custom file name with no dot
                            // (-1) or only a leading dot (0) skips all suffixed files in this
                            // branch.
                            dotPos2 = displayLayout.JavaScriptFileName.LastIndexOf('.');
                            dotPos = "/ig_common/20043/scripts/ig_WebGrid.js".LastIndexOf('.');
                            if (dotPos2 > 0)
                            {
                                newFileName = displayLayout.JavaScriptFileName.Substring(0, dotPos2);
                                newFileNameExt = displayLayout.JavaScriptFileName.Substring(dotPos2);
                                int dotPos3 = "/ig_common/20043/scripts/ig_WebGrid.js".LastIndexOf('.');
                                string JSFNOnlyName = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(0, dotPos3);
                                string JSFNOnlyExt = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(dotPos3);
                                // Example: a JavaScriptFileName of "scripts/grid.js" has its dot
                                // at 12, giving "scripts/grid" plus "_ro" plus ".js", which is
                                // "scripts/grid_ro.js". The common path gets the same "_ro" suffix
                                // before its extension.
                                tmpJSFN = concat(sb, newFileName, "_ro", newFileNameExt);
                                tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ro", JSFNOnlyExt);

                                // Each include passes the common path, the custom path, a default
                                // file name and its own key string, so every variant is registered
                                // under a separate key.
                                Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ro.js", displayLayout.Grid, "IGUltraWebGridJS_ro");
                                // LevelTwo adds the _ro2 file after _ro rather than in place of
                                // it. LevelOne stops at _ro.
                                if (displayLayout.ReadOnly == ReadOnly.LevelTwo)
                                {
                                    tmpJSFN = concat(sb, newFileName, "_ro2", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ro2", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ro2.js", displayLayout.Grid, "IGUltraWebGridJS_ro2");
                                }
                            }
                            // When the file name had no usable dot, nothing was registered in this
                            // branch and String.Empty is returned.
                            return tmpJSFN;
                        }
                        else
                        {
                            dotPos = -1;
                            // In the non-read-only path the common script is registered first,
                            // ahead of the add-ons and the main script.
                            Shared .Util.ClientScript.RegisterCommonScriptResource(pg,displayLayout.JavaScriptFileNameCommon);
                            dotPos2 = displayLayout.JavaScriptFileName.LastIndexOf('.');
                            dotPos = "/ig_common/20043/scripts/ig_WebGrid.js".LastIndexOf('.');
                            if (dotPos2 > 0)
                            {
                                newFileName = displayLayout.JavaScriptFileName.Substring(0, dotPos2);
                                newFileNameExt = displayLayout.JavaScriptFileName.Substring(dotPos2);
                                string JSFNOnlyName = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(0, dotPos);
                                string JSFNOnlyExt = "/ig_common/20043/scripts/ig_WebGrid.js".Substring(dotPos);
                                tmpJSFN = concat(sb, newFileName, "_dom", newFileNameExt);
                                tmpJSFNCommon = concat(sb, JSFNOnlyName, "_dom", JSFNOnlyExt);
                                Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_dom.js", displayLayout.Grid, "IGUltraWebGridJS_dom");
                                // The loop condition checks the flag, so a grid already marked for
                                // client sorting skips the scan. Otherwise the first band
                                // resolving to OnClient sets it and ends the loop.
                                for (int i = 0; i < displayLayout.Bands.Count && !grid.enableClientSideSorting; i++)
                                {
                                    if (displayLayout.Bands[i].AllowSortingResolved == AllowSorting.OnClient)
                                    {
                                        grid.enableClientSideSorting = true;
                                    }
                                }
                                if (grid.enableClientSideSorting)                                    
                                {
                                    tmpJSFN = concat(sb, newFileName, "_srt", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_srt", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_srt.js", displayLayout.Grid, "IGUltraWebGridJS_srt");
                                }
                                // Exactly one of the two browser-specific files, _nn or _ie, is
                                // registered, decided by the request's browser name.
                                if (displayLayout.Grid.Page.Request.Browser.Browser.Equals("Netscape"))
                                {
                                    tmpJSFN = concat(sb, newFileName, "_nn", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_nn", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_nn.js", displayLayout.Grid, "IGUltraWebGridJS_nn");
                                }
                                else
                                {
                                    tmpJSFN = concat(sb, newFileName, "_ie", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ie", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ie.js", displayLayout.Grid, "IGUltraWebGridJS_ie");
                                }
                                // The flag is recomputed on every render, starting from the layout
                                // default. Any band with AllowAdd set to Yes then turns it on, and
                                // the loop stops at the first such band.
                                grid.addNewIncl = displayLayout.AllowAddNewDefault == AllowAddNew.Yes;
                                for (int i = 0; i < displayLayout.Bands.Count && !grid.addNewIncl; i++)
                                {
                                    grid.addNewIncl = displayLayout.Bands[i].AllowAdd == AllowAddNew.Yes;
                                }
                                if (grid.addNewIncl)
                                {
                                    tmpJSFN = concat(sb, newFileName, "_an", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_an", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_an.js", displayLayout.Grid, "IGUltraWebGridJS_an");
                                }
                                if (displayLayout.ActivationObject.AllowActivation)
                                {
                                    tmpJSFN = concat(sb, newFileName, "_kb", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_kb", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_kb.js", displayLayout.Grid, "IGUltraWebGridJS_kb");
                                }
                                // Middle-level browsers get only _ml. All other browsers get _ie6,
                                // and _gb as well when the checks below call for it.
                                if (displayLayout.IsMiddleLevelBrowser())
                                {
                                    tmpJSFN = concat(sb, newFileName, "_ml", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ml", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ml.js", displayLayout.Grid, "IGUltraWebGridJS_ml");
                                }
                                else
                                {
                                    tmpJSFN = concat(sb, newFileName, "_ie6", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ie6", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ie6.js", displayLayout.Grid, "IGUltraWebGridJS_ie6");
                                    bool oth = false;
                                    // A flat view inspects only band 0. Other views scan bands in
                                    // order until one resolves column moving to OnServer or
                                    // OnClient.
                                    for (int i = 0; i < (displayLayout.ViewType == ViewType.Flat ? 1 : displayLayout.Bands.Count) && !oth; i++)
                                    {
                                        if (displayLayout.Bands[i].AllowColumnMovingResolved == AllowColumnMoving.OnServer || displayLayout.Bands[i].AllowColumnMovingResolved == AllowColumnMoving.OnClient)
                                        {
                                            oth = true;
                                        }
                                    }
                                    // The OutlookGroupBy view alone is enough to load _gb, even
                                    // when no band allows column moving.
                                    if (displayLayout.ViewType == ViewType.OutlookGroupBy || oth)
                                    {
                                        tmpJSFN = concat(sb, newFileName, "_gb", newFileNameExt);
                                        tmpJSFNCommon = concat(sb, JSFNOnlyName, "_gb", JSFNOnlyExt);
                                        Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_gb.js", displayLayout.Grid, "IGUltraWebGridJS_gb");
                                    }
                                }
                                bool ft = false;
                                // ft becomes true at the first column with a non-empty Format, in
                                // band 0 only for a flat view or in every band otherwise. A null
                                // Format and an empty one both count as unformatted.
                                for (int i = 0; i < (displayLayout.ViewType == ViewType.Flat ? 1 : displayLayout.Bands.Count) && !ft; i++)
                                {
                                    for (int j = 0; j < displayLayout.Bands[i].Columns.Count && !ft; j++)
                                    {
                                        if (displayLayout.Bands[i].Columns[j].Format != null && displayLayout.Bands[i].Columns[j].Format.Length != 0)
                                        {
                                            ft = true;
                                        }
                                    }
                                }
                                if (ft)
                                {
                                    tmpJSFN = concat(sb, newFileName, "_ft", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_ft", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_ft.js", displayLayout.Grid, "IGUltraWebGridJS_ft");
                                }
                                // _xml is added when the grid's Browser level is Xml, or when
                                // IsNetscape reports true and LoadOnDemand is Xml.
                                if (displayLayout.Grid.Browser == BrowserLevel.Xml || (displayLayout.IsNetscape() && displayLayout.LoadOnDemand == LoadOnDemand.Xml))
                                {
                                    tmpJSFN = concat(sb, newFileName, "_xml", newFileNameExt);
                                    tmpJSFNCommon = concat(sb, JSFNOnlyName, "_xml", JSFNOnlyExt);
                                    Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(tmpJSFNCommon, String.Empty, tmpJSFN, "ig_WebGrid_xml.js", displayLayout.Grid, "IGUltraWebGridJS_xml");
                                }
                            }
                            // The main script is registered after all the suffixed add-ons, and on
                            // every non-read-only render, even when the file name had no usable
                            // dot.
                            Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude("/ig_common/20043/scripts/ig_WebGrid.js", String.Empty, displayLayout.JavaScriptFileName, "ig_WebGrid.js", displayLayout.Grid, "IGUltraWebGridJS");

                            #region TRIAL INFO
                            if (displayLayout.trial)
                            {
                                DateTime timeNow = DateTime.Now;
                                int seconds = timeNow.Second;
                                // Second runs from 0 to 59, so the alert fires only on the 12
                                // seconds 0, 5, …, 55, roughly one page load in five.
                                if (seconds % 5 == 0 /* PERCENTAGE OF TIME TO SHOW ALERT BOX ON EACH PAGE LOAD */)
                                {
                                    tmpJSFN = concat(sb, "\r\n<script Language=\"javascript\">\r\n" /* START CLIENTSCRIPT */,
                                        "\talert(\"UltraWebGrid Trial Version.  Copyright 2002-2004, Infragistics, Inc.  All rights reserved.\");"
                                        , "</script>\r\n");
                                    // Page.RegisterClientScriptBlock keys the block by name, so a
                                    // second grid on the same page adds no second alert under this
                                    // key.
                                    pg.RegisterClientScriptBlock("IGUltraWebGridTrial", tmpJSFN);
                                }
                            }
                            #endregion TRIAL INFO

                            // Without the trial alert this is the last suffixed include name
                            // built, or String.Empty when the file name had no usable dot.
                            return tmpJSFN;
                        }
                    }
                }

                return null;
            }
        }


        /// <summary>
        /// Writes nothing for grids without bands or columns, for any ReadOnly value other than
        /// NotSet, or for XmlHttp requests. Otherwise it emits one script element.
        /// </summary>
        public override void RenderSpecificJavaScript()
        {
            //Nothing to do here if no columns were defined either as generated or user defined
            if ((lo.Grid.Bands.Count == 0) || (lo.Grid.Bands[0].Columns == null) || (lo.Grid.Bands[0].Columns.Count == 0) || lo.ReadOnly != ReadOnly.NotSet)
            {
                return;
            }
            else
            {
                //If this is a xmlHTTPRequest then we don't need to output GENERAL javascript
                if (lo.Grid.IsXmlHttpRequest)
                {
                    return;
                }
                // The script body sits inside HTML comment markers. The indent and outdent calls
                // bracket the array output, so the nested lines are indented one level deeper.
                iwl("<script language=\"javascript\"> <!--");
                indent();
                // The four arrays are written in this fixed order inside the single script
                // element.
                RenderGridPropertiesArray();
                RenderBandsArray();
                RenderColumnsArrays();
                RenderClientSideEventsArray();
                outdent();
                wl();
                iwl("--> </script>");
            }
        }
    }
}
