namespace Infragistics.WebUI.UltraWebGrid {
    using System;
    using System.Xml;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.IO;
    using System.Web.UI.WebControls;
    using System.Drawing;
    using Infragistics.WebUI.Shared;

    /// <summary>
    /// Finds an UltraWebGrid.NET Layout file XML file and
    /// constructs an UltraWebGrid.NET Layout object from it. 
    /// </summary>
    public class XmlRead {

        /// <summary>
        /// Hold the style and behavior flags passed to the most recent LoadLayout call; each call
        /// overwrites them before the document walk begins.
        /// </summary>
        private bool _readStyles;
        private bool _readBehaviors;

        public XmlRead() {
        }

        /// <summary>
        /// Displays an OpenFileDialog used to find an UltraWebGrid.NET Layout XML
        /// file. 
        /// </summary>
        /// <returns>
        /// A string containing the filename found. 
        /// </returns>
        public string GetFilename() {
            OpenFileDialog ofd;
            // Opens the key under HKEY_CLASSES_ROOT read-only; the key's default value is taken as
            // an install directory, and its Layouts subfolder becomes the dialog's starting
            // folder.
            RegistryKey hive = Registry.ClassesRoot.OpenSubKey(@"Infragistics.UltraWebGrid.NET\Version3\InstallDir");
            if (hive == null) {
                // The RegistryKey returned by CreateSubKey is not kept, so the key is opened again
                // read-only; if that reopen still gives null, no dialog is shown and the caller
                // gets null.
                Registry.ClassesRoot.CreateSubKey(@"Infragistics.UltraWebGrid.NET\Version3\InstallDir");
                hive = Registry.ClassesRoot.OpenSubKey(@"Infragistics.UltraWebGrid.NET\Version3\InstallDir");
                if (hive == null) 
                    return null;
            }
            // GetValue(null) reads the key's unnamed default value; when there is none, InstallDir
            // is null and string concatenation treats null as empty, so the starting folder
            // becomes just \Layouts.
            string InstallDir = (string)hive.GetValue(null);

            string filename = null;
            // Saves the process working directory because a completed OpenFileDialog can change
            // it; it is put back below so later relative paths in the process resolve as they did
            // before the dialog.
            string olddir = Directory.GetCurrentDirectory();
            ofd = new OpenFileDialog();
            ofd.DefaultExt = "xml";
            // Only *.xml files are listed, and DefaultExt adds .xml when the user types a file
            // name with no extension.
            ofd.Filter = "(*.xml)|*.xml";
            string dir = InstallDir + "\\Layouts";
            ofd.InitialDirectory = dir;
            // Any result other than OK, such as Cancel or closing the dialog, leaves filename
            // null, which is what the caller receives.
            if (ofd.ShowDialog() == DialogResult.OK) {
                filename = ofd.FileName;
            }
            // The working directory is restored on both the OK and the cancel path before the
            // chosen name, or null, is returned.
            Directory.SetCurrentDirectory(olddir);
            return filename;
        }

