/*
 * Serializes a grid layout object and its bands, columns, rows and cells into a nested XML
 * document through an XmlTextWriter, and separately offers a save-file dialog for choosing where
 * such a layout file goes. SaveLayout opens the document and SaveLayoutData fills one UltraWebGrid
 * element whose DisplayLayout child holds everything else, with four flags selecting behaviors,
 * styles, bands with columns, and row data. Nearly every property is compared against a fixed
 * value and written only when it differs, so an absent attribute means the property held that
 * compared value. The private helpers each emit one element or one group of attributes, recursing
 * from bands to columns and from rows to child rows and cells. Two fields set by the internal
 * SaveLayout overload change how rows and cells are written.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Shared; 
using System.Data;
namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Stateless apart from the two fields below, so one instance can be reused, but the fields
	/// keep whatever the last internal SaveLayout call stored.
	/// </summary>
	public class XmlWrite
	{
		/// <summary>
		/// When true, WriteRow adds a positional "i" attribute to each row and WriteCell adds one
		/// to each cell and leaves out the cell Key; only the internal SaveLayout overload sets it.
		/// </summary>
		private bool xmlRender = false;
		/// <summary>
		/// Layout last passed to the internal SaveLayout overload; WriteRow reads it only on the
		/// xmlRender path, to reach the grid's starting row offset.
		/// </summary>
		private UltraGridLayout lo = null;
		public XmlWrite()
		{
		}

		/// <summary>
		/// Returns a filename from a SaveDialog
		/// </summary>
		public string GetFilename()
		{
			// Declared here and created after the install directory lookup, so a failed registry
			// lookup returns before any dialog exists.
			System.Windows.Forms.SaveFileDialog dlgSaveLayout;
			// Opened read-only; its default value is expected to hold the directory under which
			// the Layouts folder is looked for.
			Microsoft.Win32.RegistryKey rkITifgnawebgrid = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Infragistics.UltraWebGrid.NET\\Version3\\InstallDir");
			// A missing key is created and then reopened, so a first run on a machine without it
			// can still reach the dialog.
			if( rkITifgnawebgrid == null )
			{
				Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("Infragistics.UltraWebGrid.NET\\Version3\\InstallDir");
				rkITifgnawebgrid = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Infragistics.UltraWebGrid.NET\\Version3\\InstallDir");
				// If the key still cannot be opened after creation, the method gives up and
				// returns null without showing a dialog, the same result a cancelled dialog gives.
				if( rkITifgnawebgrid == null )
				{
					return null;
				}
			}
			// GetValue(null) reads the key's unnamed default value; if it is absent the string is
			// null and the concatenation below gives just "Layouts", a path relative to the
			// current directory.
			string sInstallDir = (string)rkITifgnawebgrid.GetValue( null );			
			// Saved before the dialog opens so it can be restored afterwards, because a file
			// dialog can change the process's current directory while the user browses.
			string sCurrentDirectory = System.IO.Directory.GetCurrentDirectory();
			string sFilename = null;
			// Use SaveDialog to pick the layout file
			dlgSaveLayout = new System.Windows.Forms.SaveFileDialog();
			dlgSaveLayout.DefaultExt = "xml";
			dlgSaveLayout.Filter = "Xml Files (*.xml)|*.xml";
			dlgSaveLayout.OverwritePrompt = true;
			dlgSaveLayout.Title = SR.GetString("SaveLayoutDlgTitle");
			dlgSaveLayout.FileName = "";
			// Plain concatenation with no separator, so the stored install directory has to end in
			// a path separator; for example a value ending in "\" followed by "Layouts" gives that
			// folder's Layouts subfolder.
			string sOptionsDir = sInstallDir+"Layouts";
			dlgSaveLayout.InitialDirectory = sOptionsDir;
			// ShowDialog blocks until the user closes the dialog; any result other than OK leaves
			// sFilename null.
			if(dlgSaveLayout.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				sFilename = dlgSaveLayout.FileName;
			}
			// Restores the directory saved above so relative paths used elsewhere in the process
			// resolve as they did before the dialog was shown.
			System.IO.Directory.SetCurrentDirectory(sCurrentDirectory); 
			// Null means the user cancelled or the registry key could not be opened; otherwise the
			// full path the user confirmed, after any overwrite prompt.
			return sFilename;
		}
		#region Rendering XML to XmlWriter
		/// <summary>
		/// Internal entry point that stores the layout and render flag in fields for WriteRow and
		/// WriteCell before delegating; the public overload leaves both fields as they were.
		/// </summary>
		internal virtual void SaveLayout( UltraGridLayout lo, System.Xml.XmlTextWriter tw, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData, bool xmlRender )
		{
			// Must be assigned before the delegated call, because the row and cell writers read
			// these fields during it.
			this.xmlRender = xmlRender;
			this.lo = lo;
			SaveLayout( lo, tw, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData );
		}
		/// <summary>
		/// Writes a complete standalone document: formatting settings, XML declaration, layout
		/// content, then end of document.
		/// </summary>
		public virtual void SaveLayout( UltraGridLayout lo, System.Xml.XmlTextWriter tw, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
		{
			// Indented output with three spaces per nesting level; this only affects whitespace,
			// not the element structure.
			tw.Formatting = Formatting.Indented;
			tw.Indentation = 3;
			// Writes the XML declaration; it has to come before any element, so SaveLayoutData is
			// called only after it.
			tw.WriteStartDocument();
			SaveLayoutData( lo, tw, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData );
			// WriteEndDocument closes any elements still open, although SaveLayoutData already
			// closes both of its own.
			tw.WriteEndDocument();
		}
		/// <summary>
		/// Callable directly to append the layout to a writer that already has a declaration or
		/// enclosing elements, since it writes no declaration of its own. Attributes of
		/// DisplayLayout must all come before its first child element, because the writer rejects
		/// attributes once element content has begun; that is why the behavior and style attributes
		/// are written before the Pager and other child elements.
		/// </summary>
		public virtual void SaveLayoutData( UltraGridLayout lo, System.Xml.XmlTextWriter tw, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
		{
			// Root element; it stays open until the second WriteEndElement at the end of this
			// method.
			tw.WriteStartElement("UltraWebGrid");
			
			// DisplayLayout stays open across all the sections below, so Pager, the style
			// elements, Bands and Rows all become its children.
			tw.WriteStartElement("DisplayLayout");

			// Behavior attributes: each enum or flag is compared with a fixed value and written
			// with its ToString name only when different.
			if( bWriteBehaviors )
			{
				// Writing DisplayLayout attribute(s).
				if( lo.SelectTypeCellDefault != SelectType.None )
					tw.WriteAttributeString("SelectTypeCellDefault", lo.SelectTypeCellDefault.ToString() );
				if( lo.SelectTypeRowDefault != SelectType.None )
					tw.WriteAttributeString("SelectTypeRowDefault", lo.SelectTypeRowDefault.ToString() );
				if( lo.SelectTypeColDefault != SelectType.None )
					tw.WriteAttributeString("SelectTypeColDefault", lo.SelectTypeColDefault.ToString() );
				if( lo.AllowAddNewDefault != AllowAddNew.No )
					tw.WriteAttributeString("AllowAddNewDefault", lo.AllowAddNewDefault.ToString() );
				if( lo.AllowColSizingDefault != AllowSizing.Fixed )
					tw.WriteAttributeString("AllowColSizingDefault", lo.AllowColSizingDefault.ToString() );
				if( lo.AllowColumnMovingDefault != AllowColumnMoving.None )
					tw.WriteAttributeString("AllowColumnMovingDefault", lo.AllowColumnMovingDefault.ToString() );
				if( lo.AllowDeleteDefault != AllowDelete.No )
					tw.WriteAttributeString("AllowDeleteDefault", lo.AllowDeleteDefault.ToString() );
				if( lo.AllowSortingDefault != AllowSorting.No )
					tw.WriteAttributeString("AllowSortingDefault", lo.AllowSortingDefault.ToString() );
				if( lo.AllowUpdateDefault != AllowUpdate.No )
					tw.WriteAttributeString("AllowUpdateDefault", lo.AllowUpdateDefault.ToString() );
				// Written only when false, and then lowercased to "false" to match the lowercase
				// boolean form used by most attributes here.
				if( lo.AutoGenerateColumns != true )
					tw.WriteAttributeString("AutoGenerateColumns", lo.AutoGenerateColumns.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
				if( lo.BorderCollapseDefault != BorderCollapse.Collapse )
					tw.WriteAttributeString("BorderCollapseDefault", lo.BorderCollapseDefault.ToString() );
				if( lo.CellClickActionDefault != CellClickAction.CellSelect )
					tw.WriteAttributeString("CellClickActionDefault", lo.CellClickActionDefault.ToString() );
				if( lo.ColFootersVisibleDefault != ShowMarginInfo.No )
					tw.WriteAttributeString("ColFootersVisibleDefault", lo.ColFootersVisibleDefault.ToString() );
				if( lo.ColHeadersVisibleDefault != ShowMarginInfo.Yes )
					tw.WriteAttributeString("ColHeadersVisibleDefault", lo.ColHeadersVisibleDefault.ToString() );
				if( lo.CompactRendering != true )
					tw.WriteAttributeString("CompactRendering", lo.CompactRendering.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
				// Reversed test compared with the others: written only when true, giving "true".
				if (lo.EnableInternalRowsManagement)
					tw.WriteAttributeString("EnableInternalRowsManagement", lo.EnableInternalRowsManagement.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
				if( lo.ExpandableDefault != Expandable.Yes )
					tw.WriteAttributeString("ExpandableDefault", lo.ExpandableDefault.ToString() );
				if( lo.HeaderClickActionDefault != HeaderClickAction.Select )
					tw.WriteAttributeString("HeaderClickActionDefault", lo.HeaderClickActionDefault.ToString() );
				// Both script paths are compared as exact strings, so any difference in spelling
				// or letter case makes the attribute appear.
				if( lo.JavaScriptFileName != "/ig_common/20043/scripts/ig_WebGrid.js" )
					tw.WriteAttributeString("JavaScriptFileName", lo.JavaScriptFileName );
				if( lo.JavaScriptFileNameCommon != "/ig_common/20043/Scripts/ig_csom.js" )
					tw.WriteAttributeString("JavaScriptFileNameCommon", lo.JavaScriptFileNameCommon );
				if( lo.LoadOnDemand != LoadOnDemand.NotSet )
					tw.WriteAttributeString("LoadOnDemand", lo.LoadOnDemand.ToString() );
				if( lo.MergeStyles != true )
					tw.WriteAttributeString("MergeStyles", lo.MergeStyles.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
				if( lo.ReadOnly != Infragistics.WebUI.UltraWebGrid.ReadOnly.NotSet )
					tw.WriteAttributeString("ReadOnly", lo.ReadOnly.ToString() );
				if( lo.RowSelectorsDefault != RowSelectors.Yes )
					tw.WriteAttributeString("RowSelectorsDefault", lo.RowSelectorsDefault.ToString() );
				if( lo.RowSizingDefault != AllowSizing.Fixed )
					tw.WriteAttributeString("RowSizingDefault", lo.RowSizingDefault.ToString() );
				if( lo.ScrollBar != ScrollBar.Auto )
					tw.WriteAttributeString("ScrollBar", lo.ScrollBar.ToString() );
				if( lo.StationaryMargins != StationaryMargins.No )
					tw.WriteAttributeString("StationaryMargins", lo.StationaryMargins.ToString() );
				// Version is written whenever it is non-null, with no default comparison.
				if( lo.Version != null )
					tw.WriteAttributeString("Version", lo.Version.ToString() );
				if( lo.ViewType != ViewType.Flat )
					tw.WriteAttributeString("ViewType", lo.ViewType.ToString() );
			}
			
			

			// Style section: first the remaining DisplayLayout attributes, then the child
			// elements, keeping the attributes-before-content order the writer requires.
			if( bWriteStyles )
			{
				// Writing DisplayLayout attribute(s).
				if( lo.TableLayout != TableLayout.Auto )
					tw.WriteAttributeString("TableLayout", lo.TableLayout.ToString() );
				// Unit values are compared by value; for example a width of Unit.Pixel(100) is
				// skipped, while Unit.Pixel(120) is written via ToString as "120px".
				if( lo.ColWidthDefault != Unit.Pixel( 100 ) )
					tw.WriteAttributeString("ColWidthDefault", lo.ColWidthDefault.ToString() );
				if( lo.RowHeightDefault != Unit.Empty )
					tw.WriteAttributeString("RowHeightDefault", lo.RowHeightDefault.ToString() );
				// Null and empty text are both treated as unset.
				if( lo.NullTextDefault != null && lo.NullTextDefault.Length > 0 )
					tw.WriteAttributeString("NullTextDefault", lo.NullTextDefault.ToString() );
				if( lo.CellPaddingDefault != 0 )
					tw.WriteAttributeString("CellPaddingDefault", lo.CellPaddingDefault.ToString() );
				if( lo.CellSpacingDefault != 0 )
					tw.WriteAttributeString("CellSpacingDefault", lo.CellSpacingDefault.ToString() );
				if( lo.IndentationDefault != 22 )
					tw.WriteAttributeString("IndentationDefault", lo.IndentationDefault.ToString() );
				if( lo.GroupByRowDescriptionMaskDefault != "[caption] : [value] ([count])" )
					tw.WriteAttributeString("GroupByRowDescriptionMaskDefault", lo.GroupByRowDescriptionMaskDefault );
				if( lo.GridLinesDefault != UltraGridLines.Both )
					tw.WriteAttributeString("GridLinesDefault", lo.GridLinesDefault.ToString() );
				
				
				// Creating Pager element.
				if( lo.Pager.AllowPaging )
				{
					// The Pager element is written only when paging is allowed, so WritePager
					// always sees AllowPaging true here and always emits AllowPaging="true".
					tw.WriteStartElement("Pager");
					WritePager(lo.Pager,tw);
					// The nested Style element must follow WritePager, because WritePager adds
					// attributes to the open Pager element and they cannot come after a child
					// element.
					if( lo.Pager.HasStyle && ! lo.Pager.Style.IsEmpty() )
					{
						tw.WriteStartElement("Style");
						WriteStyle( lo.Pager.Style,tw);
						tw.WriteEndElement();
					}
					tw.WriteEndElement();
				}

				// Creating AddNewBox element.
				if( lo.HasAddNewBox )
				{
					// Same pattern as Pager: the caller opens the element, the helper writes
					// attributes and its own children, then an optional Style child is added
					// before closing.
					tw.WriteStartElement("AddNewBox");
					WriteAddNewBox(lo.AddNewBox,tw);
					if( lo.AddNewBox.HasStyle && ! lo.AddNewBox.Style.IsEmpty() )
					{
						tw.WriteStartElement("Style");
						WriteStyle( lo.AddNewBox.Style,tw);
						tw.WriteEndElement();
					}
					tw.WriteEndElement();
				}

				// Creating GroupByBox element.
				if( lo.GroupByBox != null )
				{
					// Entered whenever GroupByBox is non-null, unlike Pager and AddNewBox, which
					// are gated by flags.
					tw.WriteStartElement("GroupByBox");
					WriteGroupByBox(lo.GroupByBox,tw);
					if( lo.GroupByBox.HasStyle && ! lo.GroupByBox.Style.IsEmpty() )
					{
						tw.WriteStartElement("Style");
						WriteStyle( lo.GroupByBox.Style,tw);
						tw.WriteEndElement();
					}
					tw.WriteEndElement();
				}

				// Creating ActivationObject element.
				if( lo.HasActivationObject )
				{
					// Unlike the other helpers, WriteActivationObject opens and closes its own
					// ActivationObject element.
					WriteActivationObject(lo.ActivationObject,tw);
				}

				// Creating FrameStyle element.
				if( lo.HasFrameStyle && ! lo.FrameStyle.IsEmpty() )
				{
					tw.WriteStartElement("FrameStyle");
					WriteStyle( lo.FrameStyle,tw);
					tw.WriteEndElement();
				}

				// Creating row styles elements.
				if( lo.HasRowAlternateStyleDefault && ! lo.RowAlternateStyleDefault.IsEmpty() )
				{
					// Each default style is written as its own element only when the layout
					// reports that it has one and the style is not empty, so untouched defaults
					// leave no element at all.
					tw.WriteStartElement("RowAlternateStyleDefault");
					WriteStyle( lo.RowAlternateStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasRowExpAreaStyleDefault && ! lo.RowExpAreaStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("RowExpAreaStyleDefault");
					WriteStyle( lo.RowExpAreaStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasEditCellStyleDefault && ! lo.EditCellStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("EditCellStyleDefault");
					WriteStyle( lo.EditCellStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasHeaderStyleDefault && ! lo.HeaderStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("HeaderStyleDefault");
					WriteStyle( lo.HeaderStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasSelectedHeaderStyleDefault && ! lo.SelectedHeaderStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("SelectedHeaderStyleDefault");
					WriteStyle( lo.SelectedHeaderStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasSelectedRowStyleDefault && ! lo.SelectedRowStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("SelectedRowStyleDefault");
					WriteStyle( lo.SelectedRowStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasFooterStyleDefault && ! lo.FooterStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("FooterStyleDefault");
					WriteStyle( lo.FooterStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasRowSelectorStyleDefault && ! lo.RowSelectorStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("RowSelectorStyleDefault");
					WriteStyle( lo.RowSelectorStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasRowStyleDefault && ! lo.RowStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("RowStyleDefault");
					WriteStyle( lo.RowStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasGroupByRowStyleDefault && ! lo.GroupByRowStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("GroupByRowStyleDefault");
					WriteStyle( lo.GroupByRowStyleDefault,tw);
					tw.WriteEndElement();
				}
				if( lo.HasSelectedGroupByRowStyleDefault && ! lo.SelectedGroupByRowStyleDefault.IsEmpty() )
				{
					tw.WriteStartElement("SelectedGroupByRowStyleDefault");
					WriteStyle( lo.SelectedGroupByRowStyleDefault,tw);
					tw.WriteEndElement();
				}

				// Creating ImageUrls element.
				if( lo.HasImageUrls )
				{
					// ImageUrls is entered whenever HasImageUrls is true; WriteImageUrls may still
					// add no attributes, which leaves an empty ImageUrls element.
					tw.WriteStartElement("ImageUrls");
					WriteImageUrls( lo.ImageUrls,tw);
					tw.WriteEndElement();
				}
			}

			// Creating Bands element
			if( bWriteColumns )
			{
				// A Bands element is written whenever bWriteColumns is set, even if the layout has
				// no bands; it then holds no Band children.
				tw.WriteStartElement("Bands");

				// Adding each band
				for( int i = 0; i < lo.Bands.Count; i++ )
				{
					// Bands are written in collection order, each as a Band element carrying its
					// own Columns.
					WriteBand(lo.Bands[i],tw);
				}
				
				tw.WriteEndElement();
			}

			// Creating Rows element
			if( bWriteData )
			{
				// The Rows section begins with FooterText elements for the top-level rows
				// collection, then one entry per row.
				tw.WriteStartElement("Rows");
				// Loops over the column count of the band that owns the top-level rows, asking the
				// rows collection for each column's footer text.
				for( int i = 0; i < lo.Rows.Band.Columns.Count; i++ )
				{
					// Only non-empty footer text produces an element; for example, with three
					// columns where only column 1 has text, a single FooterText with ColumnNo="1"
					// is written.
					string str = lo.Rows.GetFooterText(i);
					if( str != null && str.Length > 0 )
					{
						tw.WriteStartElement("FooterText");
						// ColumnNo is the zero-based column position within the band, not a column
						// key.
						tw.WriteAttributeString( "ColumnNo", i.ToString() );
						tw.WriteAttributeString( "Text", str );
						tw.WriteEndElement();
					}
				}
				// Adding each row
				int nCountRow = lo.Rows.Count;
				// The count is read once before the loop; WriteRow may write several entries for
				// one group-by row, or none for an empty one.
				for( int k = 0; k < nCountRow; k++ )
				{
					WriteRow(lo.Rows[k],tw);
				}
				tw.WriteEndElement();
			}

			
			// The first call closes DisplayLayout and the second closes the UltraWebGrid root.
			tw.WriteEndElement();
			tw.WriteEndElement();			
		}

		/// <summary>
		/// Adds attributes to the AddNewBox element the caller opened, then possibly a ButtonStyle
		/// child; the attributes come first because they cannot follow a child element.
		/// </summary>
		private void WriteAddNewBox( AddNewBox addNewBox, XmlWriter tw )
		{
			// Written only when false, as "false".
			if( addNewBox.Hidden != true )
				tw.WriteAttributeString("Hidden", addNewBox.Hidden.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			// Colors are written as the signed integer from ToArgb; for example an opaque pure
			// red, 0xFFFF0000, becomes "-65536".
			if( addNewBox.ButtonConnectorColor != Color.Empty )
				tw.WriteAttributeString("ButtonConnectorColor", addNewBox.ButtonConnectorColor.ToArgb().ToString() );
			if( addNewBox.ButtonConnectorStyle != BorderStyle.NotSet )
				tw.WriteAttributeString("ButtonConnectorStyle", addNewBox.ButtonConnectorStyle.ToString() );
			if( addNewBox.Location != BoxLocation.Bottom )
				tw.WriteAttributeString("Location", addNewBox.Location.ToString() );
			if( addNewBox.Prompt != "Add..." )
				tw.WriteAttributeString("Prompt", addNewBox.Prompt );
			// ButtonStyle is written whenever the box has one, without the IsEmpty check used
			// elsewhere, so an empty style still produces an empty element.
			if( addNewBox.HasButtonStyle )
			{
				tw.WriteStartElement("ButtonStyle");
				WriteStyle( addNewBox.ButtonStyle, tw );
				tw.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Same structure as WriteAddNewBox, with a BandLabelStyle child instead of a ButtonStyle.
		/// </summary>
		private void WriteGroupByBox( GroupByBox groupByBox, XmlWriter tw )
		{
			if( groupByBox.ButtonConnectorColor != Color.Empty )
				tw.WriteAttributeString("ButtonConnectorColor", groupByBox.ButtonConnectorColor.ToArgb().ToString() );
			if( groupByBox.ButtonConnectorStyle != BorderStyle.NotSet )
				tw.WriteAttributeString("ButtonConnectorStyle", groupByBox.ButtonConnectorStyle.ToString() );
			if( groupByBox.Location != BoxLocation.Bottom )
				tw.WriteAttributeString("Location", groupByBox.Location.ToString() );
			// The prompt is compared with the exact default sentence, so any change in wording or
			// letter case causes it to be written.
			if( groupByBox.Prompt != "Drag a column header here to group by that column" )
				tw.WriteAttributeString("Prompt", groupByBox.Prompt );
			if( groupByBox.HasBandLabelStyle )
			{
				tw.WriteStartElement("BandLabelStyle");
				WriteStyle( groupByBox.BandLabelStyle, tw );
				tw.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Opens and closes its own element, so the caller must not wrap it in one.
		/// </summary>
		private void WriteActivationObject( ActivationObject ao, XmlWriter tw )
		{
			tw.WriteStartElement("ActivationObject");
			// Written only when true, using bool.ToString, which gives "True" rather than the
			// lowercase form used by most other booleans here.
			if( ao.AllowActivation != false )
				tw.WriteAttributeString("AllowActivation", ao.AllowActivation.ToString() );
			if( ao.BorderColor != Color.Empty )
				tw.WriteAttributeString("BorderColor", ao.BorderColor.ToArgb().ToString() );
			if( ao.BorderStyle != BorderStyle.Solid )
				tw.WriteAttributeString("BorderStyle", ao.BorderStyle.ToString() );
			if( ao.BorderWidth != 0 )
				tw.WriteAttributeString("BorderWidth", ao.BorderWidth.ToString() );
			tw.WriteEndElement();
		}
		
		/// <summary>
		/// Adds attributes to the Pager element the caller opened; each value is compared with a
		/// fixed number or string.
		/// </summary>
		private void WritePager( Pager pager, XmlWriter tw )
		{
			if( pager.AllowPaging )
				tw.WriteAttributeString("AllowPaging", pager.AllowPaging.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			// A page size of 8 and a current page or page count of 1 are skipped; for example,
			// PageSize 20 gives PageSize="20".
			if( pager.PageSize != 8 )
				tw.WriteAttributeString("PageSize", pager.PageSize.ToString() );
			if( pager.CurrentPageIndex != 1 )
				tw.WriteAttributeString("CurrentPageIndex", pager.CurrentPageIndex.ToString() );
			if( pager.PageCount != 1 )
				tw.WriteAttributeString("PageCount", pager.PageCount.ToString() );
			if( pager.AllowCustomPaging )
				tw.WriteAttributeString("AllowCustomPaging", pager.AllowCustomPaging.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( pager.StyleMode != PagerStyleMode.Numeric )
				tw.WriteAttributeString("StyleMode", pager.StyleMode.ToString() );
			if( pager.PagerAppearance != PagerAppearance.Bottom )
				tw.WriteAttributeString("PagerAppearance", pager.PagerAppearance.ToString() );
			if( pager.Alignment != PagerAlignment.Right ) 
				tw.WriteAttributeString("Alignment", pager.Alignment.ToString() );
			if( pager.PrevText != "Prev" )
				tw.WriteAttributeString("PrevText", pager.PrevText );
			if( pager.NextText != "Next" )
				tw.WriteAttributeString("NextText", pager.NextText );
		}

		/// <summary>
		/// Adds attributes to whatever element the caller has just opened, then appends
		/// BorderDetails, Margin and Padding as child elements.
		/// </summary>
		private void WriteStyle( GridItemStyle style, XmlWriter tw )
		{
			// Colors compared against Color.Empty are written as ARGB integers, in the same
			// encoding as in WriteAddNewBox.
			if( style.BackColor != Color.Empty )
				tw.WriteAttributeString("BackColor", style.BackColor.ToArgb().ToString() );
			if( style.ForeColor != Color.Empty )
				tw.WriteAttributeString("ForeColor", style.ForeColor.ToArgb().ToString() );
			if( style.BorderColor != Color.Empty )
				tw.WriteAttributeString("BorderColor", style.BorderColor.ToArgb().ToString() );
			if( style.BorderStyle != BorderStyle.NotSet )
				tw.WriteAttributeString("BorderStyle", style.BorderStyle.ToString() );
			if( style.BackgroundImage != null && style.BackgroundImage.Length > 0 )
				tw.WriteAttributeString("BackgroundImage", style.BackgroundImage );
			if( style.CustomRules != null && style.CustomRules.Length > 0)
				tw.WriteAttributeString("CustomRules", style.CustomRules );
			if( style.BorderWidth != Unit.Empty )
				tw.WriteAttributeString("BorderWidth", style.BorderWidth.ToString() );
			if( style.CssClass != null && style.CssClass.Length > 0 )
				tw.WriteAttributeString("CssClass", style.CssClass );
			if( style.Height != Unit.Empty )
				tw.WriteAttributeString("Height", style.Height.ToString() );
			if( style.Width != Unit.Empty )
				tw.WriteAttributeString("Width", style.Width.ToString() );
			// Written only when true, as "true".
			if( style.Wrap )
				tw.WriteAttributeString("Wrap", style.Wrap.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( style.HorizontalAlign != HorizontalAlign.NotSet )
				tw.WriteAttributeString("HorizontalAlign", style.HorizontalAlign.ToString() );
			if( style.VerticalAlign != VerticalAlign.NotSet )
				tw.WriteAttributeString("VerticalAlign", style.VerticalAlign.ToString() );
			if( style.Cursor != Cursors.NotSet )
				tw.WriteAttributeString("Cursor", style.Cursor.ToString() );
			if( style.TextOverflow != TextOverflow.Clip )
				tw.WriteAttributeString("TextOverflow", style.TextOverflow.ToString() );
			// Font attributes such as Font-Name are placed on the same style element, so this call
			// has to stay ahead of the child elements below. It runs when there is a name, a
			// non-empty size, or any of the four style flags; Names alone does not trigger it.
			if( style.Font != null && ((style.Font.Name != null && style.Font.Name.Length > 0)||(! style.Font.Size.IsEmpty || style.Font.Bold == true || style.Font.Italic == true || style.Font.Overline == true || style.Font.Underline == true)))
				WriteFont(style.Font,tw);
			// From here on child elements are written, so no further attributes can be added to
			// the style element after this point.
			if( style.HasBorderDetails )
				WriteBorderDetails(style.BorderDetails,tw);
			if( style.HasMargin )
				WriteMargin(style.Margin,tw);
			if( style.HasPadding )
				WritePadding(style.Padding,tw);
		}
		/// <summary>
		/// Always writes a BorderDetails element once called, even if all eight values are empty,
		/// because unlike Margin and Padding it has no early return.
		/// </summary>
		private void WriteBorderDetails( Infragistics.WebUI.Shared.BorderDetails borderDetails, XmlWriter tw )
		{
			tw.WriteStartElement("BorderDetails");
			if( borderDetails.ColorTop != Color.Empty )
				tw.WriteAttributeString("ColorTop", borderDetails.ColorTop.ToArgb().ToString() );
			if( borderDetails.ColorLeft != Color.Empty )
				tw.WriteAttributeString("ColorLeft", borderDetails.ColorLeft.ToArgb().ToString() );
			if( borderDetails.ColorRight != Color.Empty )
				tw.WriteAttributeString("ColorRight", borderDetails.ColorRight.ToArgb().ToString() );
			if( borderDetails.ColorBottom != Color.Empty )
				tw.WriteAttributeString("ColorBottom", borderDetails.ColorBottom.ToArgb().ToString() );
			if( borderDetails.WidthTop != Unit.Empty )
				tw.WriteAttributeString("WidthTop", borderDetails.WidthTop.ToString() );
			if( borderDetails.WidthLeft != Unit.Empty )
				tw.WriteAttributeString("WidthLeft", borderDetails.WidthLeft.ToString() );
			if( borderDetails.WidthRight != Unit.Empty )
				tw.WriteAttributeString("WidthRight", borderDetails.WidthRight.ToString() );
			if( borderDetails.WidthBottom != Unit.Empty )
				tw.WriteAttributeString("WidthBottom", borderDetails.WidthBottom.ToString() );
			tw.WriteEndElement();
		}
		/// <summary>
		/// Writes Font-prefixed attributes onto the caller's element rather than opening one of its
		/// own.
		/// </summary>
		private void WriteFont( System.Web.UI.WebControls.FontInfo font, XmlWriter tw )
		{
			if( font.Name != null && font.Name.Length > 0 )
				tw.WriteAttributeString("Font-Name", font.Name );
			if( font.Names != null && font.Names.Length > 0 )
			{
				// Joins the font names with comma and space; for example {"Arial", "Verdana"}
				// becomes "Arial, Verdana", and a single name is written unchanged.
				System.String str = font.Names[0];
				for( int i = 1; i < font.Names.GetLength(0); i++ )
					str += ", "+font.Names[i];
				tw.WriteAttributeString("Font-Names", str );
			}
			// FontUnit(0) is the comparison value for an unset size; any other size is written
			// with FontUnit.ToString.
			if( font.Size != new FontUnit( 0 ) )
				tw.WriteAttributeString("Font-Size", font.Size.ToString() );
			// The four flags below use bool.ToString, producing "True" instead of the lowercase
			// form.
			if( font.Bold != false )
				tw.WriteAttributeString("Font-Bold", font.Bold.ToString() );
			if( font.Italic != false )
				tw.WriteAttributeString("Font-Italic", font.Italic.ToString() );
			if( font.Underline != false )
				tw.WriteAttributeString("Font-Underline", font.Underline.ToString() );
			if( font.Overline != false )
				tw.WriteAttributeString("Font-Overline", font.Overline.ToString() );
		}
		/// <summary>
		/// Returns before opening anything when all four sides are empty, so no empty Margin
		/// element is produced.
		/// </summary>
		private void WriteMargin( Infragistics.WebUI.Shared.Margin margin, XmlWriter tw )
		{
			// For example, only Top at 5px produces a Margin element whose single attribute is
			// Top="5px".
			if( margin.Top == Unit.Empty && margin.Left == Unit.Empty && margin.Right == Unit.Empty && margin.Bottom == Unit.Empty )
				return;
			tw.WriteStartElement("Margin");
			if( margin.Top != Unit.Empty )
				tw.WriteAttributeString("Top", margin.Top.ToString() );
			if( margin.Left != Unit.Empty )
				tw.WriteAttributeString("Left", margin.Left.ToString() );
			if( margin.Right != Unit.Empty )
				tw.WriteAttributeString("Right", margin.Right.ToString() );
			if( margin.Bottom != Unit.Empty )
				tw.WriteAttributeString("Bottom", margin.Bottom.ToString() );
			tw.WriteEndElement();
		}
		/// <summary>
		/// Mirrors WriteMargin for a Padding element, including the early return when every side is
		/// empty.
		/// </summary>
		private void WritePadding( Infragistics.WebUI.Shared.Padding padding, XmlWriter tw )
		{
			if( padding.Top == Unit.Empty && padding.Left == Unit.Empty && padding.Right == Unit.Empty && padding.Bottom == Unit.Empty )
				return;
			tw.WriteStartElement("Padding");
			if( padding.Top != Unit.Empty )
				tw.WriteAttributeString("Top", padding.Top.ToString() );
			if( padding.Left != Unit.Empty )
				tw.WriteAttributeString("Left", padding.Left.ToString() );
			if( padding.Right != Unit.Empty )
				tw.WriteAttributeString("Right", padding.Right.ToString() );
			if( padding.Bottom != Unit.Empty )
				tw.WriteAttributeString("Bottom", padding.Bottom.ToString() );
			tw.WriteEndElement();
		}

		/// <summary>
		/// Each image path is written only when non-null and different from its built-in file name,
		/// so it is skipped both when unset and when it equals the default.
		/// </summary>
		private void WriteImageUrls( ImageUrls imageUrls, XmlWriter tw )
		{
			if( imageUrls.BlankImage != null && imageUrls.BlankImage != "ig_tblBlank.gif" )
				tw.WriteAttributeString("BlankImage", imageUrls.BlankImage );
			if( imageUrls.CollapseImage != null && imageUrls.CollapseImage != "ig_tblMinus.gif" )
				tw.WriteAttributeString("CollapseImage", imageUrls.CollapseImage );
			if( imageUrls.CurrentEditRowImage != null && imageUrls.CurrentEditRowImage != "ig_tblTriEdit.gif" )
				tw.WriteAttributeString("CurrentEditRowImage", imageUrls.CurrentEditRowImage );
			if( imageUrls.CurrentRowImage != null && imageUrls.CurrentRowImage != "ig_tblTri.gif" )
				tw.WriteAttributeString("CurrentRowImage", imageUrls.CurrentRowImage );
			if( imageUrls.ExpandImage != null && imageUrls.ExpandImage != "ig_tblPlus.gif" )
				tw.WriteAttributeString("ExpandImage", imageUrls.ExpandImage );
			if( imageUrls.GridCornerImage != null && imageUrls.GridCornerImage != "ig_tblBlank.gif" )
				tw.WriteAttributeString("GridCornerImage", imageUrls.GridCornerImage );
			if( imageUrls.GroupByImage != null && imageUrls.GroupByImage != "ig_tblGroupBy.gif" )
				tw.WriteAttributeString("GroupByImage", imageUrls.GroupByImage );
			if( imageUrls.GroupDownArrow != null && imageUrls.GroupDownArrow != "ig_tblPimgDn.gif" )
				tw.WriteAttributeString("GroupDownArrow", imageUrls.GroupDownArrow );
			if( imageUrls.GroupUpArrow != null && imageUrls.GroupUpArrow != "ig_tblPimgUp.gif" )
				tw.WriteAttributeString("GroupUpArrow", imageUrls.GroupUpArrow );
			if( imageUrls.ImageDirectory != null && imageUrls.ImageDirectory != "/ig_Images2/" )
				tw.WriteAttributeString("ImageDirectory", imageUrls.ImageDirectory );
			if( imageUrls.NewRowImage != null && imageUrls.NewRowImage != "ig_tblNewrow.gif" )
				tw.WriteAttributeString("NewRowImage", imageUrls.NewRowImage );
			if( imageUrls.RowLabelBlankImage != null && imageUrls.RowLabelBlankImage != "ig_tblBlank.gif" )
				tw.WriteAttributeString("RowLabelBlankImage", imageUrls.RowLabelBlankImage );
			if( imageUrls.SortAscending != null && imageUrls.SortAscending != "ig_tblSortAsc.gif" )
				tw.WriteAttributeString("SortAscending", imageUrls.SortAscending );
			if( imageUrls.SortDescending != null && imageUrls.SortDescending != "ig_tblSortDesc.gif" )
				tw.WriteAttributeString("SortDescending", imageUrls.SortDescending );
			if( imageUrls.UnGroupByImage != null && imageUrls.UnGroupByImage != "ig_tblUnGroupBy.gif" )
				tw.WriteAttributeString("UnGroupByImage", imageUrls.UnGroupByImage );
		}

		/// <summary>
		/// Writes one Band element: attributes first, then style children, then a Columns element
		/// with one Column per column.
		/// </summary>
		private void WriteBand( UltraGridBand band, XmlWriter tw )
		{
			// For bands most enums are compared with NotSet rather than a concrete value, so any
			// explicit band-level setting, even one matching the layout default, is written.
			tw.WriteStartElement("Band");
			if( band.AddButtonCaption != null && band.AddButtonCaption.Length > 0 )
				tw.WriteAttributeString("AddButtonCaption", band.AddButtonCaption.ToString() );
			if( band.AddButtonToolTipText != null && band.AddButtonToolTipText.Length > 0 )
				tw.WriteAttributeString("AddButtonToolTipText", band.AddButtonToolTipText.ToString() );
			if( band.AllowAdd != AllowAddNew.NotSet )
				tw.WriteAttributeString("AllowAdd", band.AllowAdd.ToString() );
			if( band.AllowColSizing != AllowSizing.NotSet  )
				tw.WriteAttributeString("AllowColSizing", band.AllowColSizing.ToString() );
			if( band.AllowColumnMoving != AllowColumnMoving.NotSet )
				tw.WriteAttributeString("AllowColumnMoving", band.AllowColumnMoving.ToString() );
			if( band.AllowDelete != AllowDelete.NotSet )
				tw.WriteAttributeString("AllowDelete", band.AllowDelete.ToString() );
			if( band.AllowSorting != AllowSorting.NotSet )
				tw.WriteAttributeString("AllowSorting", band.AllowSorting.ToString() );
			if( band.AllowUpdate != AllowUpdate.NotSet )
				tw.WriteAttributeString("AllowUpdate", band.AllowUpdate.ToString() );
			if( band.BaseTableName != null && band.BaseTableName.Length > 0 )
				tw.WriteAttributeString("BaseTableName", band.BaseTableName.ToString() );
			if( band.BorderCollapse != BorderCollapse.NotSet )
				tw.WriteAttributeString("BorderCollapse", band.BorderCollapse.ToString() );
			if( band.CellClickAction != CellClickAction.NotSet )
				tw.WriteAttributeString("CellClickAction", band.CellClickAction.ToString() );
			if( band.CellPadding != 0 )
				tw.WriteAttributeString("CellPadding", band.CellPadding.ToString() );
			if( band.CellSpacing != 0 )
				tw.WriteAttributeString("CellSpacing", band.CellSpacing.ToString() );
			if( band.ChildBandColumn != null && band.ChildBandColumn.Length > 0 )
				tw.WriteAttributeString("ChildBandColumn", band.ChildBandColumn.ToString() );
			if( band.ColFootersVisible != ShowMarginInfo.NotSet )
				tw.WriteAttributeString("ColFootersVisible", band.ColFootersVisible.ToString() );
			if( band.ColHeadersVisible != ShowMarginInfo.NotSet )
				tw.WriteAttributeString("ColHeadersVisible", band.ColHeadersVisible.ToString() );
			if( band.CollapseImage != null && band.CollapseImage.Length > 0 )
				tw.WriteAttributeString("CollapseImage", band.CollapseImage.ToString() );
			if( band.CurrentEditRowImage != null && band.CurrentEditRowImage.Length > 0 )
				tw.WriteAttributeString("CurrentEditRowImage", band.CurrentEditRowImage.ToString() );
			if( band.CurrentRowImage != null && band.CurrentRowImage.Length > 0 )
				tw.WriteAttributeString("CurrentRowImage", band.CurrentRowImage.ToString() );
			if( band.DataKeyField != null && band.DataKeyField.Length > 0 )
				tw.WriteAttributeString("DataKeyField", band.DataKeyField.ToString() );
			if( band.DefaultColWidth != Unit.Empty )
				tw.WriteAttributeString("DefaultColWidth", band.DefaultColWidth.ToString() );
			if( band.DefaultRowHeight != Unit.Empty )
				tw.WriteAttributeString("DefaultRowHeight", band.DefaultRowHeight.ToString() );
			if( band.Expandable != Expandable.NotSet )
				tw.WriteAttributeString("Expandable", band.Expandable.ToString() );
			if( band.ExpandImage != null )
				tw.WriteAttributeString("ExpandImage", band.ExpandImage.ToString() );
			if( band.GridLines != UltraGridLines.NotSet )
				tw.WriteAttributeString("GridLines", band.GridLines.ToString() );
			if( band.HeaderClickAction != HeaderClickAction.NotSet )
				tw.WriteAttributeString("HeaderClickAction", band.HeaderClickAction.ToString() );
			if( band.Hidden != false )
				tw.WriteAttributeString("Hidden", band.Hidden.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( band.Indentation != 0 )
				tw.WriteAttributeString("Indentation", band.Indentation.ToString() );
			if( band.Key != null && band.Key.Length > 0 )
				tw.WriteAttributeString("Key", band.Key.ToString() );
			if( band.NullText != null && band.NullText.Length > 0 )
				tw.WriteAttributeString("NullText", band.NullText.ToString() );
			if( band.RowSelectors != RowSelectors.NotSet )
				tw.WriteAttributeString("RowSelectors", band.RowSelectors.ToString() );
			if( band.RowSizing != AllowSizing.NotSet )
				tw.WriteAttributeString("RowSizing", band.RowSizing.ToString() );
			if( band.SelectTypeCell != SelectType.NotSet )
				tw.WriteAttributeString("SelectTypeCell", band.SelectTypeCell.ToString() );
			if( band.SelectTypeCol != SelectType.NotSet )
				tw.WriteAttributeString("SelectTypeCol", band.SelectTypeCol.ToString() );
			if( band.SelectTypeRow != SelectType.NotSet )
				tw.WriteAttributeString("SelectTypeRow", band.SelectTypeRow.ToString() );

			// Band style children are written only when present and not empty, following the same
			// rule as the layout's default styles.
			if( band.HasEditCellStyle && ! band.EditCellStyle.IsEmpty() )
			{
				tw.WriteStartElement("EditCellStyle");
				WriteStyle( band.EditCellStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasHeaderStyle && ! band.HeaderStyle.IsEmpty() )
			{
				tw.WriteStartElement("HeaderStyle");
				WriteStyle( band.HeaderStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasFooterStyle && ! band.FooterStyle.IsEmpty() )
			{
				tw.WriteStartElement("FooterStyle");
				WriteStyle( band.FooterStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowStyle && ! band.RowStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowStyle");
				WriteStyle( band.RowStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowExpAreaStyle && ! band.RowExpAreaStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowExpAreaStyle");
				WriteStyle( band.RowExpAreaStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowAlternateStyle && ! band.RowAlternateStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowAlternateStyle");
				WriteStyle( band.RowAlternateStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowExpAreaStyle && ! band.RowExpAreaStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowExpAreaStyle");
				WriteStyle( band.RowExpAreaStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowSelectorStyle && ! band.RowSelectorStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowSelectorStyle");
				WriteStyle( band.RowSelectorStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasRowTemplateStyle && ! band.RowTemplateStyle.IsEmpty() )
			{
				tw.WriteStartElement("RowTemplateStyle");
				WriteStyle( band.RowTemplateStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasSelectedGroupByRowStyle && ! band.SelectedGroupByRowStyle.IsEmpty() )
			{
				tw.WriteStartElement("SelectedGroupByRowStyle");
				WriteStyle( band.SelectedGroupByRowStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasSelectedHeaderStyle && ! band.SelectedHeaderStyle.IsEmpty() )
			{
				tw.WriteStartElement("SelectedHeaderStyle");
				WriteStyle( band.SelectedHeaderStyle, tw );
				tw.WriteEndElement();
			}
			if( band.HasSelectedRowStyle && ! band.SelectedRowStyle.IsEmpty() )
			{
				tw.WriteStartElement("SelectedRowStyle");
				WriteStyle( band.SelectedRowStyle, tw );
				tw.WriteEndElement();
			}

			// Creating Columns element
			if( band.Columns.Count > 0 )
			{
				// The Columns element is written only when the band has at least one column, so an
				// empty band gives a Band element with no Columns child.
				tw.WriteStartElement("Columns");

				// Adding each Column
				for( int i = 0; i < band.Columns.Count; i++ )
				{
					WriteColumn(band.Columns[i],tw);
				}
				
				tw.WriteEndElement();
			}

			tw.WriteEndElement();
		}

		/// <summary>
		/// Writes one Column element with its attributes, optional style elements, and optional
		/// ValueList and Validators children, all in that order.
		/// </summary>
		private void WriteColumn( UltraGridColumn column, XmlWriter tw )
		{
			tw.WriteStartElement("Column");
			if( column.AllowGroupBy != AllowGroupBy.Yes )
				tw.WriteAttributeString("AllowGroupBy", column.AllowGroupBy.ToString() );
			if( column.AllowNull != true )
				tw.WriteAttributeString("AllowNull", column.AllowNull.ToString() );
			if( column.AllowResize != AllowSizing.NotSet )
				tw.WriteAttributeString("AllowResize", column.AllowResize.ToString() );
			if( column.AllowUpdate != AllowUpdate.NotSet )
				tw.WriteAttributeString("AllowUpdate", column.AllowUpdate.ToString() );
			if( column.BaseColumnName != null && column.BaseColumnName.Length > 0 )
				tw.WriteAttributeString("BaseColumnName", column.BaseColumnName.ToString() );
			if( column.Case != Case.Unchanged )
				tw.WriteAttributeString("Case", column.Case.ToString() );
			if( column.CellButtonDisplay != CellButtonDisplay.OnMouseEnter )
				tw.WriteAttributeString("CellButtonDisplay", column.CellButtonDisplay.ToString() );
			// Data types are stored as type name strings; "System.String" is skipped, so an absent
			// DataType attribute stands for string.
			if( column.DataType != null && column.DataType != "System.String" )
				tw.WriteAttributeString("DataType", column.DataType.ToString() );
			// Object-valued properties such as DefaultValue are written with ToString, which loses
			// the original type; a column's DataType attribute is written separately.
			if( column.DefaultValue != null )
				tw.WriteAttributeString("DefaultValue", column.DefaultValue.ToString() );
			if( column.FieldLen != 0 )
				tw.WriteAttributeString("FieldLen", column.FieldLen.ToString() );
			// Only null is skipped here, so an empty footer or header text still produces an
			// attribute with an empty value.
			if( column.FooterText != null )
				tw.WriteAttributeString("FooterText", column.FooterText.ToString() );
			if( column.FooterTotal != SummaryInfo.Text )
				tw.WriteAttributeString("FooterTotal", column.FooterTotal.ToString() );
			if( column.Format != null )
				tw.WriteAttributeString("Format", column.Format.ToString() );
			if( column.HeaderClickAction != HeaderClickAction.NotSet )
				tw.WriteAttributeString("HeaderClickAction", column.HeaderClickAction.ToString() );
			if( column.HeaderText != null )
				tw.WriteAttributeString("HeaderText", column.HeaderText.ToString() );
			if( column.Hidden != false )
				tw.WriteAttributeString("Hidden", column.Hidden.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( column.IsBound )
				tw.WriteAttributeString("IsBound", column.IsBound.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( column.Key != null )
				tw.WriteAttributeString("Key", column.Key.ToString() );
			if( column.MergeCells != false )
				tw.WriteAttributeString("MergeCells", column.MergeCells.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( column.NullText != null )
				tw.WriteAttributeString("NullText", column.NullText.ToString() );
			if( column.Selected != false )
				tw.WriteAttributeString("Selected", column.Selected.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( column.ServerOnly != false )
				tw.WriteAttributeString("ServerOnly", column.ServerOnly.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
			if( column.Type != ColumnType.NotSet )
				tw.WriteAttributeString("Type", column.Type.ToString() );
			if( column.Width != Unit.Empty )
				tw.WriteAttributeString("Width", column.Width.ToString() );
			
			// Style elements come after every attribute above, because the writer cannot add
			// attributes once a child element exists.
			if( column.HasCellButtonStyle && ! column.CellButtonStyle.IsEmpty() )
			{
				tw.WriteStartElement("CellButtonStyle");
				WriteStyle( column.CellButtonStyle, tw );
				tw.WriteEndElement();
			}
			if( column.HasCellStyle && ! column.CellStyle.IsEmpty() )
			{
				tw.WriteStartElement("CellStyle");
				WriteStyle( column.CellStyle, tw );
				tw.WriteEndElement();
			}
			if( column.HasFooterStyle && ! column.FooterStyle.IsEmpty() )
			{
				tw.WriteStartElement("FooterStyle");
				WriteStyle( column.FooterStyle, tw );
				tw.WriteEndElement();
			}
			if( column.HasHeaderStyle && ! column.HeaderStyle.IsEmpty() )
			{
				tw.WriteStartElement("HeaderStyle");
				WriteStyle( column.HeaderStyle, tw );
				tw.WriteEndElement();
			}
			if( column.HasSelectedCellStyle && ! column.SelectedCellStyle.IsEmpty() )
			{
				tw.WriteStartElement("SelectedCellStyle");
				WriteStyle( column.SelectedCellStyle, tw );
				tw.WriteEndElement();
			}
			if( column.HasSelectedHeaderStyle && ! column.SelectedHeaderStyle.IsEmpty() )
			{
				tw.WriteStartElement("SelectedHeaderStyle");
				WriteStyle( column.SelectedHeaderStyle, tw );
				tw.WriteEndElement();
			}
			// The ValueList and Validators helpers each open and close their own elements.
			if( column.HasValueList )
			{
				WriteValueList(column.ValueList,tw);
			}
			if( column.HasValidators )
			{
				WriteValidators(column.Validators,tw);
			}
			tw.WriteEndElement();
		}

		/// <summary>
		/// Recursive row writer used both for top-level rows and for child rows; internal so other
		/// code can write a single row into an existing writer.
		/// </summary>
		internal void WriteRow( UltraGridRow row, XmlWriter tw )
		{
			// Group-by rows get no element of their own: their children are written in their
			// place, so grouping is flattened out of the XML and nested groups are flattened
			// recursively.
			if( row is GroupByRow )
			{
				for( int i = 0; i < row.Rows.Count; i++ )
				{
					WriteRow(row.Rows[i],tw);
				}
			}
			else
			{
				tw.WriteStartElement("Row");
				// In render mode the row's position is emitted; top-level band rows are shifted by
				// the grid's starting row offset so the number is absolute, while child band rows
				// use their local index. For example, index 3 with an offset of 20 gives i="23" in
				// band 0, but i="3" in a child band.
				if( xmlRender )
					tw.WriteAttributeString( "i", (row.Index+(row.Band.Index == 0 ? lo.Grid.rowToStart : 0)).ToString());
				if( row.DataKey != null )
					tw.WriteAttributeString( "DataKey", row.DataKey.ToString());
				if( row.Expanded != false )
					tw.WriteAttributeString("Expanded",row.Expanded.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ) );
				if( row.Height != Unit.Empty )
					tw.WriteAttributeString("Height",row.Height.ToString());
				if( row.Hidden != false )
					tw.WriteAttributeString("Hidden",row.Hidden.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ));
				if( row.Key != null )
					tw.WriteAttributeString( "Key", row.Key.ToString());
				if( row.Selected != false )
					tw.WriteAttributeString("Selected",row.Selected.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ));
				if( row.ShowExpand != false )
					tw.WriteAttributeString("ShowExpand",row.ShowExpand.ToString().ToLower( System.Globalization.CultureInfo.CurrentCulture ));
				if( row.Sizing != AllowSizing.NotSet )
					tw.WriteAttributeString("Sizing",row.Sizing.ToString());
				if( row.Tag != null )
					tw.WriteAttributeString( "Tag", row.Tag.ToString());

				if( row.HasStyle && ! row.Style.IsEmpty() )
				{
					tw.WriteStartElement("Style");
					WriteStyle( row.Style,tw);
					tw.WriteEndElement();
				}
				if( row.HasRowSelectorStyle && ! row.RowSelectorStyle.IsEmpty() )
				{
					tw.WriteStartElement("RowSelectorStyle");
					WriteStyle( row.RowSelectorStyle,tw);
					tw.WriteEndElement();
				}

				// Cells are written in collection order inside a single Cells element, and only
				// when the row reports that it has cells.
				if( row.HasCells )
				{
					tw.WriteStartElement("Cells");
					for( int i = 0; i < row.Cells.Count; i++ )
						WriteCell( row.Cells[i], tw );
					tw.WriteEndElement();
				}
				// Child rows are nested in a Rows element inside this Row, with the same layout as
				// the top-level section: footer texts first, then the rows.
				if ( row.HasChildRows )
				{
					tw.WriteStartElement("Rows");
					// Footer texts are taken from the child rows collection and that collection's
					// own band columns, so the column numbers refer to the child band.
					for( int i = 0; i < row.Rows.Band.Columns.Count; i++ )
					{
						string str = row.Rows.GetFooterText(i);
						if( str != null && str.Length > 0 )
						{
							tw.WriteStartElement("FooterText");
							tw.WriteAttributeString( "ColumnNo", i.ToString() );
							tw.WriteAttributeString( "Text", str );
							tw.WriteEndElement();
						}
					}
					// Adding each row
					for( int k = 0; k < row.Rows.Count; k++ )
					{
						WriteRow(row.Rows[k],tw);
					}
					tw.WriteEndElement();
				}
				tw.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes one Cell element with its attributes and an optional Style child.
		/// </summary>
		private void WriteCell( UltraGridCell cell, XmlWriter tw )
		{
			tw.WriteStartElement("Cell");
			// In render mode each cell carries its column's index, so a reader can place it
			// without a key.
			if( xmlRender )
				tw.WriteAttributeString( "i", cell.Column.Index.ToString());
			if( cell.AllowEditing != Infragistics.WebUI.UltraWebGrid.AllowEditing.NotSet )
				tw.WriteAttributeString("AllowEditing",cell.AllowEditing.ToString());
			if( cell.ColSpan != 1 )
				tw.WriteAttributeString("ColSpan",cell.ColSpan.ToString());
			if( cell.RowSpan != 1 )
				tw.WriteAttributeString("RowSpan",cell.RowSpan.ToString());
			// The Key attribute is omitted in render mode, when the index attribute above
			// identifies the cell instead.
			if( cell.Key != null && !xmlRender)
				tw.WriteAttributeString( "Key", cell.Key.ToString());
			if( cell.Tag != null )
				tw.WriteAttributeString( "Tag", cell.Tag.ToString());
			if( cell.Text != null )
				tw.WriteAttributeString( "Text", cell.Text.ToString());
			if( cell.HasStyle && ! cell.Style.IsEmpty() )
			{
				tw.WriteStartElement("Style");
				WriteStyle( cell.Style,tw);
				tw.WriteEndElement();
			}
			tw.WriteEndElement();
		}

		/// <summary>
		/// Opens its own ValueList element, writes the list's attributes and optional style, then
		/// one ValueListItem per item.
		/// </summary>
		private void WriteValueList( ValueList valueList, XmlWriter tw )
		{
			tw.WriteStartElement("ValueList");
			if( valueList.DataMember != null && valueList.DataMember.Length > 0 )
				tw.WriteAttributeString("DataMember", valueList.DataMember );
			if( valueList.DisplayMember != null && valueList.DisplayMember.Length > 0 )
				tw.WriteAttributeString("DisplayMember", valueList.DisplayMember );
			if( valueList.DisplayStyle != ValueListDisplayStyle.DisplayText )
				tw.WriteAttributeString("DisplayStyle", valueList.DisplayStyle.ToString() );
			if( valueList.Key != null && valueList.Key.Length > 0 )
				tw.WriteAttributeString("Key", valueList.Key );
			if( valueList.Prompt != null && valueList.Prompt.Length > 0 )
				tw.WriteAttributeString("Prompt", valueList.Prompt );
			if( valueList.ValueMember != null && valueList.ValueMember.Length > 0 )
				tw.WriteAttributeString("ValueMember", valueList.ValueMember );
			if( valueList.HasStyle && ! valueList.Style.IsEmpty() )
			{
				tw.WriteStartElement("Style");
				WriteStyle( valueList.Style, tw );
				tw.WriteEndElement();
			}
			// The ValueListItems wrapper appears only when there is at least one item; each item's
			// DataValue and Tag are written with ToString.
			if( valueList.ValueListItems.Count > 0 )
			{
				tw.WriteStartElement("ValueListItems");
				for( int i = 0; i < valueList.ValueListItems.Count; i++ )
				{
					tw.WriteStartElement("ValueListItem");
					if( valueList.ValueListItems[i].DataValue != null )
						tw.WriteAttributeString("DataValue", valueList.ValueListItems[i].DataValue.ToString() );
					if( valueList.ValueListItems[i].DisplayText != null && valueList.ValueListItems[i].DisplayText.Length > 0 )
						tw.WriteAttributeString("DisplayText", valueList.ValueListItems[i].DisplayText );
					if( valueList.ValueListItems[i].Key != null && valueList.ValueListItems[i].Key.Length > 0 )
						tw.WriteAttributeString("Key", valueList.ValueListItems[i].Key );
					if( valueList.ValueListItems[i].Tag != null )
						tw.WriteAttributeString("Tag", valueList.ValueListItems[i].Tag.ToString() );
					tw.WriteEndElement();
				}
				tw.WriteEndElement();
			}
			tw.WriteEndElement();
		}

		/// <summary>
		/// The Validators element is written on every call, and an item whose Value is null or
		/// empty still appears as an empty ValidatorItem element.
		/// </summary>
		private void WriteValidators( ValidatorItemsCollection validators, XmlWriter tw )
		{
			tw.WriteStartElement("Validators");
			for( int i = 0; i < validators.Count; i++ )
			{
				tw.WriteStartElement("ValidatorItem");
				// Each entry is cast to ValidatorItem, so an entry of another type throws
				// InvalidCastException and stops the write partway through.
				if( ((ValidatorItem)validators[i]).Value != null && ((ValidatorItem)validators[i]).Value.Length > 0 )
					tw.WriteAttributeString("Value", ((ValidatorItem)validators[i]).Value );
				tw.WriteEndElement();
			}
			tw.WriteEndElement();

		}
		#endregion Rendering XML
	}
}
