using System;
using System.ComponentModel;
using System.ComponentModel.Design; 
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using System.Drawing;
using System.Drawing.Design; 
using Infragistics.WebUI.Shared; 

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>Represents data displayed in a variable number of rows and columns. Component can have a single band or in several bands, each of them presenting data in a hierarchical manner.</summary>
	public partial class UltraWebGrid
	{
		#region Styling

		// add custom style for new grids

		private void InitializeStyles()
		{
			// Every assignment below goes through this layout object; the frame height and width
			// are the only values guarded, so any other default already set is overwritten.
			UltraGridLayout grid = lo;

		#region FrameStyle

			grid.FrameStyle.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
			grid.FrameStyle.BorderWidth = System.Web.UI.WebControls.Unit.Pixel(1);
			// Height and width are set only while still Unit.Empty, so a size given earlier is
			// kept; a frame already 400px high stays 400px while an unset width becomes 325px.
			if (grid.FrameStyle.Height == System.Web.UI.WebControls.Unit.Empty) 
			{
				grid.FrameStyle.Height = new Unit("200px");
			}
			if (grid.FrameStyle.Width == System.Web.UI.WebControls.Unit.Empty) 
			{
				grid.FrameStyle.Width = new Unit("325px");
			}
			grid.FrameStyle.Font.Name = "Verdana";
			grid.FrameStyle.Font.Size = new System.Web.UI.WebControls.FontUnit("8pt");

		#endregion FrameStyle

		#region DisplayLayout

			grid.BorderCollapseDefault = BorderCollapse.Separate;
			grid.CellSpacingDefault = 0;
			grid.RowHeightDefault = new Unit("20px");

		#endregion DisplayLayout

		#region DisplayLayout.RowStyleDefault

			grid.RowStyleDefault.BorderColor = Color.Gray;
			grid.RowStyleDefault.BorderStyle = BorderStyle.Solid;
			grid.RowStyleDefault.BorderWidth = new Unit("1px");
			// Left and top widths are zeroed, so only the right and bottom edges of the 1px gray
			// solid border remain.
			grid.RowStyleDefault.BorderDetails.WidthLeft = new Unit("0px");
			grid.RowStyleDefault.BorderDetails.WidthTop = new Unit("0px");
			grid.RowStyleDefault.Padding.Left = new Unit("3px");

		#endregion DisplayLayout.RowStyleDefault


		#region DisplayLayout.HeaderStyleDefault

			grid.HeaderStyleDefault.BackColor = Color.LightGray;
			// Row selectors are switched on here, inside the header block, though it is a layout
			// setting rather than a header style.
			grid.RowSelectorsDefault = RowSelectors.Yes;
			grid.HeaderStyleDefault.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
			grid.HeaderStyleDefault.BorderDetails.ColorLeft = Color.White;
			grid.HeaderStyleDefault.BorderDetails.ColorTop = Color.White;
			grid.HeaderStyleDefault.BorderDetails.WidthLeft = System.Web.UI.WebControls.Unit.Pixel(1);
			grid.HeaderStyleDefault.BorderDetails.WidthTop = System.Web.UI.WebControls.Unit.Pixel(1);

		#endregion DisplayLayout.HeaderStyleDefault

		#region DisplayLayout.FooterStyleDefault

			// Footer, pager and add-new box repeat the header pattern: light gray fill, 1px solid
			// border, and white 1px left and top edges.
			grid.FooterStyleDefault.BackColor = Color.LightGray;
			grid.FooterStyleDefault.BorderWidth = new Unit("1px");
			grid.FooterStyleDefault.BorderStyle = BorderStyle.Solid;
			grid.FooterStyleDefault.BorderDetails.ColorLeft = Color.White;
			grid.FooterStyleDefault.BorderDetails.ColorTop = Color.White;
			grid.FooterStyleDefault.BorderDetails.WidthLeft = new Unit("1px");
			grid.FooterStyleDefault.BorderDetails.WidthTop = new Unit("1px");

		#endregion DisplayLayout.FooterStyleDefault

		#region DisplayLayout.Pager.Style

			grid.Pager.Style.BackColor = Color.LightGray;
			grid.Pager.Style.BorderWidth = new Unit("1px");
			grid.Pager.Style.BorderStyle = BorderStyle.Solid;
			grid.Pager.Style.BorderDetails.ColorLeft = Color.White;
			grid.Pager.Style.BorderDetails.ColorTop = Color.White;
			grid.Pager.Style.BorderDetails.WidthLeft = new Unit("1px");
			grid.Pager.Style.BorderDetails.WidthTop = new Unit("1px");

		#endregion DisplayLayout.Pager.Style

		#region DisplayLayout.AddNewBox.Style

			grid.AddNewBox.Style.BackColor = Color.LightGray;
			grid.AddNewBox.Style.BorderWidth = new Unit("1px");
			grid.AddNewBox.Style.BorderStyle = BorderStyle.Solid;
			grid.AddNewBox.Style.BorderDetails.ColorLeft = Color.White;
			grid.AddNewBox.Style.BorderDetails.ColorTop = Color.White;
			grid.AddNewBox.Style.BorderDetails.WidthLeft = new Unit("1px");
			grid.AddNewBox.Style.BorderDetails.WidthTop = new Unit("1px");

		#endregion DisplayLayout.AddNewBox.Style

		#region DisplayLayout.EditCellStyleDefault

			// Edit cells get no border at all: zero width and style None.
			grid.EditCellStyleDefault.BorderWidth = new Unit("0px");
			grid.EditCellStyleDefault.BorderStyle = BorderStyle.None;

		#endregion DisplayLayout.EditCellStyleDefault

		}
		#endregion // Styling


		#region ICanEditNavBar Members

		/// <summary>
		/// Rescans the renderer consumer on every read and caches the first site component in
		/// navBar; when there is no consumer, the previously cached value decides the result.
		/// </summary>
		bool ICanEditNavBar.IsNavBarEditable
		{
			get
			{
				// cache a component ref to the nav bar
				if(this.mRendererConsumer != null)
				{

					// Cleared before the scan so a component from an earlier read is not reported
					// if no factory yields one now; the loop stops at the first non-null
					// component.
					navBar = null;
					for(int i = 0, count = this.mRendererConsumer.Count;
						i < count && (null == navBar);
						i++)
					{

						IPlugInFactory factory = mRendererConsumer.GetFactoryByIndex(i);

						// Factories that are not ISite raise InvalidCastException and are skipped;
						// a site whose Component is null also lets the loop continue.
						try
						{
							navBar = ((System.ComponentModel.ISite)factory).Component;
						} catch(InvalidCastException){ }
					}
				}
				
				return ( null != navBar );
			}
		}

		/// <summary>
		/// Reads IsNavBarEditable first so navBar is refreshed, then selects that component through
		/// the designer selection service; without the service nothing happens.
		/// </summary>
		void ICanEditNavBar.EditNavBar()
		{
			if(((ICanEditNavBar)this).IsNavBarEditable)
			{
				ISelectionService selectionService = (ISelectionService)base.Site.GetService(typeof(ISelectionService));
                
				if(null != selectionService)
				{
					selectionService.SetSelectedComponents(new System.ComponentModel.IComponent[] { navBar });
				}
			}
		}
		#endregion

	}

    #region internal class DummyDataSource
    /// <summary>
	/// This is a dummy DataSource used when we want only to 
	/// create dummy rows probably because all data are cached
	/// and we do not want them to be requeried.
	/// </summary>
	internal sealed class DummyDataSource: ICollection
	{
		/// <summary>
		/// Only the count is kept; no data items exist.
		/// </summary>
		public DummyDataSource(int dataItemCount)
		{
			this.dataItemCount = dataItemCount;
		}
		public int Count
		{
			get 
			{
				return dataItemCount;
			}
		}
		public bool IsReadOnly
		{
			get
			{
				return false;
			}

		}
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Writes null into count consecutive slots starting at index; Array.SetValue throws if the
		/// array runs out.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			IEnumerator iEnumerator = GetEnumerator();
			while (iEnumerator.MoveNext())
				array.SetValue(iEnumerator.Current, index++); 
		}
		/// <summary>
		/// Each call gets a fresh enumerator positioned before the first item.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new DummyDataSourceEnumerator(this.dataItemCount);
		}

		/// <summary>
		/// Yields count null values: index starts at -1, so with count 3 MoveNext returns true for
		/// indices 0, 1 and 2 and false at 3; a count of zero or less ends at once.
		/// </summary>
		private class DummyDataSourceEnumerator : IEnumerator
		{
			int count;
			int index;
			public DummyDataSourceEnumerator(int count)
			{
				this.count = count;
				this.index = -1;
			}
			public object Current
			{
				get
				{
					return null;
				}
			}

			public bool MoveNext()
			{
				index += 1;
				return index < count;
			}
			public void Reset()
			{
				this.index = -1;
			}
		}
		private int dataItemCount;
	}
	#endregion // DummyDataSource
}
