using System;
using System.Drawing;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Represents an AutoStyle
	/// </summary>
	[Serializable()]
	public class AutoStyle : UltraGridLayout
	{
		private Image	previewImage = null;
		private string	name = null;

		/// <summary>
		/// Initializes a new <see cref="AutoStyle"/> instance.
		/// </summary>
		public AutoStyle()
		{
			// Defaults shared by every AutoStyle, including ones built by the two-argument
			// constructor, which runs this first through this().
			this.FrameStyle.Cursor = Shared.Cursors.Auto;
			this.SelectTypeRowDefault = SelectType.Single;
		}

		/// <summary>
		/// Initializes a new <see cref="AutoStyle"/> instance.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="image"></param>
		public AutoStyle(string name, Image image) : this()
		{
			this.Name			= name;
			this.PreviewImage	= image;
		}

		/// <summary>
		/// Gets and sets the preview image for this AutoStyle.
		/// </summary>
		public Image PreviewImage
		{
			get
			{ 
				return this.previewImage;
			}

			set
			{ 
				this.previewImage = value;
			}
		}

		/// <summary>
		/// Gets and Sets the name of the autostyle.
		/// </summary>
		public string Name
		{
			get
			{ 
				return this.name;
			}

			set
			{ 
				this.name = value;
			}
		}

		/// <summary>
		/// Overriden.
		/// Returns: a System.String containing the name of the AutoStyle.
		/// </summary>
		public override string ToString()
		{
			// Returns null until a name is assigned, because the field starts as null and there is
			// no fallback.
			return this.name;
		}
	}
}
