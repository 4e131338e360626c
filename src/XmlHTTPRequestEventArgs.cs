using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for a request sent from the client to the grid in the background.
	/// </summary>
	public class XmlHTTPRequestEventArgs : UltraGridEventArgs
	{
		XmlHTTPRequestType	type		= XmlHTTPRequestType.None;
		UltraGridBand		band		= null;
		UltraGridColumn		column		= null;
		/// <summary>
		/// Both constructors overwrite every field, so -1 and None are only initial values.
		/// </summary>
		int					rowNo  		= -1;
		string				rowDataKey	= null;
		object				data		= null;
		object[]			rowDataKeyArray = null;


		internal XmlHTTPRequestEventArgs(XmlHTTPRequestType type, UltraGridBand band, UltraGridColumn column, int rowNo, string rowDataKey, object data)
		{
			this.type		= type;
			this.band		= band;
			this.column		= column;
			this.rowNo		= rowNo;
			this.rowDataKey	= rowDataKey;
			this.data		= data;
			// Wrapping the single key makes DataKeyArray a one-element array, matching the array
			// constructor. A null key yields a one-element array holding null.
			this.rowDataKeyArray = new object[]{rowDataKey}; // mimic the behavior of the method below
		}

		internal XmlHTTPRequestEventArgs(XmlHTTPRequestType type, UltraGridBand band, UltraGridColumn column, int rowNo, Object[] rowDataKey, object data)
		{
			this.type		= type;
			this.band		= band;
			this.column		= column;
			this.rowNo		= rowNo;
			// Only the first key goes into RowDataKey. A null or empty array gives an empty
			// string, while DataKeyArray stays null or empty as passed.
			this.rowDataKey	= rowDataKey != null && rowDataKey.Length > 0 ? rowDataKey[ 0 ].ToString() : "";//which should be the row that was clicked
			this.data		= data;
			this.rowDataKeyArray = rowDataKey;
		}

		/// <summary>
		/// the type of this request.
		/// </summary>
		public XmlHTTPRequestType Type
		{
			get
			{ 
				return type; 
			}
		}

		/// <summary>
		/// the row band in which the request took place.
		/// </summary>
		public UltraGridBand Band
		{
			get
			{ 
				return band; 
			}
		}

		/// <summary>
		/// the column in which the request originated.
		/// </summary>
		public UltraGridColumn Column
		{
			get
			{ 
				return column; 
			}
		}

		/// <summary>
		/// the row in which the request originated.
		/// </summary>
		public int RowNo
		{
			get
			{ 
				return rowNo; 
			}
		}

		/// <summary>
		/// the row data key in which the request originated.
		/// </summary>
		public string RowDataKey
		{
			get
			{ 
				return rowDataKey; 
			}
		}

		/// <summary>
		/// the additional data, may be null.
		/// </summary>
		public object Data
		{
			get
			{ 
				return data; 
			}
		}
		
		/// <summary>
		/// the values of the data key fields of the row in which the request originated.
		/// </summary>
		public object[] DataKeyArray
		{
			get { return this.rowDataKeyArray; }
		}

		/// <summary>
		/// Determines if the operation should be cancelled or performed.
		/// </summary>
		public override bool Cancel
		{
			get 
			{
				return base.Cancel;
			}

			set
			{
				// Cancel is copied to the grid's client response so the client side sees it. If no
				// band, layout or grid is reachable, only the event flag changes.
				base.Cancel = value;

				// also set the client reponse object
				if(band != null && band.Layout != null && band.Layout.Grid != null)
				{
					band.Layout.Grid.ClientResponse.Cancel = value;
				}
			}
		}
	}
}
