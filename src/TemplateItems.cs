using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The container a <see cref="TemplatedColumn.CellTemplate"/> is instantiated in, one per cell.
	/// </summary>
	[ToolboxItem(false)]
	public class CellItem : Control, INamingContainer
	{
		private UltraGridCell cell;

		/// <summary>
		/// Initializes a new <see cref="CellItem"/> for a cell.
		/// </summary>
		public CellItem(UltraGridCell cell)
		{
			this.cell = cell;
		}

		/// <summary>
		/// The cell the template is shown in (for data binding expressions such as Container.Cell.Value).
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{
				return this.cell;
			}
		}
	}

	/// <summary>
	/// The container a <see cref="TemplatedColumn.HeaderTemplate"/> is instantiated in.
	/// </summary>
	[ToolboxItem(false)]
	public class HeaderItem : Control, INamingContainer
	{
		private TemplatedColumn column;

		/// <summary>
		/// Initializes a new <see cref="HeaderItem"/> for a column.
		/// </summary>
		public HeaderItem(TemplatedColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// The column whose header the template is shown in.
		/// </summary>
		public TemplatedColumn Column
		{
			get
			{
				return this.column;
			}
		}
	}

	/// <summary>
	/// The container a <see cref="TemplatedColumn.FooterTemplate"/> is instantiated in.
	/// </summary>
	[ToolboxItem(false)]
	public class FooterItem : Control, INamingContainer
	{
		private TemplatedColumn column;
		private string footerSummary = null;

		/// <summary>
		/// Initializes a new <see cref="FooterItem"/> for a column.
		/// </summary>
		public FooterItem(TemplatedColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// The column whose footer the template is shown in.
		/// </summary>
		public TemplatedColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// The summary text of the footer (the column's FooterTotal over the rows), set before the footer is rendered.
		/// </summary>
		public string FooterSummary
		{
			get
			{
				return this.footerSummary;
			}
			set
			{
				this.footerSummary = value;
			}
		}
	}
}
