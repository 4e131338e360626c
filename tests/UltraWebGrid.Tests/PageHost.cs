using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

// All tests share one site; its pages are compiled and run one request at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UltraWebGrid.Tests
{
	/// <summary>
	/// Runs the pages of a test site in-process through ASP.NET's own hosting: the example's page and the tests' pages
	/// (Pages/*.aspx), with the grid and stand-in assemblies in its bin folder.
	/// </summary>
	public class PageHost : MarshalByRefObject
	{
		private static PageHost site;

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>The site, made once per run.</summary>
		public static PageHost Site
		{
			get
			{
				lock (typeof(PageHost))
				{
					if (site == null)
					{
						string here = Path.GetDirectoryName(new Uri(typeof(PageHost).Assembly.CodeBase).LocalPath);
						string dir = Path.Combine(Path.GetTempPath(), "ugsite-" + Guid.NewGuid().ToString("N"));
						Directory.CreateDirectory(Path.Combine(dir, "bin"));
						foreach (string file in Directory.GetFiles(here, "*.dll"))
							File.Copy(file, Path.Combine(dir, "bin", Path.GetFileName(file)));
						foreach (string file in Directory.GetFiles(Path.Combine(here, "Pages")))
							File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
						site = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", dir);
					}
					return site;
				}
			}
		}

		/// <summary>GETs a page.</summary>
		public static Response Get(string page)
		{
			return Site.Process(page, null, null);
		}

		/// <summary>Posts a page back with the hidden fields of the last response, the event target and argument, and the given name/value pairs.</summary>
		public static Response Post(Response from, string target, string argument, params string[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>(from.Hidden);
			form["__EVENTTARGET"] = target;
			form["__EVENTARGUMENT"] = argument;
			for (int i = 0; i + 1 < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			StringBuilder body = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in form)
				body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(pair.Key)).Append('=').Append(HttpUtility.UrlEncode(pair.Value ?? ""));
			return Site.Process(from.Page, body.ToString(), from.Cookie);
		}

		public Response Process(string page, string body, string cookie)
		{
			StringWriter writer = new StringWriter();
			Request request = new Request(page, body, cookie, writer);
			HttpRuntime.ProcessRequest(request);
			string dump = Environment.GetEnvironmentVariable("UG_DUMP");
			if (dump != null)
				File.WriteAllText(Path.Combine(dump, page + "." + DateTime.Now.Ticks + ".html"), writer.ToString());
			return new Response(page, writer.ToString(), request.SetCookie ?? cookie);
		}

		private class Request : SimpleWorkerRequest
		{
			private byte[] body;
			private string cookie;
			public string SetCookie;

			public Request(string page, string body, string cookie, TextWriter output) : base(page, "", output)
			{
				this.body = body == null ? null : Encoding.UTF8.GetBytes(body);
				this.cookie = cookie;
			}

			public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }
			public override byte[] GetPreloadedEntityBody() { return body; }
			public override bool IsEntireEntityBodyIsPreloaded() { return true; }

			public override string GetKnownRequestHeader(int index)
			{
				if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded; charset=utf-8";
				if (body != null && index == HeaderContentLength) return body.Length.ToString();
				if (index == HeaderCookie) return cookie;
				if (index == HeaderUserAgent) return "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
				return base.GetKnownRequestHeader(index);
			}

			public override void SendKnownResponseHeader(int index, string value)
			{
				if (index == HeaderSetCookie) SetCookie = value.Split(';')[0];
				base.SendKnownResponseHeader(index, value);
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				if (name == "Set-Cookie") SetCookie = value.Split(';')[0];
				base.SendUnknownResponseHeader(name, value);
			}
		}
	}

	/// <summary>A page's answer, with its hidden fields for the next post.</summary>
	[Serializable]
	public class Response
	{
		public string Page;
		public string Html;
		public string Cookie;
		public Dictionary<string, string> Hidden = new Dictionary<string, string>();

		public Response(string page, string html, string cookie)
		{
			Page = page;
			Html = html;
			Cookie = cookie;
			foreach (Match input in Regex.Matches(html, "<input[^>]*type=['\"]hidden['\"][^>]*>", RegexOptions.IgnoreCase))
			{
				Match name = Regex.Match(input.Value, "name=(['\"])(.*?)\\1");
				Match value = Regex.Match(input.Value, "value=(['\"])(.*?)\\1");
				if (name.Success)
					Hidden[name.Groups[2].Value] = HttpUtility.HtmlDecode(value.Groups[2].Value);
			}
		}

		/// <summary>Number of times the text stands in the page.</summary>
		public int Count(string text)
		{
			return Regex.Matches(Html, Regex.Escape(text)).Count;
		}

		public override string ToString()
		{
			return Html;
		}
	}
}
