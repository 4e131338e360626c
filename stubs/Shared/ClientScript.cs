// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): ClientScript, written from
// its callers: resolving script and image URLs against the page, and registering the <script src> includes.
using System;
using System.Web.UI;

namespace Infragistics.WebUI.Shared.Util
{
	/// <summary>
	/// URLs of the client files (scripts, images) and the registration of the script includes of a page.
	/// </summary>
	public static class ClientScript
	{
		/// <summary>
		/// Resolves "~/" and relative URLs against the page of the control ("/" and full URLs stay as they are).
		/// </summary>
		public static string ResolveUrl(string url, Control control)
		{
			if (url == null || url.Length == 0)
				return url;
			url = url.Replace('\\', '/');
			return control == null ? url : control.ResolveUrl(url);
		}

		/// <summary>
		/// Resolves an image directory like <see cref="ResolveUrl"/> and ends it with '/' so that file names can follow.
		/// </summary>
		public static string ResolveImageDirectory(string dir, Control control)
		{
			if (dir == null || dir.Length == 0)
				return string.Empty;
			dir = ResolveUrl(dir, control);
			return dir.EndsWith("/") ? dir : dir + "/";
		}

		/// <summary>
		/// Resolves the URL of a script file like <see cref="ResolveUrl"/>.
		/// </summary>
		public static string ResolveJavaScriptFileName(string file, Control control)
		{
			return ResolveUrl(file, control);
		}

		/// <summary>
		/// Registers a script include on the control's page once per key. The file is <paramref name="path"/> if set,
		/// else <paramref name="fileName"/> in <paramref name="directory"/> if that is set, else <paramref name="defaultPath"/>;
		/// a path ending in '/' names a folder and gets <paramref name="fileName"/> added.
		/// </summary>
		public static void ResolveAndRegisterClientScriptInclude(string defaultPath, string directory, string path, string fileName, Control control, string key)
		{
			if (control == null || control.Page == null)
				return;
			string url = path;
			if (url == null || url.Length == 0)
				url = directory != null && directory.Length > 0 ? directory.TrimEnd('/') + "/" : defaultPath;
			if (url.EndsWith("/"))
				url += fileName;
			control.Page.ClientScript.RegisterClientScriptInclude(control.GetType(), key, ResolveJavaScriptFileName(url, control));
		}

		/// <summary>
		/// Registers the common script of the Infragistics controls (ig_csom.js, at <paramref name="file"/>) once per page.
		/// </summary>
		public static void RegisterCommonScriptResource(Page page, string file)
		{
			if (page == null || file == null || file.Length == 0)
				return;
			page.ClientScript.RegisterClientScriptInclude(typeof(ClientScript), "ig_csom.js", ResolveJavaScriptFileName(file, page));
		}
	}
}
