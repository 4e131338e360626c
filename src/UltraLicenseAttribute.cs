namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
	using System.ComponentModel;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// License attribute required by components which do not inherit from UltraControlBase or UltraDesignerBase
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseAttributeBase
	{
		/// <summary>
		/// One array is shared by all instances, and LicensedWithProducts returns this same array
		/// rather than a copy.
		/// </summary>
		private static UltraProductInfoBase[] products = new UltraProductInfoBase[]{
			new UltraProductInfo("NetAdvantage", "Infragistics.NET.Advantage", "8411", new Guid(0x2353eda0, 0x6995, 0x4113, 0x80, 0x7f, 0x9e, 0xb2, 0xd7, 0xe3, 0x16, 0x49), true, ProductType.WebControl, 4, 3)
		};

		internal UltraLicenseAttribute(string componentName)
			: base( componentName ) {}




		/// <summary> 
		/// Indicates which license the runtime license key is created for (e.g. NA, WEBUI, VS).
		/// </summary>
		public override UltraProductInfoBase[] LicensedWithProducts
		{
			get
			{
				return products;
			}
		}

	} //UltraLicenseAttribute
}
