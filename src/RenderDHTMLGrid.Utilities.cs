using Microsoft.Win32;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		protected override string ResolveRowLabelStyleString(UltraGridRow row)
		{
			StringBuilder sb = new StringBuilder();
			if (row != null)
			{
				string level = row.GetRowLevel();

				// If we have our own style,
				if (row.HasRowSelectorStyle)
				{
					if (row.RowSelectorStyleMerged.CssClass.Length > 0)
						sb.Append(this.concat(" class='",row.RowSelectorStyleMerged.CssClass,"'"));

					sb.Append(this.concat(" style='",writeStyles(row.RowSelectorStyleMerged, ""),"'"));
					// We have CSS class set, just return.
					return sb.ToString();
				}
				else if (row.Band != null)
				{
					// Else if row has no style but band does, use the band's style.
					// Since the user has set some style for the row selctors of this band, 
					// a class was built for each level of this band, so figure out which class 
					// (band and level) to use and apply that.
					if (row.Band.HasRowSelectorStyle || row.Band.HasHeaderStyle)
					{
						sb.Append(GetStyleName(row.Band.RowSelectorStyleMerged, this.concat(lo.Name, DASH, row.Band.Index.ToString(), DASH, rowLabelClassStr)));

						if (sb.Length > 0)
						{
							sb.Insert(0, " class='");
							sb.Append("'");
						}
						return sb.ToString();
					}
				}
			}

			// Else use the default stlye for the grid(band 0).
			if (currentBand.HasRowSelectorStyle || currentBand.HasHeaderStyle)

				sb.Append(GetStyleName(currentBand.RowSelectorStyleMerged, this.concat(lo.Name, DASH, currentBand.Index.ToString(), DASH, rowLabelClassStr)));
			else

				sb.Append(GetStyleName(currentBand.RowSelectorStyleMerged, this.concat(lo.Name, DASH, rowLabelClassStr)));

			if (sb.Length > 0)
			{
				sb.Insert(0, " class='");
				sb.Append("'");
			}
			return sb.ToString();
		}

		protected override GridItemStyle ResolveRowLabelStyle(UltraGridRow row)
		{
			// Same logic as in ResolveRowLabelStyleString above, only returning the style itself instead
			// of the class name string.
			if (row != null)
			{
				string level = row.GetRowLevel();

				if (row.HasRowSelectorStyle)
				{
					return row.RowSelectorStyleMerged;
				}
				else if (row.Band != null)
				{
					if (row.Band.HasRowSelectorStyle || row.Band.HasHeaderStyle)
					{
						return  row.Band.RowSelectorStyleMerged;
					}
				}
			}
			return lo.RowSelectorStyleMerged;
		}

		private string ReplaceLeadTrailSpaces(string s, bool translateLineBreaks)
		{
			if (s == null)
			{
				return null;
			}

			int i = 0;
			while (i < s.Length && s[i] == ' ')
				i ++;

			int j = 0;
			while (i < s.Length && j < s.Length && s[s.Length - 1 - j] == ' ')
				j ++;

			if (i == 0 && j == 0)
			{
				if (translateLineBreaks)
					return UltraGridColumn.TranslateLineBreaks(s);
				else
					return s;
			}

			sb.Remove(0, sb.Length);
			
			for (int k = 0 ; k < i ; k++)
				sb.Append("&nbsp;");

			sb.Append (s.Substring (i, s.Length - i - j));
			
			for (int k = 0 ; k < j ; k++)
				sb.Append("&nbsp;");

			if (translateLineBreaks)
				return UltraGridColumn.TranslateLineBreaks(sb.ToString());
			else
				return sb.ToString();
		}

		internal static string UrlEncode(string enc)
		{
			return HttpUtility.UrlEncode(enc, Encoding.Default);
		}

		internal static string UrlDecode(string enc)
		{
			return HttpUtility.UrlDecode(enc, Encoding.UTF7);
		}
	}
}