        /// <summary>
        /// Constructs a layout object from an UltraWebGrid.NET Layout
        /// XML file. 
        /// </summary>
        /// <param name="lo">
        /// A reference to an UltraGridLayout object.
        /// </param>
        /// <param name="tr">
        /// An XmlTextReader object opened on the UltraWebGrid.NET Layout
        /// XML file. 
        /// </param>
        /// <param name="bReadStyles">
        /// True if the layout object is to include styles.
        /// </param>
        /// <param name="bReadBehaviors">
        /// True if the layout object is to include behavior properties.
        /// </param>
        /// <param name="bReadColumns">
        /// True if the layout object is to include columns.
        /// </param>
        /// <param name="bReadData">
        /// True if the layout object is to include rows and data.
        /// </param>
        public void LoadLayout(UltraGridLayout lo, System.Xml.XmlTextReader tr, bool bReadStyles, bool bReadBehaviors, bool bReadColumns, bool bReadData) {
            // Each attribute value passes through s; GetAttribute returns null for an absent
            // attribute, and every assignment below is guarded by that check, so attributes
            // missing from the XML leave the layout's current values in place.
            string s = null;
            // Target for the generic child elements Style, BorderDetails, Margin and Padding.
            // Container elements such as Pager, AddNewBox, GroupByBox or a *StyleDefault element
            // set it, and it keeps its value across loop iterations, so each child applies to
            // whichever container was opened last. Example: for <Pager ...><Style
            // BackColor="-1"/></Pager>, the Pager iteration reads the pager attributes and sets
            // style to lo.Pager.Style, and the next iteration writes white into that style. Before
            // any container appears these children are skipped.
            GridItemStyle style = null;

            _readStyles = bReadStyles;
            _readBehaviors = bReadBehaviors;

            // Read document. For each node, switch against the Name.
            while (tr.Read()) {
                // Only start tags are dispatched; end tags, text and whitespace fall through. A
                // section whose flag is off is not skipped as a whole: the walk still descends
                // into it, and its descendants meet the name checks below, which compare element
                // names only.
                XmlNodeType nt = tr.NodeType;
                if (nt == XmlNodeType.Element) {

                    // ReadBands empties lo.Bands, rebuilds it and consumes the whole Bands
                    // subtree, returning with the reader on the closing Bands tag; the later
                    // checks in this same iteration then see the name Bands and match nothing.
                    if (bReadColumns && tr.Name == "Bands") { 
                        ReadBands(lo.Bands, tr); 
                    }
                    if (bReadData && tr.Name == "Rows") {
                        // Top-level rows are bound to the first band before they are read, so
                        // lo.Bands must already hold a band here; when bReadColumns is also set,
                        // this means the Bands element has to come earlier in the document than
                        // Rows.
                        lo.Rows.Band = lo.Bands[0];
                        ReadRows(lo.Rows, tr, lo.Bands, 0); 
                    }

                    // Everything from here down, including the DisplayLayout grid defaults and the
                    // behavior block nested inside it, runs only when bReadStyles is true.
                    if (bReadStyles) {

                    // ReadAddNewBox copies attributes only and leaves the reader on this element;
                    // its Style, ButtonStyle and detail children arrive on later iterations, and
                    // setting style here routes a following Style element to the add-new box.
                    if (tr.Name == "AddNewBox") {
                        ReadAddNewBox(lo.AddNewBox, tr);
                        style = lo.AddNewBox.Style;
                    }
                    if (tr.Name == "GroupByBox") {
                        ReadGroupByBox(lo.GroupByBox, tr);
                        style = lo.GroupByBox.Style;
                    }
                    // BandLabelStyle and ButtonStyle are written straight into their owners and do
                    // not change style, so a BorderDetails, Margin or Padding element after them
                    // still targets the style opened before.
                    if (tr.Name == "BandLabelStyle") {
                        ReadStyle(lo.GroupByBox.BandLabelStyle, tr);
                    }
                    if (tr.Name == "ButtonStyle") {
                        ReadStyle(lo.AddNewBox.ButtonStyle, tr);
                    }
                    // Pager attributes are read first; style then points at the pager's own style
                    // so its Style and detail children land there.
                    if (tr.Name == "Pager") {
                        ReadPager(lo.Pager, tr);
                        style = lo.Pager.Style;
                    }
                    // A Style element met before any container has set style is passed over
                    // because of the null check.
                    if (tr.Name == "Style" && style != null) {
                        ReadStyle(style, tr);
                    }
                    // ImageUrls and ActivationObject hold attributes only and do not change style,
                    // so children that follow them keep the earlier target.
                    if (tr.Name == "ImageUrls") {
                        ReadImageUrls(lo.ImageUrls, tr);
                    }
                    if (tr.Name == "ActivationObject") {
                        ReadActivationObject(lo.ActivationObject, tr);
                    }

                    // Default styles
                    if (tr.Name == "FrameStyle") {
                        // Each *StyleDefault element is read as a complete style and then becomes
                        // the target for its own BorderDetails, Margin and Padding children, which
                        // the outer loop reaches on its next reads.
                        ReadStyle(lo.FrameStyle, tr);
                        style = lo.FrameStyle;
                    }
                    if (tr.Name == "RowAlternateStyleDefault") {
                        ReadStyle(lo.RowAlternateStyleDefault, tr);
                        style = lo.RowAlternateStyleDefault;
                    }
                    if (tr.Name == "RowExpAreaStyleDefault") {
                        ReadStyle(lo.RowExpAreaStyleDefault, tr);
                        style = lo.RowExpAreaStyleDefault;
                    }
                    if (tr.Name == "EditCellStyleDefault") {
                        ReadStyle(lo.EditCellStyleDefault, tr);
                        style = lo.EditCellStyleDefault;
                    }
                    if (tr.Name == "HeaderStyleDefault") {
                        ReadStyle(lo.HeaderStyleDefault, tr);
                        style = lo.HeaderStyleDefault;
                    }
                    if (tr.Name == "SelectedHeaderStyleDefault") {
                        ReadStyle(lo.SelectedHeaderStyleDefault, tr);
                        style = lo.SelectedHeaderStyleDefault;
                    }
                    if (tr.Name == "SelectedRowStyleDefault") {
                        ReadStyle(lo.SelectedRowStyleDefault, tr);
                        style = lo.SelectedRowStyleDefault;
                    }
                    if (tr.Name == "FooterStyleDefault") {
                        ReadStyle(lo.FooterStyleDefault, tr);
                        style = lo.FooterStyleDefault;
                    }
                    if (tr.Name == "RowStyleDefault") {
                        ReadStyle(lo.RowStyleDefault, tr);
                        style = lo.RowStyleDefault;
                    }
                    if (tr.Name == "RowSelectorStyleDefault") {
                        ReadStyle(lo.RowSelectorStyleDefault, tr);
                        style = lo.RowSelectorStyleDefault;
                    }
                    if (tr.Name == "GroupByRowStyleDefault") {
                        ReadStyle(lo.GroupByRowStyleDefault, tr);
                        style = lo.GroupByRowStyleDefault;
                    }
                    if (tr.Name == "SelectedGroupByRowStyleDefault") {
                        ReadStyle(lo.SelectedGroupByRowStyleDefault, tr);
                        style = lo.SelectedGroupByRowStyleDefault;
                    }

                    // Detail styles
                    if (tr.Name == "BorderDetails" && style != null) {
                        ReadBorderDetails(style.BorderDetails, tr);
                    }
                    if (tr.Name == "Margin" && style != null) {
                        ReadMargin(style.Margin, tr);
                    }
                    if (tr.Name == "Padding" && style != null) {
                        ReadPadding(style.Padding, tr);
                    }
                    if (tr.Name == "Pager") {
                        ReadPager(lo.Pager, tr);
                        style = lo.Pager.Style;
                    }
                    if (tr.Name == "Style" && style != null) {
                        ReadStyle(style, tr);
                    }


                    // DisplayLayout carries grid-wide defaults as attributes of a single element;
                    // only the attributes present are applied and the reader is not moved.
                    if (tr.Name == "DisplayLayout") {
                        s = tr.GetAttribute("TableLayout");
                        if (s != null) {
                            // Enum attributes are compared with the exact, case-sensitive enum
                            // name from ToString; text that matches no name leaves the property as
                            // it was. Example: TableLayout="Fixed" sets Fixed, while "fixed"
                            // changes nothing.
                            if (s == TableLayout.Fixed.ToString()) { lo.TableLayout = TableLayout.Fixed; }
                            if (s == TableLayout.Auto.ToString()) { lo.TableLayout = TableLayout.Auto; }
                        }

                        // Unit parses text such as "100px" or "25%"; a bare number like "100" is
                        // read as pixels, and text it cannot parse throws.
                        s = tr.GetAttribute("ColWidthDefault");	
                        if (s != null) { lo.ColWidthDefault = new Unit(s); }

                        s = tr.GetAttribute("RowHeightDefault");
                        if (s != null) { lo.RowHeightDefault = new Unit(s); }

                        s = tr.GetAttribute("NullTextDefault");
                        // NullTextDefault is copied verbatim, spaces included.
                        if (s != null) { lo.NullTextDefault = s; }

                        s = tr.GetAttribute("CellPaddingDefault");
                        // Convert.ToInt32 needs decimal integer text such as "2"; other text
                        // throws FormatException and stops the load, leaving every value assigned
                        // so far in place.
                        if (s != null) { lo.CellPaddingDefault = Convert.ToInt32(s); }

                        s = tr.GetAttribute("CellSpacingDefault");
                        if (s != null) { lo.CellSpacingDefault = Convert.ToInt32(s); }

                        // GridLinesDefault is matched through an else-if chain over four names;
                        // the first exact match wins and stops the chain.
                        s = tr.GetAttribute("GridLinesDefault");
                        if (s != null) {
                            if (s == UltraGridLines.None.ToString()) { lo.GridLinesDefault = UltraGridLines.None; }
                            else if (s == UltraGridLines.Horizontal.ToString()) { lo.GridLinesDefault = UltraGridLines.Horizontal; }
                            else if (s == UltraGridLines.Both.ToString()) { lo.GridLinesDefault = UltraGridLines.Both; }
                            else if (s == UltraGridLines.Vertical.ToString()) { lo.GridLinesDefault = UltraGridLines.Vertical; }
                        }

                        // Behavior defaults are read only when bReadBehaviors and bReadStyles are
                        // both true, and only from the attributes of DisplayLayout.
                        if (bReadBehaviors) {

                        s = tr.GetAttribute("AllowAddNewDefault");
                        if (s != null) {
                            if (s == AllowAddNew.Yes.ToString()) { lo.AllowAddNewDefault = AllowAddNew.Yes; }
                            else if (s == AllowAddNew.No.ToString()) { lo.AllowAddNewDefault = AllowAddNew.No; }
                        }
                        
                        // AllowColSizingDefault recognises Fixed and Free; the band-level
                        // AllowColSizing reader in ReadBand also recognises NotSet.
                        s = tr.GetAttribute("AllowColSizingDefault");
                        if (s != null) {
                            if (s == AllowSizing.Fixed.ToString()) { lo.AllowColSizingDefault = AllowSizing.Fixed; }
                            else if (s == AllowSizing.Free.ToString()) { lo.AllowColSizingDefault = AllowSizing.Free; }
                        }
                        
                        s = tr.GetAttribute("AllowColumnMovingDefault");
                        if (s != null) {
                            if (s == AllowColumnMoving.None.ToString()) { lo.AllowColumnMovingDefault = AllowColumnMoving.None; }
                            else if (s == AllowColumnMoving.OnClient.ToString()) { lo.AllowColumnMovingDefault = AllowColumnMoving.OnClient; }
                            else if (s == AllowColumnMoving.OnServer.ToString()) { lo.AllowColumnMovingDefault = AllowColumnMoving.OnServer; }
                        }
                        
                        s = tr.GetAttribute("AllowDeleteDefault");
                        if (s != null) {
                            if (s == AllowDelete.No.ToString()) { lo.AllowDeleteDefault = AllowDelete.No; }
                            else if (s == AllowDelete.Yes.ToString()) { lo.AllowDeleteDefault = AllowDelete.Yes; }
                        }
                        
                        s = tr.GetAttribute("AllowSortingDefault");
                        if (s != null) {
                            if (s == AllowSorting.No.ToString()) { lo.AllowSortingDefault = AllowSorting.No; }
                            else if (s == AllowSorting.OnClient.ToString()) { lo.AllowSortingDefault = AllowSorting.OnClient; }
                            else if (s == AllowSorting.Yes.ToString()) { lo.AllowSortingDefault = AllowSorting.Yes; }
                        }
                        
                        s = tr.GetAttribute("AllowUpdateDefault");
                        if (s != null) {
                            if (s == AllowUpdate.No.ToString()) { lo.AllowUpdateDefault = AllowUpdate.No; }
                            else if (s == AllowUpdate.RowTemplateOnly.ToString()) { lo.AllowUpdateDefault = AllowUpdate.RowTemplateOnly; }
                            else if (s == AllowUpdate.Yes.ToString()) { lo.AllowUpdateDefault = AllowUpdate.Yes; }
                        }

                        // Boolean attributes in this block accept only the lowercase literals true
                        // and false; other spellings such as True are ignored rather than
                        // rejected.
                        s = tr.GetAttribute("AutoGenerateColumns");
                        if (s != null) {
                            if (s == "true") { lo.AutoGenerateColumns = true; }
                            else if (s == "false") { lo.AutoGenerateColumns = false; }
                        }
                        
                        s = tr.GetAttribute("BorderCollapseDefault");
                        if (s != null) {
                            if (s == BorderCollapse.Collapse.ToString()) { lo.BorderCollapseDefault = BorderCollapse.Collapse; }
                            if (s == BorderCollapse.NotSet.ToString()) { lo.BorderCollapseDefault = BorderCollapse.NotSet; }
                            if (s == BorderCollapse.Separate.ToString()) { lo.BorderCollapseDefault = BorderCollapse.Separate; }
                        }
                        
                        s = tr.GetAttribute("CellClickActionDefault");
                        if (s != null) {
                            if (s == CellClickAction.CellSelect.ToString()) { lo.CellClickActionDefault = CellClickAction.CellSelect; }
                            else if (s == CellClickAction.Edit.ToString()) { lo.CellClickActionDefault = CellClickAction.Edit; }
                            else if (s == CellClickAction.RowSelect.ToString()) { lo.CellClickActionDefault = CellClickAction.RowSelect; }
                        }
                        
                        // Footer and header visibility share the ShowMarginInfo enum and the same
                        // Yes or No matching.
                        s = tr.GetAttribute("ColFootersVisibleDefault");
                        if (s != null) {
                            if (s == ShowMarginInfo.No.ToString()) { lo.ColFootersVisibleDefault = ShowMarginInfo.No; }
                            else if (s == ShowMarginInfo.Yes.ToString()) { lo.ColFootersVisibleDefault = ShowMarginInfo.Yes; }
                        }
                        
                        s = tr.GetAttribute("ColHeadersVisibleDefault");
                        if (s != null) {
                            if (s == ShowMarginInfo.No.ToString()) { lo.ColHeadersVisibleDefault = ShowMarginInfo.No; }
                            else if (s == ShowMarginInfo.Yes.ToString()) { lo.ColHeadersVisibleDefault = ShowMarginInfo.Yes; }
                        }
                        
                        s = tr.GetAttribute("CompactRendering");
                        if (s != null) {
                            if (s == "true") { lo.CompactRendering = true; }
                            else if (s == "false") { lo.CompactRendering = false; }
                        }
                        
                        s = tr.GetAttribute("EnableInternalRowsManagement");
                        if (s != null) {
                            if (s == "true") { lo.EnableInternalRowsManagement = true; }
                            else if (s == "false") { lo.EnableInternalRowsManagement = false; }
                        }
                        
                        s = tr.GetAttribute("ExpandableDefault");
                        if (s != null) {
                            if (s == Expandable.No.ToString()) { lo.ExpandableDefault = Expandable.No; }
                            else if (s == Expandable.Yes.ToString()) { lo.ExpandableDefault = Expandable.Yes; }
                        }
                        
                        s = tr.GetAttribute("HeaderClickActionDefault");
                        if (s != null) {
                            if (s == HeaderClickAction.NotSet.ToString()) { lo.HeaderClickActionDefault = HeaderClickAction.NotSet; }
                            else if (s == HeaderClickAction.Select.ToString()) { lo.HeaderClickActionDefault = HeaderClickAction.Select; }
                            else if (s == HeaderClickAction.SortMulti.ToString()) { lo.HeaderClickActionDefault = HeaderClickAction.SortMulti; }
                            else if (s == HeaderClickAction.SortSingle.ToString()) { lo.HeaderClickActionDefault = HeaderClickAction.SortSingle; }
                        }

                        // Script file names are copied verbatim into the layout.
                        s = tr.GetAttribute("JavaScriptFileName");
                        if (s != null) {
                            lo.JavaScriptFileName = s;
                        }

                        s = tr.GetAttribute("JavaScriptFileNameCommon");
                        if (s != null) {
                            lo.JavaScriptFileNameCommon = s;
                        }
                        
                        s = tr.GetAttribute("LoadOnDemand");
                        if (s != null) {
                            if (s == LoadOnDemand.NotSet.ToString()) { lo.LoadOnDemand = LoadOnDemand.NotSet; }
                            else if (s == LoadOnDemand.Automatic.ToString()) { lo.LoadOnDemand = LoadOnDemand.Automatic; }
                            else if (s == LoadOnDemand.Manual.ToString()) { lo.LoadOnDemand = LoadOnDemand.Manual; }
                        }
                        
                        s = tr.GetAttribute("MergeStyles");
                        if (s != null) {
                            if (s == "true") { lo.MergeStyles = true; }
                            else if (s == "false") { lo.MergeStyles = false; }
                        }
                        
                        s = tr.GetAttribute("ReadOnly");
                        if (s != null) {
                            if (s == ReadOnly.NotSet.ToString()) { lo.ReadOnly = ReadOnly.NotSet; }
                            else if (s == ReadOnly.LevelOne.ToString()) { lo.ReadOnly = ReadOnly.LevelOne; }
                            else if (s == ReadOnly.LevelZero.ToString()) { lo.ReadOnly = ReadOnly.LevelZero; }
                        }
                                               
                        s = tr.GetAttribute("RowSelectorsDefault");
                        if (s != null) {
                            if (s == RowSelectors.No.ToString()) { lo.RowSelectorsDefault = RowSelectors.No; }
                            else if (s == RowSelectors.NotSet.ToString()) { lo.RowSelectorsDefault = RowSelectors.NotSet; }
                            else if (s == RowSelectors.Yes.ToString()) { lo.RowSelectorsDefault = RowSelectors.Yes; }
                        }
                        
                        // RowSizingDefault reuses AllowSizing and, unlike the column sizing
                        // default above, also accepts NotSet.
                        s = tr.GetAttribute("RowSizingDefault");
                        if (s != null) {
                            if (s == AllowSizing.Fixed.ToString()) { lo.RowSizingDefault = AllowSizing.Fixed; }
                            else if (s == AllowSizing.Free.ToString()) { lo.RowSizingDefault = AllowSizing.Free; }
                            else if (s == AllowSizing.NotSet.ToString()) { lo.RowSizingDefault = AllowSizing.NotSet; }
                        }
                        
                        s = tr.GetAttribute("ScrollBar");
                        if (s != null) {
                            if (s == ScrollBar.Auto.ToString()) { lo.ScrollBar = ScrollBar.Auto; }
                            else if (s == ScrollBar.Always.ToString()) { lo.ScrollBar = ScrollBar.Always; }
                            else if (s == ScrollBar.Never.ToString()) { lo.ScrollBar = ScrollBar.Never; }
                        }
                        
                        s = tr.GetAttribute("StationaryMargins");
                        if (s != null) {
                            if (s == StationaryMargins.No.ToString()) { lo.StationaryMargins = StationaryMargins.No; }
                            else if (s == StationaryMargins.Footer.ToString()) { lo.StationaryMargins = StationaryMargins.Footer; }
                            else if (s == StationaryMargins.Header.ToString()) { lo.StationaryMargins = StationaryMargins.Header; }
                            else if (s == StationaryMargins.HeaderAndFooter.ToString()) { lo.StationaryMargins = StationaryMargins.HeaderAndFooter; }
                        }

                        // Version is stored as the raw string; nothing here compares or parses it.
                        s = tr.GetAttribute("Version");
                        if (s != null) {
                            lo.Version = s;
                        }

                        // ViewType is chosen from Flat, OutlookGroupBy and Hierarchical by exact
                        // name.
                        s = tr.GetAttribute("ViewType");
                        if (s != null) {
                            if (s == ViewType.Flat.ToString()) { lo.ViewType = ViewType.Flat; }
                            else if (s == ViewType.OutlookGroupBy.ToString()) { lo.ViewType = ViewType.OutlookGroupBy; }
                            else if (s == ViewType.Hierarchical.ToString()) { lo.ViewType = ViewType.Hierarchical; }
                        }

                        s = tr.GetAttribute("SelectTypeCellDefault");
                        if (s != null) {
                            if (s == SelectType.None.ToString()) { lo.SelectTypeCellDefault = SelectType.None; }
                            else if (s == "Notset") { lo.SelectTypeCellDefault = SelectType.NotSet; }
                            else if (s == SelectType.Single.ToString()) { lo.SelectTypeCellDefault = SelectType.Single; }
                            else if (s == SelectType.Extended.ToString()) { lo.SelectTypeCellDefault = SelectType.Extended; }
                        }

                        s = tr.GetAttribute("SelectTypeRowDefault");
                        if (s != null) {
                            if (s == SelectType.None.ToString()) { lo.SelectTypeRowDefault = SelectType.None; }
                            else if (s == "Notset") { lo.SelectTypeRowDefault = SelectType.NotSet; }
                            else if (s == SelectType.Single.ToString()) { lo.SelectTypeRowDefault = SelectType.Single; }
                            else if (s == SelectType.Extended.ToString()) { lo.SelectTypeRowDefault = SelectType.Extended; }
                        }

                        s = tr.GetAttribute("SelectTypeColDefault");
                        if (s != null) {
                            if (s == SelectType.None.ToString()) { lo.SelectTypeColDefault = SelectType.None; }
                            else if (s == "Notset") { lo.SelectTypeColDefault = SelectType.NotSet; }
                            else if (s == SelectType.Single.ToString()) { lo.SelectTypeColDefault = SelectType.Single; }
                            else if (s == SelectType.Extended.ToString()) { lo.SelectTypeColDefault = SelectType.Extended; }
                        }
                        }
                    
                    }
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies activation border settings from the ActivationObject element's attributes; the
        /// reader is not advanced, so any children stay with LoadLayout's loop.
        /// </summary>
        private void ReadActivationObject(ActivationObject ao, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("AllowActivation");
            if (s != null) {
                // Convert.ToBoolean takes True or False in any letter case, surrounding whitespace
                // allowed, and throws FormatException for other text such as 1.
                ao.AllowActivation = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("BorderColor");
            if (s != null) {
                // Colors are stored as a signed decimal 32-bit ARGB value. Example: "-16777216" is
                // 0xFF000000, which Color.FromArgb turns into opaque black, and "-1" is
                // 0xFFFFFFFF, opaque white.
                ao.BorderColor = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("BorderStyle");
            if (s != null) {
                ao.BorderStyle = GetBorderStyle(s);
            }
            s = tr.GetAttribute("BorderWidth");
            if (s != null) {
                ao.BorderWidth = new Unit(s);
            }
        }

        /// <summary>
        /// Reads the add-new box attributes without moving the reader; LoadLayout then points its
        /// shared style at the box's Style for the elements that follow.
        /// </summary>
        private void ReadAddNewBox(AddNewBox addNewBox, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("ButtonConnectorColor");
            if (s != null) {
                addNewBox.ButtonConnectorColor = Color.FromArgb(Convert.ToInt32 (s));
            }
            s = tr.GetAttribute("ButtonConnectorStyle");
            if (s != null) {
                addNewBox.ButtonConnectorStyle = GetBorderStyle(s);
            }
            s = tr.GetAttribute("Hidden");
            if (s != null) {
                addNewBox.Hidden = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("Location");
            if (s != null) {
                // Location and View use separate if statements; because enum names are distinct at
                // most one matches, and unknown text leaves the value unchanged.
                if (s == BoxLocation.Bottom.ToString()) { addNewBox.Location = BoxLocation.Bottom; }
                if (s == BoxLocation.Top.ToString()) { addNewBox.Location = BoxLocation.Top; }
            }
            s = tr.GetAttribute("Prompt");
            if (s != null) {
                addNewBox.Prompt = s;
            }
            s = tr.GetAttribute("View");
            if (s != null) {
                if (s == AddNewBoxView.Compact.ToString()) { addNewBox.View = AddNewBoxView.Compact; }
                if (s == AddNewBoxView.Full.ToString()) { addNewBox.View = AddNewBoxView.Full; }
            }
        }

        /// <summary>
        /// Same attribute handling as the add-new box, without Hidden and View; the group-by box's
        /// BandLabelStyle is read by LoadLayout when that element appears.
        /// </summary>
        private void ReadGroupByBox(GroupByBox groupByBox, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("ButtonConnectorColor");
            if (s != null) {
                groupByBox.ButtonConnectorColor = Color.FromArgb(Convert.ToInt32 (s));
            }
            s = tr.GetAttribute("ButtonConnectorStyle");
            if (s != null) {
                groupByBox.ButtonConnectorStyle = GetBorderStyle(s);
            }
            s = tr.GetAttribute("Location");
            if (s != null) {
                if (s == BoxLocation.Bottom.ToString()) { groupByBox.Location = BoxLocation.Bottom; }
                if (s == BoxLocation.Top.ToString()) { groupByBox.Location = BoxLocation.Top; }
            }
            s = tr.GetAttribute("Prompt");
            if (s != null) {
                groupByBox.Prompt = s;
            }
        }

        /// <summary>
        /// Reads an XML element into an UltraWebGrid.NET pager object.
        /// </summary>
        /// <param name="pager">
        /// A <see cref="Pager"/> object.
        /// </param>
        /// <param name="tr">
        /// An Xml elment to read.
        /// </param>
        private void ReadPager(Pager pager, XmlReader tr) {
            string s = null;
            // AllowPaging and AllowCustomPaging use Convert.ToBoolean, so True or False in any
            // case is accepted and other text throws.
            s = tr.GetAttribute("AllowPaging");
            if (s != null) {
                pager.AllowPaging = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("PageSize");
            if (s != null) {
                // The integer settings are assigned in a fixed order, PageSize, then
                // CurrentPageIndex, then PageCount, whatever order the attributes have in the XML,
                // and each must be decimal integer text.
                pager.PageSize = Convert.ToInt32(s);
            }
            s = tr.GetAttribute("CurrentPageIndex");
            if (s != null) {
                pager.CurrentPageIndex = Convert.ToInt32(s);
            }
            s = tr.GetAttribute("PageCount");
            if (s != null) {
                pager.PageCount = Convert.ToInt32(s);
            }
            s = tr.GetAttribute("AllowCustomPaging");
            if (s != null) {
                pager.AllowCustomPaging = Convert.ToBoolean(s);
            }
            // StyleMode, PagerAppearance and Alignment are matched against enum names; == and
            // Equals on strings are both ordinal and case-sensitive, so the two forms used here
            // behave the same.
            s = tr.GetAttribute("StyleMode");
            if (s != null) {
                if (s == PagerStyleMode.CustomLabels.ToString()) { pager.StyleMode = PagerStyleMode.CustomLabels; }
                if (s == PagerStyleMode.Numeric.ToString()) { pager.StyleMode = PagerStyleMode.Numeric; }
                if (s == PagerStyleMode.PrevNext.ToString()) { pager.StyleMode = PagerStyleMode.PrevNext; }
            }
            s = tr.GetAttribute("PagerAppearance");
            if (s != null) {
                if (s.Equals(PagerAppearance.Both.ToString())) { pager.PagerAppearance = PagerAppearance.Both; }
                if (s.Equals(PagerAppearance.Bottom.ToString())) { pager.PagerAppearance = PagerAppearance.Bottom; }
                if (s.Equals(PagerAppearance.Top.ToString())) { pager.PagerAppearance = PagerAppearance.Top; }
            }
            s = tr.GetAttribute("Alignment");
            if (s != null) {
                if (s.Equals(PagerAlignment.Center.ToString())) { pager.Alignment = PagerAlignment.Center; }
                if (s.Equals(PagerAlignment.Left.ToString())) { pager.Alignment = PagerAlignment.Left; }
                if (s.Equals(PagerAlignment.Right.ToString())) { pager.Alignment = PagerAlignment.Right; }
            }
            // PrevText and NextText are copied as written.
            s = tr.GetAttribute("PrevText");
            if (s != null) {
                pager.PrevText = s;
            }
            s = tr.GetAttribute("NextText");
            if (s != null) {
                pager.NextText = s;
            }
        }

        /// <summary>
        /// Copies image URL strings one attribute at a time without interpreting them;
        /// ImageDirectory is stored like the others and is not combined with the other URLs here.
        /// </summary>
        private void ReadImageUrls(ImageUrls imageUrls, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("BlankImage");
            if (s != null) {
                imageUrls.BlankImage = s;
            }
            s = tr.GetAttribute("CurrentEditRowImage");
            if (s != null) {
                imageUrls.CurrentEditRowImage = s;
            }
            s = tr.GetAttribute("CurrentRowImage");
            if (s != null) {
                imageUrls.CurrentRowImage = s;
            }
            s = tr.GetAttribute("CollapseImage");
            if (s != null) {
                imageUrls.CollapseImage = s;
            }
            s = tr.GetAttribute("CurrentRowImage");
            if (s != null) {
                imageUrls.CurrentRowImage = s;
            }
            s = tr.GetAttribute("ExpandImage");
            if (s != null) {
                imageUrls.ExpandImage = s;
            }
            s = tr.GetAttribute("GridCornerImage");
            if (s != null) {
                imageUrls.GridCornerImage = s;
            }
            s = tr.GetAttribute("GroupByImage");
            if (s != null) {
                imageUrls.GroupByImage = s;
            }
            s = tr.GetAttribute("GroupDownArrow");
            if (s != null) {
                imageUrls.GroupDownArrow = s;
            }
            s = tr.GetAttribute("GroupUpArrow");
            if (s != null) {
                imageUrls.GroupUpArrow = s;
            }
            s = tr.GetAttribute("ImageDirectory");
            if (s != null) {
                imageUrls.ImageDirectory = s;
            }
            s = tr.GetAttribute("NewRowImage");
            if (s != null) {
                imageUrls.NewRowImage = s;
            }
            s = tr.GetAttribute("RowLabelBlankImage");
            if (s != null) {
                imageUrls.RowLabelBlankImage = s;
            }
            s = tr.GetAttribute("SortAscending");
            if (s != null) {
                imageUrls.SortAscending = s;
            }
            s = tr.GetAttribute("SortDescending");
            if (s != null) {
                imageUrls.SortDescending = s;
            }
            s = tr.GetAttribute("UnGroupByImage");
            if (s != null) {
                imageUrls.UnGroupByImage = s;
            }
        }

        /// <summary>
        /// Maps a border style name to the web-controls BorderStyle enum by exact, case-sensitive
        /// comparison. Null, "NotSet" and any unrecognised name all give NotSet, so unlike most
        /// enum readers in this class an unknown value overwrites the target instead of leaving it.
        /// Example: "Dashed" returns Dashed, while "dashed" returns NotSet.
        /// </summary>
        private System.Web.UI.WebControls.BorderStyle GetBorderStyle(string value) {
            // The null test comes first so that Equals is never called on a null reference.
            if (value == null || value.Equals("NotSet")) { return System.Web.UI.WebControls.BorderStyle.NotSet; }
            if (value.Equals("None")) { return System.Web.UI.WebControls.BorderStyle.None; }
            if (value.Equals("Solid")) { return System.Web.UI.WebControls.BorderStyle.Solid; }
            if (value.Equals("Dashed")) { return System.Web.UI.WebControls.BorderStyle.Dashed; }
            if (value.Equals("Dotted")) { return System.Web.UI.WebControls.BorderStyle.Dotted; }
            if (value.Equals("Double")) { return System.Web.UI.WebControls.BorderStyle.Double; }
            if (value.Equals("Groove")) { return System.Web.UI.WebControls.BorderStyle.Groove; }
            if (value.Equals("Inset")) { return System.Web.UI.WebControls.BorderStyle.Inset; }
            if (value.Equals("Outset")) { return System.Web.UI.WebControls.BorderStyle.Outset; }
            if (value.Equals("Ridge")) { return System.Web.UI.WebControls.BorderStyle.Ridge; }
            return System.Web.UI.WebControls.BorderStyle.NotSet;
        }

        /// <summary>
        /// Reads the four sides of a margin as Units; only sides present as attributes change, so
        /// Top="5px" alone leaves Left, Right and Bottom untouched.
        /// </summary>
        private void ReadMargin(Infragistics.WebUI.Shared.Margin margin, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("Top");
            if (s != null) {
                margin.Top = new Unit(s);
            }
            s = tr.GetAttribute("Left");
            if (s != null) {
                margin.Left = new Unit(s);
            }
            s = tr.GetAttribute("Right");
            if (s != null) {
                margin.Right = new Unit(s);
            }
            s = tr.GetAttribute("Bottom");
            if (s != null) {
                margin.Bottom = new Unit(s);
            }
        }

        /// <summary>
        /// Handles padding the same way as ReadMargin: each of Top, Left, Right and Bottom is
        /// parsed with the Unit constructor when present.
        /// </summary>
        private void ReadPadding(Infragistics.WebUI.Shared.Padding padding, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("Top");
            if (s != null) {
                padding.Top = new Unit(s);
            }
            s = tr.GetAttribute("Left");
            if (s != null) {
                padding.Left = new Unit(s);
            }
            s = tr.GetAttribute("Right");
            if (s != null) {
                padding.Right = new Unit(s);
            }
            s = tr.GetAttribute("Bottom");
            if (s != null) {
                padding.Bottom = new Unit(s);
            }
        }

        /// <summary>
        /// Per-side border colors and widths; colors use the signed decimal ARGB text used
        /// elsewhere, widths use Unit text, and sides without an attribute keep their values.
        /// </summary>
        private void ReadBorderDetails(BorderDetails borderDetails, XmlReader tr) {
            string s = null;
            s = tr.GetAttribute("ColorTop");
            if (s != null) {
                borderDetails.ColorTop = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("ColorLeft");
            if (s != null) {
                borderDetails.ColorLeft = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("ColorRight");
            if (s != null) {
                borderDetails.ColorRight = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("ColorBottom");
            if (s != null) {
                borderDetails.ColorBottom = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("WidthTop");
            if (s != null) {
                borderDetails.WidthTop = new Unit(s);
            }
            s = tr.GetAttribute("WidthLeft");
            if (s != null) {
                borderDetails.WidthLeft = new Unit(s);
            }
            s = tr.GetAttribute("WidthRight");
            if (s != null) {
                borderDetails.WidthRight = new Unit(s);
            }
            s = tr.GetAttribute("WidthBottom");
            if (s != null) {
                borderDetails.WidthBottom = new Unit(s);
            }
        }

        /// <summary>
        /// Reads attributes into a style object from an XmlReader object.
        /// </summary>
        /// <param name="font">
        /// A FontInfo object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadFont(FontInfo font, XmlReader tr) {
            string s = null;
            // FontInfo keeps Name and Names as one list of names, so when both attributes appear
            // the later Font-Names assignment replaces the list set from Font-Name.
            s = tr.GetAttribute("Font-Name");
            if (s != null) {
                font.Name = s;
            }
            s = tr.GetAttribute("Font-Names");
            if (s != null) {
                // Splits on commas only, so "Arial,Verdana" gives two names; spaces after a comma
                // stay part of the following name.
                string[] n = s.Split(new Char[] {','});
                font.Names = n;
            }
            s = tr.GetAttribute("Font-Size");
            if (s != null) {
                // FontUnit accepts sizes such as "12pt" or named sizes such as "Small".
                font.Size = new FontUnit(s);
            }
            s = tr.GetAttribute("Font-Bold");
            if (s != null) {
                // Bold, Italic, Overline and Underline go through Convert.ToBoolean, so True or
                // False in any case is accepted and other text throws.
                font.Bold = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("Font-Italic");
            if (s != null) {
                font.Italic = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("Font-Overline");
            if (s != null) {
                font.Overline = Convert.ToBoolean(s);
            }
            s = tr.GetAttribute("Font-Underline");
            if (s != null) {
                font.Underline = Convert.ToBoolean(s);
            }
        }

        /// <summary>
        /// Reads attributes into a GridItemStyle object from an XmlReader object.
        /// </summary>
        /// <param name="style">
        /// A GridItemStyle object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadStyle(GridItemStyle style, XmlReader tr) {
            string s = null;
            // Works on the element the reader currently sits on and reads only its attributes,
            // leaving the reader in place; the same method serves generic Style elements and the
            // named style elements of layouts, bands, columns, rows, cells and value lists.
            s = tr.GetAttribute("BackColor");
            if (s != null) {
                style.BackColor = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("ForeColor");
            if (s != null) {
                style.ForeColor = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("BorderColor");
            if (s != null) {
                style.BorderColor = Color.FromArgb(Convert.ToInt32(s));
            }
            s = tr.GetAttribute("BorderStyle");
            if (s != null) {
                // BorderStyle goes through GetBorderStyle, so an unknown name resets the border
                // style to NotSet.
                style.BorderStyle = GetBorderStyle(s);
            }
            s = tr.GetAttribute("BackgroundImage");
            if (s != null) {
                style.BackgroundImage = s;
            }
            s = tr.GetAttribute("CustomRules");
            if (s != null) {
                style.CustomRules = s;
            }
            s = tr.GetAttribute("CssClass");
            if (s != null) {
                style.CssClass = s;
            }
            s = tr.GetAttribute("Height");
            if (s != null) {
                style.Height = new Unit(s);
            }
            s = tr.GetAttribute("Width");
            if (s != null) {
                style.Width = new Unit(s);
            }
            s = tr.GetAttribute("BorderWidth");
            if (s != null) {
                style.BorderWidth = new Unit(s);
            }
            s = tr.GetAttribute("Wrap");
            if (s != null) {
                style.Wrap = Convert.ToBoolean(s);
            }
            // Alignment names are compared exactly; with separate ifs at most one matches, and
            // unknown text leaves the alignment as it was.
            s = tr.GetAttribute("HorizontalAlign");
            if (s != null) {
                if (s.Equals(HorizontalAlign.NotSet.ToString())) { style.HorizontalAlign = HorizontalAlign.NotSet; }
                if (s.Equals(HorizontalAlign.Center.ToString())) { style.HorizontalAlign = HorizontalAlign.Center; }
                if (s.Equals(HorizontalAlign.Justify.ToString())) { style.HorizontalAlign = HorizontalAlign.Justify; }
                if (s.Equals(HorizontalAlign.Left.ToString())) { style.HorizontalAlign = HorizontalAlign.Left; }
                if (s.Equals(HorizontalAlign.Right.ToString())) { style.HorizontalAlign = HorizontalAlign.Right; }
            }
            s = tr.GetAttribute("VerticalAlign");
            if (s != null) {
                if (s.Equals(VerticalAlign.NotSet.ToString())) { style.VerticalAlign = VerticalAlign.NotSet; }
                if (s.Equals(VerticalAlign.Bottom.ToString())) { style.VerticalAlign = VerticalAlign.Bottom; }
                if (s.Equals(VerticalAlign.Middle.ToString())) { style.VerticalAlign = VerticalAlign.Middle; }
                if (s.Equals(VerticalAlign.Top.ToString())) { style.VerticalAlign = VerticalAlign.Top; }
            }
            // Cursor names are matched against literal strings rather than enum ToString, so the
            // XML must use these exact spellings.
            s = tr.GetAttribute("Cursor");
            if (s != null) {
                if (s.Equals("Auto")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Auto; }
                if (s.Equals("Crosshair")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Crosshair; }
                if (s.Equals("Default")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Default; }
                if (s.Equals("Hand")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Hand; }
                if (s.Equals("Help")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Help; }
                if (s.Equals("Move")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Move; }
                if (s.Equals("NotSet")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.NotSet; }
                if (s.Equals("Text")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Text; }
                if (s.Equals("Wait")) { style.Cursor = Infragistics.WebUI.Shared.Cursors.Wait; }
            }
            // Only Ellipsis is recognised; any other TextOverflow text is ignored.
            s = tr.GetAttribute("TextOverflow");
            if (s != null) {
                if (s.Equals(TextOverflow.Ellipsis.ToString())) { style.TextOverflow = TextOverflow.Ellipsis; }
            }
            // Font settings live on the same element as the style attributes, under Font- prefixed
            // names, so they are read from the same reader position.
            ReadFont(style.Font, tr);
        }

        /// <summary>
        /// Reads attributes into a BandsCollection object from an XmlReader object.
        /// </summary>
        /// <param name="bands">
        /// A BandsCollection object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadBands(BandsCollection bands, XmlReader tr) {
            UltraGridBand band = null;
            // The collection is emptied first, so loading replaces bands instead of appending; a
            // Bands element without Band children leaves it empty.
            bands.Clear();
            // d is the depth of the Bands start tag. Band elements sit at d + 1, and the loop ends
            // at the first node at depth d or shallower. Example: Bands at depth 2, each Band at
            // 3, and the closing Bands tag at 2 stops the loop with the reader on it for
            // LoadLayout.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element && tr.Name == "Band") {
                    // View-state tracking is turned on before the band is added and filled, so the
                    // values ReadBand assigns are recorded as tracked changes.
                    band = new UltraGridBand();
					((System.Web.UI.IStateManager)band).TrackViewState();
                    bands.Add(band);
                    ReadBand(band, tr);
                }
                if (tr.Depth <= d){ break; }	// "Return when a Band ends.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridBand object from an XmlReader object.
        /// </summary>
        /// <param name="band">
        /// An UltraGridBand object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadBand(UltraGridBand band, XmlReader tr) {
            string s = null;
            // Band attributes are read while the reader is still on the Band start tag; the child
            // loop below moves the reader, after which GetAttribute would see other elements.
            s = tr.GetAttribute("AddButtonCaption");
            if (s != null) {
                band.AddButtonCaption = s;
            }
            s = tr.GetAttribute("AddButtonToolTipText");
            if (s != null) {
                band.AddButtonToolTipText = s;
            }
            // Band-level enum attributes recognise NotSet as well as the concrete values.
            s = tr.GetAttribute("AllowAdd");
            if (s != null) {
                if (s == AllowAddNew.NotSet.ToString()) { band.AllowAdd = AllowAddNew.NotSet; }
                if (s == AllowAddNew.No.ToString()) { band.AllowAdd = AllowAddNew.No; }
                if (s == AllowAddNew.Yes.ToString()) { band.AllowAdd = AllowAddNew.Yes; }
            }
            s = tr.GetAttribute("AllowColSizing");
            if (s != null) {
                if (s == AllowSizing.Fixed.ToString()) { band.AllowColSizing = AllowSizing.Fixed; }
                if (s == AllowSizing.Free.ToString()) { band.AllowColSizing = AllowSizing.Free; }
                if (s == AllowSizing.NotSet.ToString()) { band.AllowColSizing = AllowSizing.NotSet; }
            }
            s = tr.GetAttribute("AllowColumnMoving");
            if (s != null) {
                if (s == AllowColumnMoving.None.ToString()) { band.AllowColumnMoving = AllowColumnMoving.None; }
                if (s == AllowColumnMoving.NotSet.ToString()) { band.AllowColumnMoving = AllowColumnMoving.NotSet; }
                if (s == AllowColumnMoving.OnClient.ToString()) { band.AllowColumnMoving = AllowColumnMoving.OnClient; }
                if (s == AllowColumnMoving.OnServer.ToString()) { band.AllowColumnMoving = AllowColumnMoving.OnServer; }
            }
            s = tr.GetAttribute("AllowAdd");
            if (s != null) {
                if (s == AllowAddNew.No.ToString()) { band.AllowAdd = AllowAddNew.No; }
                if (s == AllowAddNew.NotSet.ToString()) { band.AllowAdd = AllowAddNew.NotSet; }
                if (s == AllowAddNew.Yes.ToString()) { band.AllowAdd = AllowAddNew.Yes; }
            }
            s = tr.GetAttribute("AllowDelete");
            if (s != null) {
                if (s == AllowDelete.No.ToString()) { band.AllowDelete = AllowDelete.No; }
                if (s == AllowDelete.NotSet.ToString()) { band.AllowDelete = AllowDelete.NotSet; }
                if (s == AllowDelete.Yes.ToString()) { band.AllowDelete = AllowDelete.Yes; }
            }
            s = tr.GetAttribute("AllowSorting");
            if (s != null) {
                if (s == AllowSorting.No.ToString()) { band.AllowSorting = AllowSorting.No; }
                if (s == AllowSorting.NotSet.ToString()) { band.AllowSorting = AllowSorting.NotSet; }
                if (s == AllowSorting.OnClient.ToString()) { band.AllowSorting = AllowSorting.OnClient; }
                if (s == AllowSorting.Yes.ToString()) { band.AllowSorting = AllowSorting.Yes; }
            }
            s = tr.GetAttribute("AllowUpdate");
            if (s != null) {
                if (s == AllowUpdate.No.ToString()) { band.AllowUpdate = AllowUpdate.No; }
                if (s == AllowUpdate.NotSet.ToString()) { band.AllowUpdate = AllowUpdate.NotSet; }
                if (s == AllowUpdate.RowTemplateOnly.ToString()) { band.AllowUpdate = AllowUpdate.RowTemplateOnly; }
                if (s == AllowUpdate.Yes.ToString()) { band.AllowUpdate = AllowUpdate.Yes; }
            }
            s = tr.GetAttribute("BaseTableName");
            if (s != null) {
                band.BaseTableName = s;
            }
            s = tr.GetAttribute("BorderCollapse");
            if (s != null) {
                if (s == BorderCollapse.Collapse.ToString()) { band.BorderCollapse = BorderCollapse.Collapse; }
                if (s == BorderCollapse.NotSet.ToString()) { band.BorderCollapse = BorderCollapse.NotSet; }
                if (s == BorderCollapse.Separate.ToString()) { band.BorderCollapse = BorderCollapse.Separate; }
            }
            s = tr.GetAttribute("CellClickAction");
            if (s != null) {
                if (s == CellClickAction.CellSelect.ToString()) { band.CellClickAction = CellClickAction.CellSelect; } 
                if (s == CellClickAction.Edit.ToString()) { band.CellClickAction = CellClickAction.Edit; } 
                if (s == CellClickAction.NotSet.ToString()) { band.CellClickAction = CellClickAction.NotSet; } 
                if (s == CellClickAction.RowSelect.ToString()) { band.CellClickAction = CellClickAction.RowSelect; }
             }
            s = tr.GetAttribute("CellPadding");
            if (s != null) {
                // The literal NotSet leaves CellPadding unchanged; any other text goes to
                // XmlConvert.ToInt32, which throws FormatException for non-integer text. Example:
                // "3" sets 3.
                if (s != "NotSet") { band.CellPadding = XmlConvert.ToInt32(s); }
            }
            s = tr.GetAttribute("CellSpacing");
            if (s != null) {
                if (s != "NotSet") { band.CellSpacing = XmlConvert.ToInt32(s); }
            }
            s = tr.GetAttribute("ChildBandColumn");
            if (s != null) {
                band.ChildBandColumn = s;
            }
            s = tr.GetAttribute("ColFootersVisible");
            if (s != null) {
                if (s == ShowMarginInfo.No.ToString()) { band.ColFootersVisible = ShowMarginInfo.No; }
                if (s == ShowMarginInfo.NotSet.ToString()) { band.ColFootersVisible = ShowMarginInfo.NotSet; }
                if (s == ShowMarginInfo.Yes.ToString()) { band.ColFootersVisible = ShowMarginInfo.Yes; }
            }
            s = tr.GetAttribute("ColHeadersVisible");
            if (s != null) {
                if (s == ShowMarginInfo.No.ToString()) { band.ColHeadersVisible = ShowMarginInfo.No; }
                if (s == ShowMarginInfo.NotSet.ToString()) { band.ColHeadersVisible = ShowMarginInfo.NotSet; }
                if (s == ShowMarginInfo.Yes.ToString()) { band.ColHeadersVisible = ShowMarginInfo.Yes; }
            }
            s = tr.GetAttribute("CollapseImage");
            if (s != null) {
                band.CollapseImage = s;
            }
            s = tr.GetAttribute("CurrentEditRowImage");
            if (s != null) {
                band.CurrentEditRowImage = s;
            }
            s = tr.GetAttribute("CurrentRowImage");
            if (s != null) {
                band.CurrentRowImage = s;
            }
            s = tr.GetAttribute("DataKeyField");
            if (s != null) {
                band.DataKeyField = s;
            }
            s = tr.GetAttribute("DefaultColWidth");
            // NotSet is also skipped for the default column width and row height; other text is
            // parsed as a Unit.
            if (s != null && s != "NotSet") { band.DefaultColWidth = new Unit(s); }
            s = tr.GetAttribute("DefaultRowHeight");
            if (s != null && s != "NotSet") { band.DefaultRowHeight = new Unit(s); }
            s = tr.GetAttribute("Expandable");
            if (s != null) {
                if (s == Expandable.No.ToString()) { band.Expandable = Expandable.No; }
                if (s == Expandable.NotSet.ToString()) { band.Expandable = Expandable.NotSet; }
                if (s == Expandable.Yes.ToString()) { band.Expandable = Expandable.Yes; }
            }
            s = tr.GetAttribute("ExpandImage");
            if (s != null) {
                band.ExpandImage = s;
            }
            s = tr.GetAttribute("GridLines");
            if (s != null) {
                if (s == UltraGridLines.Both.ToString()) { band.GridLines = UltraGridLines.Both; }
                if (s == UltraGridLines.Horizontal.ToString()) { band.GridLines = UltraGridLines.Horizontal; }
                if (s == UltraGridLines.None.ToString()) { band.GridLines = UltraGridLines.None; }
                if (s == UltraGridLines.NotSet.ToString()) { band.GridLines = UltraGridLines.NotSet; }
                if (s == UltraGridLines.Vertical.ToString()) { band.GridLines = UltraGridLines.Vertical; }
            }
            s = tr.GetAttribute("HeaderClickAction");
            if (s != null) {
                if (s == HeaderClickAction.NotSet.ToString()) { band.HeaderClickAction = HeaderClickAction.NotSet; }
                if (s == HeaderClickAction.Select.ToString()) { band.HeaderClickAction = HeaderClickAction.Select; }
                if (s == HeaderClickAction.SortMulti.ToString()) { band.HeaderClickAction = HeaderClickAction.SortMulti; }
                if (s == HeaderClickAction.SortSingle.ToString()) { band.HeaderClickAction = HeaderClickAction.SortSingle; }
            }
            s = tr.GetAttribute("Hidden");
            if (s != null) {
                // XmlConvert.ToBoolean takes the XML Schema forms true, false, 1 and 0, lowercase
                // only, unlike the Convert.ToBoolean calls elsewhere, which take True or False in
                // any case.
                band.Hidden = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("Indentation");
            if (s != null) {
                band.Indentation = XmlConvert.ToInt32(s);
            }
            s = tr.GetAttribute("Key");
            if (s != null) {
                band.Key = s;
            }
            s = tr.GetAttribute("NullText");
            if (s != null) {
                band.NullText = s;
            }

            // d is the Band start tag's depth; children are processed until the reader comes back
            // to that depth at the closing Band tag. A self-closing Band has no end tag, so the
            // loop stops on the node that follows it.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element) {
                    // Each style element is read through its attributes only; the reader stays on
                    // it, and its end tag arrives on a later iteration at a depth greater than d.
                    if (tr.Name == "RowExpAreaStyle") { ReadStyle(band.RowExpAreaStyle, tr); }
                    if (tr.Name == "EditCellStyle") { ReadStyle(band.EditCellStyle, tr); }
                    if (tr.Name == "FooterStyle") { ReadStyle(band.FooterStyle, tr); }
                    if (tr.Name == "HeaderStyle") { ReadStyle(band.HeaderStyle, tr); }
                    if (tr.Name == "RowAlternateStyle") { ReadStyle(band.RowAlternateStyle, tr); }
                    if (tr.Name == "RowExpAreaStyle") { ReadStyle(band.RowExpAreaStyle, tr); }
                    if (tr.Name == "SelectedRowStyle") { ReadStyle(band.SelectedRowStyle, tr); } 
                    if (tr.Name == "SelectedGroupByRowStyle") { ReadStyle(band.SelectedGroupByRowStyle, tr); }
                    if (tr.Name == "SelectedHeaderStyle") { ReadStyle(band.SelectedHeaderStyle, tr); }
                    if (tr.Name == "RowTemplateStyle") { ReadStyle(band.RowTemplateStyle, tr); }
                    if (tr.Name == "RowSelectorStyle") { ReadStyle(band.RowSelectorStyle, tr); }
                    // ReadColumns moves the reader through the column list itself before control
                    // returns here.
                    if (tr.Name == "Columns") { ReadColumns(band.Columns, tr); }
                }
                if (tr.Depth <= d) { break; }
            }
        }

        /// <summary>
        /// Reads attributes into a ColumnsCollection object from an XmlReader object.
        /// </summary>
        /// <param name="columns">
        /// A ColumnsCollection object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadColumns(ColumnsCollection columns, XmlReader tr) {
            UltraGridColumn column;
            // Each Column start tag creates a column, adds it to the band's collection and passes
            // the reader to ReadColumn, which consumes that column's children.
            while(tr.Read()) { 
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element && tr.Name == "Column") {
                    // The new column is given the collection's IsTrackingViewState value when it
                    // is constructed.
                    column = new UltraGridColumn(((System.Web.UI.IStateManager)columns).IsTrackingViewState);
                    columns.Add(column);
                    ReadColumn(column, tr);
                }
                if (tr.Depth < 5) { return; }	// "Return when no more Columns for a Band.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridColumn object from an XmlReader object.
        /// </summary>
        /// <param name="column">
        /// An UltraGridColumn object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadColumn(UltraGridColumn column, XmlReader tr) {
            string s = null;

            s = tr.GetAttribute("AllowGroupBy");
            if (s != null) {
                if (s == AllowGroupBy.No.ToString()) { column.AllowGroupBy = AllowGroupBy.No; }
                if (s == AllowGroupBy.NotSet.ToString()) { column.AllowGroupBy = AllowGroupBy.NotSet; }
                if (s == AllowGroupBy.Yes.ToString()) { column.AllowGroupBy = AllowGroupBy.Yes; }
            }
            // AllowNull is handled asymmetrically: only the exact text False clears it, any other
            // value leaves it alone, and a missing attribute forces it to true. Example: leaving
            // AllowNull out sets true, while AllowNull="False" sets false.
            s = tr.GetAttribute("AllowNull");
            if (s != null) {
                if (s == "False") { column.AllowNull = false; }
            } else {
                if (column.AllowNull == false) { column.AllowNull = true; }
            }
            s = tr.GetAttribute("AllowResize");
            if (s != null) {
                if (s == AllowSizing.Fixed.ToString()) { column.AllowResize = AllowSizing.Fixed; }
                if (s == AllowSizing.Free.ToString()) { column.AllowResize = AllowSizing.Free; }
                if (s == AllowSizing.NotSet.ToString()) { column.AllowResize = AllowSizing.NotSet; }
            }
            s = tr.GetAttribute("AllowUpdate");
            if (s != null) {
                if (s == AllowUpdate.No.ToString()) { column.AllowUpdate = AllowUpdate.No; }
                else if (s == AllowUpdate.Yes.ToString()) { column.AllowUpdate = AllowUpdate.Yes; } 
                else if (s == AllowUpdate.RowTemplateOnly.ToString()) { column.AllowUpdate = AllowUpdate.RowTemplateOnly; }
            }
            else {
                // When AllowUpdate is absent the column is reset to NotSet, so a column without
                // the attribute never keeps an earlier value; unknown text leaves it as it was.
                if (column.AllowUpdate != AllowUpdate.NotSet) { column.AllowUpdate = AllowUpdate.NotSet; }
            }
            s = tr.GetAttribute("BaseColumnName");
            if (s != null) {
                column.BaseColumnName = s;
            }
            s = tr.GetAttribute("Case");
            if (s != null) {
                if (s == Case.Lower.ToString()) { column.Case = Case.Lower; }
                if (s == Case.Unchanged.ToString()) { column.Case = Case.Unchanged; }
                if (s == Case.Upper.ToString()) { column.Case = Case.Upper; }
            }
            s = tr.GetAttribute("CellButtonDisplay");
            if (s != null) {
                if (s == CellButtonDisplay.Always.ToString()) { column.CellButtonDisplay = CellButtonDisplay.Always; }
                if (s == CellButtonDisplay.OnMouseEnter.ToString()) { column.CellButtonDisplay = CellButtonDisplay.OnMouseEnter; }
            }
            s = tr.GetAttribute("CellMultiline");
            if (s != null) {
                if (s == CellMultiline.No.ToString()) { column.CellMultiline = CellMultiline.No; }
                if (s == CellMultiline.NotSet.ToString()) { column.CellMultiline = CellMultiline.NotSet; }
                if (s == CellMultiline.Yes.ToString()) { column.CellMultiline = CellMultiline.Yes; }
            }
            // DataType is stored as the raw type-name string; nothing here resolves it to a Type.
            s = tr.GetAttribute("DataType");
            if (s != null) {
                column.DataType = s;
            }
            s = tr.GetAttribute("DefaultValue");
            if (s != null) {
                column.DefaultValue = s;
            }
            s = tr.GetAttribute("FieldLen");
            if (s != null) {
                // FieldLen must be XML integer text; XmlConvert.ToInt32 throws otherwise.
                column.FieldLen = XmlConvert.ToInt32(s);
            }
            s = tr.GetAttribute("FooterText");
            if (s != null) {
                column.FooterText = s;
            }
            // FooterTotal is matched against six SummaryInfo names with separate ifs; unknown text
            // leaves it unchanged.
            s = tr.GetAttribute("FooterTotal");
            if (s != null) {
                if (s == SummaryInfo.Avg.ToString()) { column.FooterTotal = SummaryInfo.Avg; }
                if (s == SummaryInfo.Count.ToString()) { column.FooterTotal = SummaryInfo.Count; }
                if (s == SummaryInfo.Max.ToString()) { column.FooterTotal = SummaryInfo.Max; }
                if (s == SummaryInfo.Min.ToString()) { column.FooterTotal = SummaryInfo.Min; }
                if (s == SummaryInfo.Sum.ToString()) { column.FooterTotal = SummaryInfo.Sum; }
                if (s == SummaryInfo.Text.ToString()) { column.FooterTotal = SummaryInfo.Text; }
            }
            s = tr.GetAttribute("Format");
            if (s != null) {
                column.Format = s;
            }
            s = tr.GetAttribute("HeaderClickAction");
            if (s != null) {
                if (s == HeaderClickAction.NotSet.ToString()) { column.HeaderClickAction = HeaderClickAction.NotSet; }
                if (s == HeaderClickAction.Select.ToString()) { column.HeaderClickAction = HeaderClickAction.Select; }
                if (s == HeaderClickAction.SortMulti.ToString()) { column.HeaderClickAction = HeaderClickAction.SortMulti; }
                if (s == HeaderClickAction.SortSingle.ToString()) { column.HeaderClickAction = HeaderClickAction.SortSingle; }
            }
            s = tr.GetAttribute("HeaderText");
            if (s != null) {
                column.HeaderText = s;
            }
            s = tr.GetAttribute("Hidden");
            if (s != null) {
                column.Hidden = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("IsBound");
            if (s != null) {
                column.IsBound = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("Key");
            if (s != null) {
                column.Key = s;
            }
            s = tr.GetAttribute("MergeCells");
            if (s != null) {
                column.MergeCells = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("NullText");
            if (s != null) {
                column.NullText = s;
            }
            s = tr.GetAttribute("Selected");
            if (s != null) {
                column.Selected = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("ServerOnly");
            if (s != null) {
                column.ServerOnly = XmlConvert.ToBoolean(s);
            }
            // Type recognises five column types by exact name; other names leave Type unchanged.
            s = tr.GetAttribute("Type");
            if (s != null) {
                if (s == ColumnType.Button.ToString()) { column.Type = ColumnType.Button; }
                if (s == ColumnType.CheckBox.ToString()) { column.Type = ColumnType.CheckBox; }
                if (s == ColumnType.DropDownList.ToString()) { column.Type = ColumnType.DropDownList; }
                if (s == ColumnType.HyperLink.ToString()) { column.Type = ColumnType.HyperLink; }
                if (s == ColumnType.NotSet.ToString()) { column.Type = ColumnType.NotSet; }
            }
            s = tr.GetAttribute("Width");
            if (s != null) {
                column.Width = new Unit(s);
            }
            // d is the Column start tag's depth. A self-closing Column has no children and no end
            // tag, so the child loop is skipped and the reader stays on it for ReadColumns.
            int d = tr.Depth;
            if (!tr.IsEmptyElement) {
				while (tr.Read()) {
                    XmlNodeType n = tr.NodeType;
                    if (n == XmlNodeType.Element ) {
                        // Child elements are dispatched through else-if; style elements read
                        // attributes only, while ValueList and Validators advance the reader
                        // through their own subtrees before returning here.
                        if (tr.Name == "CellButtonStyle") { ReadStyle(column.CellButtonStyle, tr); }
                        else if (tr.Name == "CellStyle") { ReadStyle(column.CellStyle, tr); }
                        else if (tr.Name == "FooterStyle") { ReadStyle(column.FooterStyle, tr); }
                        else if (tr.Name == "HeaderStyle") { ReadStyle(column.HeaderStyle, tr); }
                        else if (tr.Name == "SelectedCellStyle") { ReadStyle(column.SelectedCellStyle, tr); }
                        else if (tr.Name == "SelectedHeaderStyle") { ReadStyle(column.SelectedHeaderStyle, tr); }
                        else if (tr.Name == "ValueList") { ReadValueList(column.ValueList, tr); }
                        else if (tr.Name == "Validators") { ReadValidators(column.Validators, tr); }
                    }
                    if (tr.Depth <= d) { break; }	// "Return when no more styles for a column.
                }
            }
        }

        /// <summary>
        /// Reads attributes into a RowsCollection object from an XmlReader object.
        /// </summary>
        /// <param name="rows">
        /// A RowsCollection object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadRows(RowsCollection rows, XmlReader tr, BandsCollection bands, int bandLevel) {
            UltraGridRow row = null;
            // The collection is emptied first, so each Rows element replaces the rows of its
            // owner, either the grid or a parent row.
            rows.Clear();
            // d is the depth of the Rows start tag; FooterText, Row and GroupByRow children are
            // handled until the closing Rows tag brings the depth back to d.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element) {
                    // FooterText needs a ColumnNo attribute holding decimal integer text, and
                    // Int32.Parse throws when it is missing or malformed; a missing Text attribute
                    // passes null on.
                    if (tr.Name == "FooterText") {
                        int c = Int32.Parse(tr.GetAttribute("ColumnNo"));
                        string t = tr.GetAttribute("Text");
                        rows.SetFooterText(c, t);
                    }
                    if (tr.Name == "Row") {
                        // Each row is created, set to track view state, added, and only then
                        // filled by ReadRow, so the values it assigns are tracked.
                        row = new UltraGridRow();
						((System.Web.UI.IStateManager)row).TrackViewState();
                        rows.Add(row, true, false);
                        ReadRow(row, tr, bands, bandLevel);
                    }

                    // A GroupByRow is tied to a column of the current band by zero-based index.
                    // Example: Column="2" at bandLevel 0 takes bands[0].Columns[2], and the row is
                    // added to the collection before that column is assigned.
                    if (tr.Name == "GroupByRow") {
                        GroupByRow r = new GroupByRow();
                        ((System.Web.UI.IStateManager)r).TrackViewState();
                        string s = tr.GetAttribute("Column");
                        if (s != null) {
                            int c = XmlConvert.ToInt32(s);
                            rows.Add(r, true, false);
                            r.Column = bands[bandLevel].Columns[c];
                        }
                        // Group-by rows are filled by the same ReadRow; because r is a GroupByRow,
                        // its nested Rows stay on the same band level.
                        ReadRow(r, tr, bands, bandLevel);
                    }
                }
                if (tr.Depth <= d) { break; }	// "Return when Rows are completed.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridRow object from an XmlReader object.
        /// </summary>
        /// <param name="row">
        /// An UltraGridRow object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadRow(UltraGridRow row, XmlReader tr, BandsCollection bands, int bandLevel) {
            // d is taken first, while the reader is on the row's start tag, and every attribute is
            // read before the child loop moves the reader.
            int d = tr.Depth;
            string s = null;
            s = tr.GetAttribute("Expanded");
            if (s != null) {
                row.Expanded = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("Height");
            if (s != null) {
                row.Height = new Unit(s);
            }
            s = tr.GetAttribute("Hidden");
            if (s != null) {
                row.Hidden = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("Key");
            if (s != null) {
                row.Key = s;
            }
            s = tr.GetAttribute("Selected");
            if (s != null) {
                row.Selected = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("ShowExpand");
            if (s != null) {
                row.ShowExpand = XmlConvert.ToBoolean(s);
            }
            s = tr.GetAttribute("Sizing");
            if (s != null) {
                if (s == AllowSizing.Fixed.ToString()) { row.Sizing = AllowSizing.Fixed; }
                if (s == AllowSizing.Free.ToString()) { row.Sizing = AllowSizing.Free; }
                if (s == AllowSizing.NotSet.ToString()) { row.Sizing = AllowSizing.NotSet; }
            }
            s = tr.GetAttribute("Tag");
            if (s != null) {
                row.Tag = s;
            }
            // The child loop consumes the row's subtree, handling nested Rows, Cells and style
            // elements, until the closing row tag.
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element) {
                    if (tr.Name == "Rows") { 
                        // Nested Rows under an ordinary row belong to the next band, while rows
                        // under a GroupByRow stay in the group's band. Example: with top rows at
                        // level 0, children of a Row use bands[1], and children of a GroupByRow
                        // use bands[0]. bandLevel is this call's own parameter, so the increment
                        // is not seen by the caller's loop over sibling rows.
                        if (!(row is GroupByRow)) {
                            bandLevel += 1;
                        }
                        // The child collection is bound to its band before ReadRows clears and
                        // fills it, matching the top-level binding in LoadLayout.
                        row.Rows.Band = bands[bandLevel];
                        ReadRows(row.Rows, tr, bands, bandLevel);
                    }
                    else if (tr.Name == "Cells") { ReadCells(row.Cells, tr); }
                    else if (tr.Name == "RowSelectorStyle") { ReadStyle(row.RowSelectorStyle, tr); }
                    else if (tr.Name == "Style") { ReadStyle(row.Style, tr); }
				}
                if (tr.Depth <= d) { break; }	// "Return when Rows for a Row are completed.
            }
        }

        /// <summary>
        /// Reads attributes into a CellsCollection object from an XmlReader object.
        /// </summary>
        /// <param name="cells">
        /// A CellsCollection object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadCells(CellsCollection cells, XmlReader tr) {
            UltraGridCell cell;
            // d is the depth of the Cells start tag; each Cell at d + 1 is created with view-state
            // tracking on, added, and then filled by ReadCell.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element && tr.Name == "Cell") {
                    cell = new UltraGridCell();
					((System.Web.UI.IStateManager)cell).TrackViewState();
                    cells.Add(cell);
                    ReadCell(cell, tr);
                }
                if (tr.Depth <= d) { break; }	// "Return when Cells for a Row are completed.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridCell object from an XmlReader object.
        /// </summary>
        /// <param name="cell">
        /// An UltraGridCell object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadCell(UltraGridCell cell, XmlReader tr) {
            string s = null;
            // AllowEditing accepts No, NotSet and Yes by exact name; unknown text leaves the cell
            // unchanged.
            s = tr.GetAttribute("AllowEditing");
            if (s != null) {
                if (s == AllowEditing.No.ToString()) { cell.AllowEditing = AllowEditing.No; }
                if (s == AllowEditing.NotSet.ToString()) { cell.AllowEditing = AllowEditing.NotSet; }
                if (s == AllowEditing.Yes.ToString()) { cell.AllowEditing = AllowEditing.Yes; }
            }
            s = tr.GetAttribute("ColSpan");
            if (s != null) {
                // ColSpan and RowSpan take XML integer text through XmlConvert.ToInt32.
                cell.ColSpan = XmlConvert.ToInt32(s);
            }
            s = tr.GetAttribute("Key");
            if (s != null) {
                cell.Key = s;
            }
            s = tr.GetAttribute("RowSpan");
            if (s != null) {
                cell.RowSpan = XmlConvert.ToInt32(s);
            }
            s = tr.GetAttribute("Tag");
            if (s != null) {
                cell.Tag = s;
            }
            s = tr.GetAttribute("Text");
            if (s != null) {
                cell.Text = s;
            }
            // Attributes are read first. A self-closing Cell returns at once with the reader left
            // on it, since it has no children and no end tag; otherwise the loop reads up to the
            // closing Cell tag and applies any Style child.
            int d = tr.Depth;
            if (tr.IsEmptyElement) { return; }
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element) {
                    if (tr.Name == "Style") { ReadStyle(cell.Style, tr); }
                }
                if (tr.Depth <= d) { break; }	// "Return when Styles for a Cell are completed.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridColumnValueList object from an XmlReader object.
        /// </summary>
        /// <param name="valueList">
        /// An UltraGridColumnValueList object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadValueList(ValueList valueList, XmlReader tr) {
            string s = null;

            s = tr.GetAttribute("DataMember");
            if (s != null) {
                valueList.DataMember = s;
            }

            s = tr.GetAttribute("DisplayMember");
            if (s != null) {
                valueList.DisplayMember = s;
            }

            // DisplayStyle: DataValue or DisplayText sets that style, other text is ignored, and a
            // missing attribute resets it to NotSet.
            s = tr.GetAttribute("DisplayStyle");
            if (s != null) {
                switch (s) {
                    case "DataValue":
                        valueList.DisplayStyle = ValueListDisplayStyle.DataValue;
                        break;

                    case "DisplayText":
                        valueList.DisplayStyle = ValueListDisplayStyle.DisplayText;
                        break;

                    default:
                        break;
                }
            }
            else {
                if (valueList.DisplayStyle != ValueListDisplayStyle.NotSet) { valueList.DisplayStyle = ValueListDisplayStyle.NotSet; }
            }
            s = tr.GetAttribute("Key");
            if (s != null) {
                valueList.Key = s;
            }
            s = tr.GetAttribute("Prompt");
            if (s != null) {
                valueList.Prompt = s;
            }
            s = tr.GetAttribute("ValueMember");
            if (s != null) {
                valueList.ValueMember = s;
            }
            // d is the ValueList start tag's depth; a Style child is read through its attributes,
            // while ValueListItems is walked by the inner loop.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element) {
                    if (tr.Name == "Style") { ReadStyle(valueList.Style, tr); }
                    else if (tr.Name == "ValueListItems") {
                        ValueListItem valueListItem;
                        // d1 is the ValueListItems depth; each ValueListItem at d1 + 1 becomes an
                        // item whose DataValue, DisplayText, Key and Tag are copied from its
                        // attributes when present.
                        int d1 = tr.Depth;
                        while (tr.Read()) {
                            n = tr.NodeType;
                            if (n == XmlNodeType.Element && tr.Name == "ValueListItem") {
                                // The item starts tracking view state before it is added and
                                // before its attributes are copied, so those values are recorded
                                // as tracked changes.
                                valueListItem = new ValueListItem();
								((System.Web.UI.IStateManager)valueListItem).TrackViewState();
                                valueList.ValueListItems.Add(valueListItem);
                                s = tr.GetAttribute("DataValue");
                                if (s != null) {
                                    valueListItem.DataValue = s;
                                }
                                s = tr.GetAttribute("DisplayText");
                                if (s != null) {
                                    valueListItem.DisplayText = s;
                                }
                                s = tr.GetAttribute("Key");
                                if (s != null) {
                                    valueListItem.Key = s;
                                }
                                s = tr.GetAttribute("Tag");
                                if (s != null) {
                                    valueListItem.Tag = s;
                                }
                            }
                            if (tr.Depth <= d1) { return; }	// "Return when no more Styles for a ValueList/ValueListItem.
                        }
                    }
                }
                if (tr.Depth <= d) { break; }	// "Return when no more Styles or ValueLists for a Column.
            }
        }

        /// <summary>
        /// Reads attributes into a UltraGridColumnValidators object from an XmlReader object.
        /// </summary>
        /// <param name="validators">
        /// An UltraGridColumnValidators object.
        /// </param>
        /// <param name="tr">
        /// An XmlReader object.
        /// </param>
        private void ReadValidators(ValidatorItemsCollection validators, XmlReader tr) {
            string s = null;
			ValidatorItem validatorItem;
            // d is the Validators start tag's depth; each ValidatorItem child becomes a tracked
            // item that is added before its Value is set, and the loop stops at the closing
            // Validators tag.
            int d = tr.Depth;
            while (tr.Read()) {
                XmlNodeType n = tr.NodeType;
                if (n == XmlNodeType.Element && tr.Name == "ValidatorItem") {
                    validatorItem = new ValidatorItem();
					((System.Web.UI.IStateManager)validatorItem).TrackViewState();
                    validators.Add(validatorItem);
                    // Only the Value attribute is read from each validator item, and its text is
                    // stored unchanged.
                    s = tr.GetAttribute("Value");
                    if (s != null) {
                        validatorItem.Value = s;
                    }
                }
                if (tr.Depth <= d) { break; }	// "Return when no more ValidatorItem for a UltraGridColumnValidators.
            }
        }
    }
}
