using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A column whose header, cells and footer can be rendered from templates.
	/// </summary>
	public class TemplatedColumn : UltraGridColumn
	{
		/// <summary>
		/// The parts of the column that have a template, as bit flags written to the client.
		/// </summary>
		[Flags]
		public enum TemplateLocation
		{
			/// <summary>The header has a template.</summary>
			InHeader = 1,
			/// <summary>The cells have a template.</summary>
			InCell = 2,
			/// <summary>The footer has a template.</summary>
			InFooter = 4
		}

		private ITemplate headerTemplate = null;
		private ITemplate cellTemplate = null;
		private ITemplate footerTemplate = null;
		private HeaderItem headerItem = null;
		private FooterItem footerItem = null;
		private ArrayList cellItems = new ArrayList();

		/// <summary>
		/// Initializes a new <see cref="TemplatedColumn"/> (used by the page parser).
		/// </summary>
		public TemplatedColumn()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="TemplatedColumn"/>.
		/// </summary>
		/// <param name="trackViewState">Indicates whether view state should be tracked.</param>
		public TemplatedColumn(bool trackViewState) : base(trackViewState)
		{
		}

		/// <summary>
		/// The template of the column header.
		/// </summary>
		[Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(HeaderItem))]
		public ITemplate HeaderTemplate
		{
			get
			{
				return this.headerTemplate;
			}
			set
			{
				this.headerTemplate = value;
			}
		}

		/// <summary>
		/// The template of each cell of the column.
		/// </summary>
		[Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(CellItem))]
		public ITemplate CellTemplate
		{
			get
			{
				return this.cellTemplate;
			}
			set
			{
				this.cellTemplate = value;
			}
		}

		/// <summary>
		/// The template of the column footer.
		/// </summary>
		[Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(FooterItem))]
		public ITemplate FooterTemplate
		{
			get
			{
				return this.footerTemplate;
			}
			set
			{
				this.footerTemplate = value;
			}
		}

		/// <summary>
		/// The control the header template was instantiated in.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HeaderItem HeaderItem
		{
			get
			{
				return this.headerItem;
			}
			set
			{
				this.headerItem = value;
			}
		}

		/// <summary>
		/// The control the footer template was instantiated in.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FooterItem FooterItem
		{
			get
			{
				return this.footerItem;
			}
			set
			{
				this.footerItem = value;
			}
		}

		/// <summary>
		/// The <see cref="CellItem"/> controls the cell template was instantiated in, indexed by the cells' CellItemIndex.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList CellItems
		{
			get
			{
				return this.cellItems;
			}
		}

		/// <summary>
		/// Copies the settings and the templates of another column.
		/// </summary>
		public override UltraGridColumn CopyFrom(UltraGridColumn source)
		{
			base.CopyFrom(source);
			TemplatedColumn templated = source as TemplatedColumn;
			if (templated != null && templated != this)
			{
				this.headerTemplate = templated.HeaderTemplate;
				this.cellTemplate = templated.CellTemplate;
				this.footerTemplate = templated.FooterTemplate;
			}
			return this;
		}
	}
}
