using System;
using System.Collections;
using System.Resources;
using System.Threading;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// RendererConsumerBase
	/// </summary>
	public class RendererConsumerBase : IPlugInConsumer
	{
		ArrayList renderers;
		RenderLocation currentLocation;
		Mutex padLock;

		/// <summary>
		/// 	RendererConsumerBase constructor.
		/// </summary>
		public RendererConsumerBase()
		{
			renderers = new ArrayList();
			currentLocation = RenderLocation.Top;
			padLock = new Mutex(false);
		}

		/// <summary>
		/// Sets or gets an enum value which represents the order in which the renderer is rendered.		
		/// </summary>		
		public virtual RenderLocation Location
		{
			get
			{
				return currentLocation;
			}
			set
			{
				currentLocation = value;
			}
		}

		void IPlugInConsumer.AddFactory( IPlugInFactory factoryImpl )
		{
			try
			{
				//
				//Thread owns this mutex, will release when method exits.
				//
				Lock();
				// ArrayList allows duplicates, so a factory added twice yields two renderers per
				// pass, and Remove drops only the first occurrence.
				renderers.Add( factoryImpl );
			}
			finally
			{
				Unlock();
			}
		}

		void IPlugInConsumer.RemoveFactory( IPlugInFactory factoryImpl )
		{
			try
			{
				//
				//Thread owns this mutex, will release when method exits.
				//
				Lock();
				renderers.Remove( factoryImpl );
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Renders output to client.
		/// 
		/// RenderExternal
		/// </summary>
		/// <param name="output"></param>
		public virtual void RenderExternal(System.Web.UI.HtmlTextWriter output)
		{
			int x, j;
			bool renderCell = true;
			//
			//Go through and get an array of render instances
			//This prevents locking the hell out of the thread during the actual rendering process.
			//
			IPlugInRender [] theRenderes = null;
			try
			{
				//
				//Thread owns this mutex, will release when method exits.
				//
				Lock();
				// The factory list is copied while the mutex is held, so factories added or
				// removed mid-pass do not change this pass, and output is written with the mutex
				// released.
				j = renderers.Count;
				theRenderes = new IPlugInRender [j];
			
				for ( x = 0; x < j; x++ )
					theRenderes[x] = ((IPlugInFactory)renderers[x]).CreateExternalRenderer();
			}
			finally
			{
				Unlock();
			}

			for ( x = 0; x < j; x++ )
			{
				IPlugInRender renderer = null;
				try
				{
					//
					//theRenderer is null if the user refresh page while i'm rendering.
					//
					renderer = theRenderes[x];
				}
				catch(NullReferenceException)
				{
				}

				if ( renderer != null )
				{
					if ( renderer.Location == currentLocation )
					{
						// Only the first renderer that matches opens the row and cell; every later
						// match writes into that same cell.
						if ( renderCell )
						{
							output.Write("<tr><td style=\"height: 1%\">");
							renderCell = false;
						}
						
						renderer.Render( output );
						// Every created renderer is disposed once: with false after rendering, and
						// with true when its location differed.
						renderer.Dispose( false );
					}
					else
						renderer.Dispose( true ); //Not rendered so dispose w/skipped true.

					//
					//Don't reference this ever again.
					//
					renderer = null;
				}
			} 

			// The row is closed only if one was opened; when nothing matched, no markup is
			// written.
			if (!renderCell) output.Write("</td></tr>");
		}


		/// <summary>
		/// Property which returns the number of registered Factories
		/// that belong to this Consumer.
		/// </summary>
		internal int Count
		{
			get
			{	return renderers.Count; }
		}


		/// <summary>
		/// Returns a factory by index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		internal IPlugInFactory GetFactoryByIndex( int index )
		{
			IPlugInFactory theFactory = null;
			try
			{
				//
				//Thread owns this mutex, will release when method exits.
				//
				Lock();
				// An index outside 0 to Count-1 throws from the ArrayList indexer; the finally
				// block still runs Unlock.
				theFactory = (IPlugInFactory)renderers[ index ];
			}
			finally
			{
				Unlock();
			}
			return theFactory;
		}


		void Lock()
		{
			padLock.WaitOne();
		}

		void Unlock()
		{
			padLock.ReleaseMutex();
		}

	}
}
