using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// This class supplies well known strings that are useful
	/// for associating attributes with classes etc. Using this 
	/// helps to minimize later recompiles if you need to change
	/// assembly names. 
	/// </summary>
	internal class AssemblyRef
	{
		/// <summary>
		/// Version and token must match the deployed assembly exactly, or types named through these
		/// strings fail to load.
		/// </summary>
		public const string Designer	= "Infragistics.WebUI.UltraWebGrid.v4.3.Design, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		public const string FormulaBuilderDesign	= "Infragistics.WebUI.UltraWebCalcManager.v4.3.Design, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		public const string Design = "Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"; 
		/// <summary>
		/// Base name of the embedded strings resource, without culture or extension.
		/// </summary>
		public const string BaseResourceName = "Infragistics.WebUI.UltraWebGrid.Strings";
	}
}
