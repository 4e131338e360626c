// Stand-in for part of Infragistics.WebUI.UltraWebGrid.v4.3.Design (the grid's design assembly, not in this repository):
// the converter of ValueListItem.DataValue, an object that markup and the property grid give as text.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Converts an object-typed value from text (it stays the text) and to text (through the value's own converter).
	/// </summary>
	public class TagConverter : TypeConverter
	{
		/// <summary>
		/// Text converts.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Text is kept as the value.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return value;
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// A value is written as text by the converter of its own type.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null)
				return TypeDescriptor.GetConverter(value).ConvertToString(null, culture, value);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
