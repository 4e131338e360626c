namespace Infragistics.WebUI.UltraWebGrid
{
	using System.ComponentModel;

	/// <summary>
	/// Response object for the XmlHTTP calls made by the UltraWebGrid. Passed to the XmlHTTPResponse event.
	/// </summary>
	public class XmlHTTPResponse
	{
		private string statusMessage;
		private string tag;
		private XmlHTTPResponseStatus responseStatus;
		/// <summary>
		/// Stays null until assigned.
		/// </summary>
		private UltraGridRow row = null;
		/// <summary>
		/// Starts false, so the Callback methods run unless a handler sets Cancel.
		/// </summary>
		private bool cancel = false;

		/// <summary>
		/// Only code in this assembly can create a response. The status message starts as the
		/// localized default text.
		/// </summary>
		internal XmlHTTPResponse()
		{
			this.statusMessage = SR.GetString("LS_XmlHTTPResponseDefaultStatusMessage");
		}

		///<summary>
		/// Language-independent error message.
		///</summary>
		public string StatusMessage
		{
			get{ return this.statusMessage; } 
			set{ this.statusMessage = value; }
		}	

		///<summary>
		/// Arbitrary ASCII-compatible string that can be used by the developer to uniquely id the call, and to maintain context.
		///</summary>
		public string Tag
		{
			get{ return this.tag; }
			set{ this.tag = value; }
		}
        
		///<summary>
		/// Gets/sets the response status of the HTTP call
		///</summary>
		[DefaultValue(XmlHTTPResponseStatus.Success)]
		public XmlHTTPResponseStatus ResponseStatus
		{
			get
			{
				return this.responseStatus;
			}
			set
			{
				this.responseStatus = value;
			}
		}

		///<summary>
		/// UltraGridRow for which Callback? method was called
		///</summary>
		public UltraGridRow Row
		{
			get{ return this.row; }
			set{ this.row = value; }
		}

		///<summary>
		/// Determines whether Callback? methods should be called or not.
		///</summary>
		public bool Cancel
		{
			get{ return this.cancel; }
			set{ this.cancel = value; }
		}
	}
}
