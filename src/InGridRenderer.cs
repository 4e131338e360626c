namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// InGridRenderer class.  This is a helper class that handles render request from in grid consumers.
	/// </summary>
	public class InGridRenderer : IPlugInRender
	{
		/// <summary>
		/// Set once at construction; RenderExternal writes this renderer only when this value
		/// equals the consumer's Location, otherwise it is disposed as skipped.
		/// </summary>
		RenderDelegate fnCallBack;
		RenderLocation mWhere;

		/// <summary>
		/// InGridRenderer constructor.
		/// </summary>
		/// <param name="renderCallBack">RenderDelegate method pointer to be called back when rendering.</param>
		/// <param name="where">Specify where to render to client.</param>
		public InGridRenderer( RenderDelegate renderCallBack, RenderLocation where )
		{
			fnCallBack = renderCallBack;
			mWhere = where;
		}

		/// <summary>
		/// Tells the Consumers where to render the output.
		/// </summary>
		RenderLocation IPlugInRender.Location
		{
			get
			{ return mWhere; }
		}

		/// <summary>
		/// Renders output to client.
		/// </summary>
		/// <param name="writer">HtmlTextWriter object to write to client.</param>
		/// <returns>true for successful rendering, false for unsuccessful rendering.</returns>
		bool IPlugInRender.Render(System.Web.UI.HtmlTextWriter writer)
		{
			// The delegate does all the writing, so Render always returns true; a failure can only
			// surface as an exception from the callback.
			fnCallBack( writer );
			return true;
		}

		/// <summary>
		/// Specifies the output is dispose correctly.
		/// </summary>
		void IPlugInRender.Dispose(bool skipped)
		{
		}


	}
}
