// Stand-in for Infragistics.WebUI.Design (the maker's design-time assembly, not in this repository): the attributes
// and interfaces the grid uses to describe itself to the designer, written from their callers.
using System;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Names the arguments that the client-side handler of an event receives, e.g. "gridName, cellId".
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ClientSideEventArgumentsAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute with the JavaScript parameter list of the event.
		/// </summary>
		public ClientSideEventArgumentsAttribute(string arguments)
		{
		}
	}

	/// <summary>
	/// Tells the designer whether editing the property switches the page editor to its design view.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SwitchToDesignViewAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute.
		/// </summary>
		public SwitchToDesignViewAttribute(bool switchToDesignView)
		{
		}
	}

	/// <summary>
	/// Names the XML namespace of the schema the page editor uses for the control's markup.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntellisenseTargetNamespaceAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute with the schema namespace.
		/// </summary>
		public IntellisenseTargetNamespaceAttribute(string targetNamespace)
		{
		}
	}

	/// <summary>
	/// Implemented by controls whose client-side events the designer edits.
	/// </summary>
	public interface IGetClientSideEvents
	{
		/// <summary>
		/// The object that holds the client-side event handler names.
		/// </summary>
		object GetClientSideEvents();

		/// <summary>
		/// The name under which the control is known on the client.
		/// </summary>
		string GetClientSideControlName();
	}

	/// <summary>
	/// Implemented by controls that render their own design-time HTML.
	/// </summary>
	public interface IProvideDesignTimeHtml
	{
		/// <summary>
		/// The HTML the designer shows for the control.
		/// </summary>
		string GetDesignTimeHtml();
	}
}
