using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RequiredFieldValidator = System.Web.UI.WebControls.RequiredFieldValidator;
using Unit = System.Web.UI.WebControls.Unit;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;
using Grid = Infragistics.WebUI.UltraWebGrid.UltraWebGrid;

namespace UltraWebGrid.Tests
{
	/// <summary>
	/// The grid in the designer: its design-time HTML and its property editors, run on the stand-in host (DesignerHost).
	/// </summary>
	public class DesignTests
	{
		static string Cells(string html)
		{
			string text = "";
			foreach (Match m in Regex.Matches(html, "<nobr>([^<]*)</nobr>"))
				text += m.Groups[1].Value + "|";
			return text;
		}

		static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && (text == null || c.Text == text || c.Name == text))
					return (T)c;
				T found = Find<T>(c, text);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void EmptyGridShowsStyledSampleRowsAndColumnsAndIsLeftEmpty()
		{
			Grid grid = new Grid("G");
			DesignerHost host = DesignerHost.OnSurface(grid);
			string html = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			Assert.Equal("Column0|Column1|Column2|" + string.Concat(Enumerable.Repeat("abc|abc|abc|", 5)), Cells(html));
			Assert.Contains("id='G_main'", html);
			Assert.Contains("width:325px;height:200px; font-family:Verdana;", html);
			Assert.Equal(1, host.Changes);
			Assert.Empty(grid.Rows);
			Assert.Empty(grid.Columns);
			Assert.Equal(html, ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml());
			Assert.Equal(1, host.Changes);
		}

		[Fact]
		public void GridWithColumnsShowsThemWithSampleValuesByType()
		{
			Grid grid = new Grid("G");
			DesignerHost host = DesignerHost.OnSurface(grid);
			grid.Width = Unit.Pixel(500);
			foreach (string name in new string[] { "Name", "City", "Country", "Count" })
			{
				UltraGridColumn column = new UltraGridColumn();
				column.Key = column.HeaderText = name;
				grid.Columns.Add(column);
			}
			grid.Columns[3].DataType = "System.Int32";
			string html = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			Assert.Equal("Name|City|Country|Count|" + string.Concat(Enumerable.Repeat("abc|abc|abc|0|", 5)), Cells(html));
			Assert.Contains("width:500px;", html);
			Assert.Empty(grid.Rows);
			Assert.Equal(4, grid.Columns.Count);
		}

		[Theory]
		[InlineData("en-US", "MM/dd/yyyy hh:mm tt", "$ ###,###,##0.00")]
		[InlineData("de-DE", "dd.MM.yyyy HH:mm", "€ ###,###,##0.00")]
		public void MaskEditorListsTheMasksAndSetsTheChosenOneForTheCulture(string culture, string dateTime, string currency)
		{
			Grid grid = new Grid("G");
			UltraGridColumn column = new UltraGridColumn();
			grid.Columns.Add(column);
			DesignerHost host = new DesignerHost(column, "Format");
			host.Edit(culture, delegate(Form dropDown)
			{
				ListBox list = Find<ListBox>(dropDown, null);
				Assert.Equal(new object[] { "Currency", "Date", "DateTime", "Integer", "Double", "Time" }, list.Items.Cast<object>().ToArray());
				Assert.Null(list.SelectedItem);
				list.SelectedItem = "DateTime";
			});
			Assert.Equal(dateTime, column.Format);
			host.Edit(culture, delegate(Form dropDown)
			{
				ListBox list = Find<ListBox>(dropDown, null);
				Assert.Equal("DateTime", list.SelectedItem);
				list.SelectedItem = "Currency";
			});
			Assert.Equal(currency, column.Format);
		}

		[Fact]
		public void ColumnsEditorAddsAColumnThroughTheColumnsForm()
		{
			Grid grid = new Grid("G");
			DesignerHost host = new DesignerHost(grid, "Columns");
			host.Edit("en-US", delegate(Form form)
			{
				Assert.Equal("Columns", form.Text);
				Find<Button>(form, "Add").PerformClick();
				Assert.Single(Find<ListBox>(form, null).Items);
				Set(form, "Key", "Country");
				Set(form, "DataType", "System.Int16");
				Find<Button>(form, "OK").PerformClick();
			});
			Assert.Single(grid.Columns);
			Assert.Same(grid.Bands[0], grid.Columns[0].Band);
			Assert.Equal("Country", grid.Columns[0].Key);
			Assert.Equal("System.Int16", grid.Columns[0].DataType);
			Assert.Equal(1, host.Changes);
			// the bands form keeps an added band's settings on OK, and Cancel removes what it added
			DesignerHost bands = new DesignerHost(grid, "Bands");
			bands.Edit("en-US", delegate(Form form)
			{
				Find<Button>(form, "Add").PerformClick();
				Set(form, "Key", "Lines");
				Find<Button>(form, "OK").PerformClick();
			});
			Assert.Equal("Lines", grid.Bands[1].Key);
			bands.Edit("en-US", delegate(Form form)
			{
				Find<Button>(form, "Add").PerformClick();
				Find<Button>(form, "Cancel").PerformClick();
			});
			Assert.Equal(2, grid.Bands.Count);
			host.Edit("en-US", delegate(Form form)
			{
				Find<Button>(form, "Add").PerformClick();
				Find<Button>(form, "Cancel").PerformClick();
			});
			Assert.Single(grid.Columns);
		}

		// sets a property of the item selected in a collection form, as its property grid does
		static void Set(Form form, string property, object value)
		{
			object item = Find<PropertyGrid>(form, null).SelectedObject;
			System.ComponentModel.TypeDescriptor.GetProperties(item)[property].SetValue(item, value);
		}

		[Fact]
		public void ValidatorsEditorAddsAValidatorOfThePageToTheColumn()
		{
			Grid grid = new Grid("G");
			DesignerHost.OnSurface(grid);
			foreach (string id in new string[] { "v1", "v2" })
			{
				RequiredFieldValidator validator = new RequiredFieldValidator();
				validator.ID = id;
				grid.Page.Validators.Add(validator);
			}
			UltraGridColumn column = new UltraGridColumn();
			grid.Columns.Add(column);
			column.Validators.Add(new ValidatorItem("v1"));
			DesignerHost host = new DesignerHost(column, "Validators");
			host.Edit("en-US", delegate(Form form)
			{
				ListBox available = Find<ListBox>(form, "AvailValsList");
				Assert.Equal(new object[] { "v2" }, available.Items.Cast<object>().ToArray());
				available.SelectedItem = "v2";
				Find<Button>(form, ">").PerformClick();
				Find<Button>(form, "OK").PerformClick();
			});
			Assert.Equal("v1 v2", string.Join(" ", column.Validators.Cast<object>()));
			Assert.Equal(1, host.Changes);
		}
	}
}
