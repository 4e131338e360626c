// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): ColorUtils and
// PrimitiveTypeConverter, written from their callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Color helpers.
	/// </summary>
	public static class ColorUtils
	{
		/// <summary>
		/// The red, green and blue parts of a color: as six hex digits "RRGGBB" when <paramref name="hex"/> is true
		/// (the callers put "#" before it), otherwise as "r,g,b".
		/// </summary>
		public static string CreateRGBString(Color c, bool hex)
		{
			if (hex)
				return c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
			return c.R + "," + c.G + "," + c.B;
		}
	}

	/// <summary>
	/// Converts a value of a simple type (held in a property typed object) from and to its text:
	/// text that reads as a boolean or number gives that value, other text stays text, empty text gives null.
	/// </summary>
	public class PrimitiveTypeConverter : TypeConverter
	{
		/// <summary>
		/// True for text.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Reads a boolean, integer or floating point number from text, else keeps the text.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s == null)
				return base.ConvertFrom(context, culture, value);
			if (s.Length == 0)
				return null;
			culture = culture ?? CultureInfo.InvariantCulture;
			bool b;
			long l;
			double d;
			if (bool.TryParse(s, out b))
				return b;
			if (long.TryParse(s, NumberStyles.Integer, culture, out l))
				return l;
			if (double.TryParse(s, NumberStyles.Float, culture, out d))
				return d;
			return s;
		}

		/// <summary>
		/// Writes a value as text in the given culture (null gives empty text).
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return value == null ? string.Empty : Convert.ToString(value, culture ?? CultureInfo.InvariantCulture);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
