// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): RendererBase, the base of the
// grid's renderers, written from its callers: indented writing to the HtmlTextWriter held in "o", and CSS text of styles.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Base of a renderer: it walks its objects (<see cref="VisitObjects"/>) and writes their markup to <see cref="o"/>.
	/// </summary>
	public abstract class RendererBase
	{
		/// <summary>
		/// The writer being rendered to.
		/// </summary>
		protected HtmlTextWriter o;

		private int level;

		/// <summary>
		/// Renders the objects of this renderer to <paramref name="output"/>.
		/// </summary>
		public virtual void Render(HtmlTextWriter output)
		{
			this.o = output;
			VisitObjects(output);
		}

		/// <summary>
		/// Walks the objects of this renderer and writes their markup.
		/// </summary>
		public abstract void VisitObjects(HtmlTextWriter output);

		#region Writing

		/// <summary>Indents the following lines by one more tab.</summary>
		protected void indent()
		{
			this.level++;
		}

		/// <summary>Indents the following lines by one tab less.</summary>
		protected void outdent()
		{
			if (this.level > 0)
				this.level--;
		}

		/// <summary>Writes text.</summary>
		protected void w(string t)
		{
			this.o.Write(t);
		}

		/// <summary>Writes text made from a format and its arguments.</summary>
		protected void wf(string format, params object[] args)
		{
			this.o.Write(string.Format(format, args));
		}

		/// <summary>Ends the line.</summary>
		protected void wl()
		{
			this.o.WriteLine();
		}

		/// <summary>Writes text and ends the line.</summary>
		protected void wl(string t)
		{
			this.o.WriteLine(t);
		}

		/// <summary>Writes the indentation.</summary>
		protected void wi()
		{
			this.o.Write(new string('\t', this.level));
		}

		/// <summary>Appends the indentation to a string builder.</summary>
		protected void wi(StringBuilder s)
		{
			s.Append('\t', this.level);
		}

		/// <summary>Writes the indentation and text.</summary>
		protected void iw(string t)
		{
			wi();
			w(t);
		}

		/// <summary>Writes the indentation and text, and ends the line.</summary>
		protected void iwl(string t)
		{
			wi();
			wl(t);
		}

		/// <summary>Appends the indentation, text and a line end to a string builder.</summary>
		protected void iwl(StringBuilder sb, string t)
		{
			wi(sb);
			sb.Append(t);
			sb.Append(Environment.NewLine);
		}

		#endregion

		#region CSS text

		/// <summary>
		/// The CSS keyword of a border style ("solid", "dashed", ...; empty for NotSet).
		/// </summary>
		protected string borderStyleToString(BorderStyle style)
		{
			return Style.BorderStyleToCss(style);
		}

		/// <summary>
		/// The CSS declarations of a font (" font-family:...;", " font-size:...;", ...), each followed by <paramref name="newLine"/>.
		/// </summary>
		protected string WriteFont(FontInfo font, string newLine)
		{
			List<KeyValuePair<string, string>> css = new List<KeyValuePair<string, string>>();
			Style.AddFontCss(css, font);
			return Join(css, newLine);
		}

		/// <summary>
		/// The CSS declarations of every setting of a style, each followed by <paramref name="newLine"/>.
		/// </summary>
		protected string writeStyles(Style style, string newLine)
		{
			return style == null ? string.Empty : Join(style.GetCss(null), newLine);
		}

		/// <summary>
		/// Appends the CSS of a padding or margin; returns false if none of its sides is set.
		/// </summary>
		protected virtual bool WriteRect(StringBuilder str, Rectangle r)
		{
			if (r == null || r.IsEmpty())
				return false;
			List<KeyValuePair<string, string>> css = new List<KeyValuePair<string, string>>();
			Style.AddRectCss(css, r);
			str.Append(Join(css, string.Empty));
			return true;
		}

		private static string Join(List<KeyValuePair<string, string>> css, string newLine)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> d in css)
			{
				sb.Append(' ').Append(d.Key).Append(':').Append(d.Value).Append(';');
				sb.Append(newLine);
			}
			return sb.ToString();
		}

		#endregion
	}
}
