/*
 * Looks up localized text in the assembly's "Infragistics.WebUI.UltraWebGrid.Strings" resources
 * through a single lazily created SR instance. LocalizedCategoryAttribute and
 * LocalizedDescriptionAttribute treat the text they are given as a resource key and swap in the
 * looked-up string.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Globalization;
    using System.Resources;

	internal sealed class SR
	{
		// Methods
		private SR()
		{
			this.resources = new ResourceManager("Infragistics.WebUI.UltraWebGrid.Strings", base.GetType().Assembly);
		}

		private static SR GetLoader()
		{
			// Double-checked lock: the outer test skips locking once the loader exists, and the
			// inner test stops two threads that both saw null from each creating an instance.
			if (loader == null)
			{
				lock (typeof(SR))
				{
					if (loader == null)
					{
						loader = new SR();
					}
				}
			}
			return loader;
		}

		public static string GetString(string name)
		{
			return GetString((CultureInfo)null, name);
		}

		public static string GetString(string name, params object[] args)
		{
			return GetString((CultureInfo)null, name, args);
		}

		public static string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}

		/// <summary>
		/// A null culture lets ResourceManager use the current UI culture. Formatting happens only
		/// when arguments are passed, so text containing braces comes back unchanged without them.
		/// </summary>
		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			SR sR = GetLoader();
			if (sR == null)
			{
				return null;
			}
			string format = sR.resources.GetString(name, culture);
			if ((args != null) && (args.Length > 0))
			{
				return string.Format(format, args);
			}
			return format;
		}


		// Fields
		private static SR loader;
		private ResourceManager resources;
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base( category )
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string description) : base( description )
		{
		}

		public override string Description
		{
			get
			{
				if (!this.loaded)
				{
					// The flag is set before the lookup so the resource is read once; after that
					// the key given to the constructor is replaced by the localized text.
					this.loaded = true;
					base.DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}

		// Fields
		private bool loaded;
	}
}
