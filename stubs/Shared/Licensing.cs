// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): the licence check, written
// from its callers. The check stays in force: the stand-in holds no licence keys and offers no way to register one,
// so the provider finds no key and hands out a trial licence, never a full one.
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The kind of a product.
	/// </summary>
	public enum ProductType
	{
		/// <summary>ASP.NET server controls.</summary>
		WebControl
	}

	/// <summary>
	/// A component that holds the licence it was given when it was created.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>
		/// The licence of the component.
		/// </summary>
		UltraLicense License { get; }
	}

	/// <summary>
	/// Describes a product a component can be licensed with.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
		private string name;
		private ProductType productType;
		private Version version;

		/// <summary>
		/// Creates the description of a product.
		/// </summary>
		protected UltraProductInfoBase(string name, ProductType productType, Version version)
		{
			this.name = name;
			this.productType = productType;
			this.version = version;
		}

		/// <summary>The short name of the product.</summary>
		public string Name { get { return this.name; } }

		/// <summary>The kind of the product.</summary>
		public ProductType ProductType { get { return this.productType; } }

		/// <summary>The major and minor version of the product.</summary>
		public Version Version { get { return this.version; } }
	}

	/// <summary>
	/// Describes a product a component can be licensed with.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		private string fullName;
		private string code;
		private Guid id;
		private bool isSuite;

		/// <summary>
		/// Creates the description of a product.
		/// </summary>
		public UltraProductInfo(string name, string fullName, string code, Guid id, bool isSuite, ProductType productType, int majorVersion, int minorVersion)
			: base(name, productType, new Version(majorVersion, minorVersion))
		{
			this.fullName = fullName;
			this.code = code;
			this.id = id;
			this.isSuite = isSuite;
		}

		/// <summary>The full name of the product.</summary>
		public string FullName { get { return this.fullName; } }

		/// <summary>The product code.</summary>
		public string Code { get { return this.code; } }

		/// <summary>The product id.</summary>
		public Guid Id { get { return this.id; } }

		/// <summary>True if the product is a suite of components.</summary>
		public bool IsSuite { get { return this.isSuite; } }
	}

	/// <summary>
	/// Marks a licensed component with its name and the products it is licensed with.
	/// </summary>
	public abstract class UltraLicenseAttributeBase : Attribute
	{
		private string componentName;

		/// <summary>
		/// Creates the attribute for the named component.
		/// </summary>
		protected UltraLicenseAttributeBase(string componentName)
		{
			this.componentName = componentName;
		}

		/// <summary>The name of the licensed component.</summary>
		public string ComponentName { get { return this.componentName; } }

		/// <summary>The products whose licence covers the component.</summary>
		public abstract UltraProductInfoBase[] LicensedWithProducts { get; }
	}

	/// <summary>
	/// The licence of a component. Without a licence key it is a trial licence.
	/// </summary>
	public class UltraLicense : License
	{
		private Type type;
		private string componentName;
		private UltraProductInfoBase[] products;
		private string key;

		internal UltraLicense(Type type, string componentName, UltraProductInfoBase[] products, string key)
		{
			this.type = type;
			this.componentName = componentName;
			this.products = products;
			this.key = key;
		}

		/// <summary>The licence key; empty for a trial licence.</summary>
		public override string LicenseKey { get { return this.key; } }

		/// <summary>True if the licence has no key: the component runs as a trial version.</summary>
		public bool IsTrial { get { return this.key == null || this.key.Length == 0; } }

		/// <summary>The licensed type.</summary>
		public Type LicensedType { get { return this.type; } }

		/// <summary>The name of the licensed component.</summary>
		public string ComponentName { get { return this.componentName; } }

		/// <summary>The products whose licence covers the component.</summary>
		public UltraProductInfoBase[] LicensedWithProducts { get { return this.products; } }

		/// <summary>
		/// Lets go of the licensed type and products.
		/// </summary>
		public override void Dispose()
		{
			this.type = null;
			this.products = null;
		}
	}

	/// <summary>
	/// Gives a component marked with an <see cref="UltraLicenseAttributeBase"/> its licence. This stand-in holds no
	/// licence keys, so every licence it gives is a trial licence, at design time and at run time alike.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Returns a trial licence for a type marked with an UltraLicense attribute; for any other type, throws a
		/// LicenseException (or returns null when exceptions are not allowed).
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			UltraLicenseAttributeBase attribute = (UltraLicenseAttributeBase)Attribute.GetCustomAttribute(type, typeof(UltraLicenseAttributeBase), true);
			if (attribute == null)
			{
				if (allowExceptions)
					throw new LicenseException(type, instance, type.FullName + " carries no UltraLicense attribute, so no licence can be given for it.");
				return null;
			}
			return new UltraLicense(type, attribute.ComponentName, attribute.LicensedWithProducts, string.Empty);
		}
	}
}
