using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal class MaskEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc = null;
		UltraGridColumn column = null;
		ListBox list = new ListBox();
		private CultureInfo cultureInfo = null;

		public CultureInfo CultureInfo
		{
			get
			{
				if (this.cultureInfo == null)
				{
					return  CultureInfo.CurrentCulture;
				}
				return cultureInfo;
			}
			set
			{
				if (value != cultureInfo)
				{
					cultureInfo = value;
				}
			}
		}

		private string[] MaskNames = new string[] {"Currency", "Date", "DateTime","Integer","Double","Time"};

		public MaskEditor()
		{
			list.BorderStyle = BorderStyle.None;
			list.SelectedValueChanged  += new EventHandler(ValueChanged);
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle"></see> method. 
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information. </param>
		/// <param name="provider">An <see cref="T:System.IServiceProvider"/> that this editor can use to obtain services. </param>
		/// <param name="value">The object to edit. </param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object that it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{			
			if ( context != null &&
				context.Instance != null &&
				provider != null &&
				context.Instance is UltraGridColumn)
			{
			    column = (UltraGridColumn)context.Instance;				
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc != null)
				{
					list.Items.Clear(); 
					for ( int i=0;i<MaskNames.Length;i++)
						                                 
					{
						int row = list.Items.Add(MaskNames[i]);
						if ( column.Format == GetInputMask(i))
						{								  
							list.SelectedIndex = row;						
						}
					}
					
					edSvc.DropDownControl(list);
				
				}
			}
			return value;
		}

		/// <summary>
		/// Gets the editor style used by the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue"></see> method. 
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information. </param>
		/// <returns>A <see cref="T:System.Drawing.Design.UITypeEditorEditStyle"/> value that indicates the style of editor used by <see cref="M:System.Drawing.Design.UITypeEditor.EditValue"/>. If the <see cref="T:System.Drawing.Design.UITypeEditor"/> does not support this method, then <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle"/> will return <see cref="F:System.Drawing.Design.UITypeEditorEditStyle.None"/>. </returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context				!= null &&
				context.Instance	!= null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Indicates whether the specified context supports painting the <see cref="T:System.Drawing.Design.UITypeEditor"/>.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information. </param>
		/// <returns>
		///		Always <b>false</b>. 
		/// </returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		private void ValueChanged(object sender , EventArgs e)
		{
			if (edSvc != null)
			{
				column.Format = GetInputMask(list.SelectedIndex);
				edSvc.CloseDropDown();
			}
		}

		internal string GetInputMask(int defaultMaskNo)
		{
			string maskValue = null;
			switch (defaultMaskNo)
			{
				case 0:
					maskValue = CalcDefaultCurrencyMask();
					break;
				case 1:
					maskValue = CalcDefaultDateMask();
					break;
				case 2:
					maskValue = CalcDefaultDateMask() + " " + CalcDefaultTimeMask();
					break;
				case 3:
					maskValue =  "#########";
                    break;
				case 4:
					maskValue = CalcDefaultDoubleMask();
					break;
				case 5:
					maskValue = CalcDefaultTimeMask();
					break;
				default:
					maskValue = "";
					break;
			}
			return maskValue;
		}

		#region Locale-sensitive default format support
		internal string CalcDefaultDateMask()
		{
            CultureInfo culture = this.CultureInfo;            
			string shDate = culture.DateTimeFormat.ShortDatePattern;
			string mask = null;

			if (shDate != null
				&& shDate.Length > 0)
					{
						int mm0;
						int dd0;
						int yy0;
						int yyDelta;

						mm0 = shDate.IndexOfAny(new char[]{'m','M'});
						dd0 = shDate.IndexOfAny(new char[]{'d','D'});
						yy0 = shDate.IndexOfAny(new char[]{'y','Y'});
						yyDelta = shDate.LastIndexOfAny(new char[]{'y','Y'}) - yy0;

						string year = yyDelta > 2 ? "yyyy" : "yy";

						if (mm0 <= dd0 && mm0 <= yy0)
						{
							if (dd0 < yy0)
							{
								mask = "MM/dd/" + year;
							}
							else
							{
								mask = "MM/" + year + "/dd";
							}
						}
						else if (dd0 <= mm0 && dd0 <= yy0)
						{
							if (mm0 < yy0)
							{
								mask = "dd/MM/" + year;
							}
							else
							{
								mask = "dd/" + year + "/MM";
							}
						}
						else if (yy0 <= mm0 && yy0 <= dd0)
						{
							if (mm0 < dd0)
							{
								mask = year + "/MM/dd";
							}
							else
							{
								mask = year + "/dd/MM";
							}
						}
					}

			// Just in case everything else failed.
			if (mask == null)
			{
				mask = "MM/dd/yyyy";
			}

			return mask.Replace('/',this.GetCultureChar('/'));
		}

		internal string CalcDefaultTimeMask()
		{
			bool hasSeconds = false;
			bool has12Hr    = false;

            CultureInfo culture = this.CultureInfo;
			string shTime = culture.DateTimeFormat.ShortTimePattern;

			if (shTime != null
				&& shTime.Length > 0)
			{
				hasSeconds = shTime.IndexOfAny(new char[]{'s','S'}) >= 0;
				has12Hr = shTime.IndexOfAny(new char[]{'t','T'}) >= 0;
			}

			string hours = has12Hr ? "hh" : "HH";
			string mask = hasSeconds ? hours + ":mm:ss" : hours + ":mm";

			if (has12Hr)
			{
				mask += " tt";
			}


			return mask.Replace(':',this.GetCultureChar(':'));
		}

		internal string CalcDefaultCurrencyMask()
		{
            CultureInfo ci = this.CultureInfo;            
			int totalLength = 9;
			StringBuilder sb = new StringBuilder(15);
			
			// Append a sample currency symbol...
			sb.Append(ci.NumberFormat.CurrencySymbol);
			sb.Append(' ');


			// ...then figure out the digit grouping that should be used.
			int counter		= 0;  // Counts the number of groupings
			int counter2    = 0;  // Counts the total digits and separators
			int[] grpSizes  = ci.NumberFormat.CurrencyGroupSizes;

			StringBuilder tmp = new StringBuilder(15);

			// Build a backwards string containing the digit and group separator format.
			for(int ii = 0; ii < totalLength; ii++)
			{
				int currentLen = 0;

				if (counter < grpSizes.Length)
				{
					currentLen = grpSizes[counter];
				}
				else
				{
					currentLen = grpSizes[grpSizes.Length - 1];
				}

				// Add the separator at each group boundary
				if (ii == (counter2 + currentLen))
				{
					counter2 = ii;
					tmp.Append(',');
					counter++;
				}

				if (ii == 0)
				{
					tmp.Append('0');
				}
				else
				{
					tmp.Append('#');
				}
			}
			
			// Reverse this temp string to get the actual digit/group-separator format.
			for(int ii = tmp.Length - 1; ii >= 0; ii--)
			{
				sb.Append(tmp[ii]);
			}

			// Now append the part that represents the decimal portion.
			int decDigits = ci.NumberFormat.CurrencyDecimalDigits;
			if (decDigits > 0)
			{
				sb.Append('.');
				sb.Append(new string( '0', decDigits));
			}

			return sb.ToString();
		}

		internal string CalcDefaultDoubleMask()
		{
            CultureInfo ci = this.CultureInfo;
			int totalLength = 9;
			StringBuilder sb = new StringBuilder(15);
			
			// Figure out the digit grouping that should be used.
			int counter		= 0;  // Counts the number of groupings
			int counter2    = 0;  // Counts the total digits and separators
			int[] grpSizes  = ci.NumberFormat.NumberGroupSizes;
			StringBuilder tmp = new StringBuilder(15);

			// Build a backwards string containing the digit and group separator format.
			for(int ii = 0; ii < totalLength; ii++)
			{
				int currentLen = 0;

				if (counter < grpSizes.Length)
				{
					currentLen = grpSizes[counter];
				}
				else
				{
					currentLen = grpSizes[grpSizes.Length - 1];
				}

				// Add the separator at each group boundary
				if (ii == (counter2 + currentLen))
				{
					counter2 = ii;
					tmp.Append(',');
					counter++;
				}

				tmp.Append('#');
			}
			
			// Reverse this temp string to get the actual digit/group-separator format.
			for(int ii = tmp.Length - 1; ii >= 0; ii--)
			{
				sb.Append(tmp[ii]);
			}

			// Now append the part that represents the decimal portion.
			int decDigits = ci.NumberFormat.NumberDecimalDigits;
			if (decDigits > 0)
			{
				sb.Append('.');
				sb.Append(new string( '#', decDigits));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Return the same character with localized values. 
		/// </summary>
		/// <param name="c">char to be localized.</param>
		/// <returns>The localized character.</returns>
		internal char GetCultureChar(char c)
		{
			char r;
			switch (c)
			{
				case '.':
                    r = this.CultureInfo.NumberFormat.NumberDecimalSeparator[0];
					break;
				case ',':
                    r = this.CultureInfo.NumberFormat.NumberGroupSeparator[0];
					break;
				case ':':
                    r = this.CultureInfo.DateTimeFormat.TimeSeparator[0];
					break;
				case '/':
                    r = this.CultureInfo.DateTimeFormat.DateSeparator[0];
					break;
				default:
					r = c;
					break;
			}

			return r;
		}
		#endregion
	}
}
