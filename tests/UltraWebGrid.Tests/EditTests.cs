using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Cells changed, rows added and deleted through the grid's state field.</summary>
	public class EditTests
	{
		// the state field: the escaped StateChange fragment; each Value escaped once more, an empty one sent as %01
		static string State(params string[] changes)
		{
			string s = "";
			for (int i = 0; i + 2 < changes.Length; i += 3)
				s += "<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\"" + (changes[i + 2] == null ? "" : " Value=\"" + (changes[i + 2] == "" ? "%01" : Uri.EscapeDataString(changes[i + 2])) + "\"") + "></StateChange>";
			return Uri.EscapeDataString("<DisplayLayout><StateChanges>" + s + "</StateChanges></DisplayLayout>");
		}

		static Response Post(Response page, string state, params string[] fields)
		{
			string[] all = new string[fields.Length + 2];
			all[0] = "Grid";
			all[1] = state;
			fields.CopyTo(all, 2);
			return PageHost.Post(page, "Grid", "", all);
		}

		// the events the page logged
		static string Log(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Log\">(.*?)</span>").Groups[1].Value;
		}

		// the rendered cell texts of row i of band 0
		static string Row(Response page, int i)
		{
			string s = "";
			foreach (Match cell in Regex.Matches(Regex.Match(page.Html, "<tr id='Gridr_" + i + "'.*?</tr>").Value, "<nobr>(.*?)</nobr>"))
				s += (s.Length == 0 ? "" : ",") + cell.Groups[1].Value;
			return s;
		}

		[Fact]
		public void ChangedCellRaisesTheUpdateEventsInOrderAndCancelRestores()
		{
			Response page = PageHost.Get("Edit.aspx");
			string state = State("ChangedCells", "4_1", "New Name");
			Response after = Post(page, state);
			Assert.Equal("UpdateCell: CompanyName Company 5 > New Name|UpdateCellBatch: CompanyName Company 5 > New Name|"
				+ "UpdateRow: 4 ,Company 5, > 5,New Name,City 5|UpdateRowBatch: 4 ,Company 5, > 5,New Name,City 5|UpdateGrid: 10|", Log(after));
			Assert.Equal("5,New Name,City 5", Row(after, 4));

			Response cancelled = Post(page, state, "cancel", "UpdateRow");
			Assert.EndsWith("|UpdateRow: 4 ,Company 5, > 5,New Name,City 5|UpdateGrid: 10|", Log(cancelled));
			Assert.Equal("5,Company 5,City 5", Row(cancelled, 4));
		}

		[Fact]
		public void AddedRowGetsDefaultsAndItsCellsAndCancelRemovesIt()
		{
			Response page = PageHost.Get("Edit.aspx");
			string state = State("AddedRows", "10", null, "ChangedCells", "10_0", "11", "ChangedCells", "10_1", "New Co");
			Response after = Post(page, state);
			Assert.Equal("AddRow: 10 11,New Co,Nowhere|AddRowBatch: 10 11,New Co,Nowhere|UpdateCell: CustomerID  > 11|UpdateCellBatch: CustomerID  > 11|"
				+ "UpdateCell: CompanyName  > New Co|UpdateCellBatch: CompanyName  > New Co|UpdateRow: 10 ,, > 11,New Co,Nowhere|"
				+ "UpdateRowBatch: 10 ,, > 11,New Co,Nowhere|UpdateGrid: 11|", Log(after));
			Assert.Equal("11,New Co,Nowhere", Row(after, 10));

			Response cancelled = Post(page, state, "cancel", "AddRowBatch");
			Assert.Equal("AddRow: 10 11,New Co,Nowhere|AddRowBatch: 10 11,New Co,Nowhere|", Log(cancelled));
			Assert.Equal("", Row(cancelled, 10));
		}

		[Fact]
		public void DeletedRowRaisesTheDeleteEventsWithItsIndexAndCancelReinsertsIt()
		{
			Response page = PageHost.Get("Edit.aspx");
			string state = State("DeletedRows", "7", null);
			Response after = Post(page, state);
			Assert.Equal("DeleteRow: 7 8,Company 8,City 8|DeleteRowBatch: 7 8,Company 8,City 8|UpdateGrid: 9|", Log(after));
			Assert.Equal("9,Company 9,City 9", Row(after, 7));

			Response cancelled = Post(page, state, "cancel", "DeleteRowBatch");
			Assert.Equal("DeleteRow: 7 8,Company 8,City 8|DeleteRowBatch: 7 8,Company 8,City 8|", Log(cancelled));
			Assert.Equal("8,Company 8,City 8", Row(cancelled, 7));
		}

		[Fact]
		public void ColumnValidatorFailsForAnEmptyChangedCellAndPassesForAFilledOne()
		{
			Response page = PageHost.Get("Edit.aspx");
			Assert.StartsWith("Valid: False|Invalid: 4_1|UpdateCell: CompanyName Company 5 > |", Log(Post(page, State("ChangedCells", "4_1", ""), "validate", "1")));
			Assert.StartsWith("Valid: True|UpdateCell:", Log(Post(page, State("ChangedCells", "4_1", "Filled"), "validate", "1")));
		}

		[Fact]
		public void BatchUpdatesEnumerateTheChangedRowsOfTheBand()
		{
			Response page = PageHost.Get("Edit.aspx");
			Response after = Post(page, State("ChangedCells", "4_1", "New Name", "AddedRows", "10", null, "DeletedRows", "7", null), "batch", "1");
			Assert.EndsWith("|UpdateGrid: 10|Changed: 4 Modified|Changed: 9 Added|", Log(after));
		}
	}
}
