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
	}

	/// <summary>
	/// Describes a product a component can be licensed with.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		/// <summary>
		/// Creates the description of a product.
		/// </summary>
		public UltraProductInfo(string name, string fullName, string code, Guid id, bool isSuite, ProductType productType, int majorVersion, int minorVersion)
		{
		}
	}

	/// <summary>
	/// Marks a licensed component with its name and the products it is licensed with.
	/// </summary>
	public abstract class UltraLicenseAttributeBase : Attribute
	{
		/// <summary>
		/// Creates the attribute for the named component.
		/// </summary>
		protected UltraLicenseAttributeBase(string componentName)
		{
		}

		/// <summary>The products whose licence covers the component.</summary>
		public abstract UltraProductInfoBase[] LicensedWithProducts { get; }
	}

	/// <summary>
	/// The licence of a component. Without a licence key it is a trial licence.
	/// </summary>
	public class UltraLicense : License
	{
		private string key;

		internal UltraLicense(string key)
		{
			this.key = key;
		}

		/// <summary>The licence key; empty for a trial licence.</summary>
		public override string LicenseKey { get { return this.key; } }

		/// <summary>True if the licence has no key: the component runs as a trial version.</summary>
		public bool IsTrial { get { return this.key == null || this.key.Length == 0; } }

		/// <summary>
		/// Nothing to let go of.
		/// </summary>
		public override void Dispose()
		{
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
			return new UltraLicense(string.Empty);
		}
	}
}
