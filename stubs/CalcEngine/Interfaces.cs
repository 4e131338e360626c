// Stand-in for Infragistics.WebUI.CalcEngine (the maker's calculation engine, not in this repository): the interfaces,
// enums, event arguments and value type through which the grid and a calc manager talk, written from their callers.
using System;
using System.Collections;
using System.Globalization;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// An element of a calculation network: a value, a set of values or a container of such elements.
	/// </summary>
	public interface IUltraCalcReference
	{
		/// <summary>Fully qualified name of the element, starting with "//" and the control's name.</summary>
		string AbsoluteName { get; }

		/// <summary>Name of the element within its parent.</summary>
		string ElementName { get; }

		/// <summary>Value of the element.</summary>
		UltraCalcValue Value { get; set; }

		/// <summary>Formula whose result is written to this element, if any.</summary>
		IUltraCalcFormula Formula { get; }

		/// <summary>True if the element stands for several values (see <see cref="References"/>).</summary>
		bool IsEnumerable { get; }

		/// <summary>The single references this element stands for.</summary>
		IUltraCalcReferenceCollection References { get; }

		/// <summary>True if the element no longer belongs to a live control.</summary>
		bool IsDisposedReference { get; }

		/// <summary>Creates the reference named by <paramref name="reference"/>, relative to this one unless it is fully qualified.</summary>
		IUltraCalcReference CreateReference( string reference );

		/// <summary>Narrows <paramref name="reference"/> to what it means in the context of this element.</summary>
		IUltraCalcReference ResolveReference( IUltraCalcReference reference, ResolveReferenceType referenceType );

		/// <summary>True if <paramref name="reference"/> is this element or part of it.</summary>
		bool ContainsReference( IUltraCalcReference reference );
	}

	/// <summary>
	/// The single references an enumerable reference stands for.
	/// </summary>
	public interface IUltraCalcReferenceCollection : IEnumerable
	{
	}

	/// <summary>
	/// A compiled formula.
	/// </summary>
	public interface IUltraCalcFormula
	{
		/// <summary>The formula text as given.</summary>
		string FormulaString { get; }

		/// <summary>True if the text could not be compiled.</summary>
		bool HasSyntaxError { get; }

		/// <summary>Description of the syntax error, or null.</summary>
		string SyntaxError { get; }

		/// <summary>The reference the formula belongs to (its result is written there).</summary>
		IUltraCalcReference BaseReference { get; }
	}

	/// <summary>
	/// A control that computes formulas for the participants registered with it.
	/// </summary>
	public interface IUltraCalcManager
	{
		/// <summary>Compiles <paramref name="formula"/> for the reference it belongs to.</summary>
		IUltraCalcFormula CompileFormula( IUltraCalcReference reference, string formula );

		/// <summary>Adds a compiled formula to the network.</summary>
		void AddFormula( IUltraCalcFormula formula );

		/// <summary>Removes a formula from the network.</summary>
		void RemoveFormula( IUltraCalcFormula formula );

		/// <summary>Registers a control whose references take part in calculations.</summary>
		void AddParticipant( IUltraCalcParticipant participant );

		/// <summary>Unregisters a participant.</summary>
		void RemoveParticipant( IUltraCalcParticipant participant );

		/// <summary>Adds a reference to the network.</summary>
		void AddReference( IUltraCalcReference reference );

		/// <summary>Removes a reference from the network.</summary>
		void RemoveReference( IUltraCalcReference reference );

		/// <summary>Tells the network that the value of <paramref name="reference"/> changed.</summary>
		void NotifyValueChanged( IUltraCalcReference reference );

		/// <summary>Computes every formula that <paramref name="reference"/> contains and that is not up to date.</summary>
		void EnsureCalculated( IUltraCalcReference reference, bool wait );

		/// <summary>Finds a reference by its fully qualified name among the participants.</summary>
		IUltraCalcReference GetReference( string reference );

		/// <summary>Raised for each reference whose value became out of date.</summary>
		event UltraCalcReferenceEventHandler CalcEngineDirtyValue;
	}

	/// <summary>
	/// A control whose references take part in calculations.
	/// </summary>
	public interface IUltraCalcParticipant
	{
		/// <summary>The reference of the control itself.</summary>
		IUltraCalcReference RootReference { get; }

		/// <summary>Rebuilds the control's references.</summary>
		void RecreateReference( );

		/// <summary>True if the calc manager's own settings do not apply to this participant.</summary>
		bool SuppressCalcSettings { get; }

		/// <summary>The references a formula editor may offer for a formula of <paramref name="formulaProvider"/>.</summary>
		ReferenceNode GetDesignerReferences( IFormulaProvider formulaProvider );
	}

	/// <summary>
	/// An object that carries a formula (a column, a footer).
	/// </summary>
	public interface IFormulaProvider
	{
		/// <summary>The participant the object belongs to.</summary>
		IUltraCalcParticipant Participant { get; }

		/// <summary>The reference the formula's result is written to.</summary>
		IUltraCalcReference Reference { get; }

		/// <summary>The calc manager in use.</summary>
		IUltraCalcManager CalcManager { get; }
	}

	/// <summary>
	/// How far <see cref="IUltraCalcReference.ResolveReference"/> narrows a reference.
	/// </summary>
	public enum ResolveReferenceType
	{
		/// <summary>Narrow the reference to the context (a row's cell, a rows collection's cells).</summary>
		Default = 0,
		/// <summary>Resolve even references that carry a marked (range) tuple elsewhere.</summary>
		ForceResolution = 1
	}

	/// <summary>
	/// Which child references <see cref="RefBase.GetChildReferences"/> returns.
	/// </summary>
	public enum ChildReferenceType
	{
		/// <summary>All child references.</summary>
		All = 0,
		/// <summary>Only those that carry a formula.</summary>
		Formulas = 1
	}

	/// <summary>
	/// A node of the reference tree offered to a formula editor.
	/// </summary>
	public class ReferenceNode
	{
		private IUltraCalcReference reference;
		private ReferenceNode[] childReferences;

		/// <summary>Creates an empty node.</summary>
		public ReferenceNode( ) { }

		/// <summary>Creates a node for <paramref name="reference"/> with the given children.</summary>
		public ReferenceNode( IUltraCalcReference reference, ReferenceNode[] childReferences, bool isLeaf )
		{
			this.reference = reference;
			this.childReferences = childReferences;
		}

		/// <summary>The reference of this node.</summary>
		public IUltraCalcReference Reference { get { return this.reference; } set { this.reference = value; } }

		/// <summary>The child nodes, or null.</summary>
		public ReferenceNode[] ChildReferences { get { return this.childReferences; } set { this.childReferences = value; } }
	}

	/// <summary>
	/// Arguments of <see cref="IUltraCalcManager.CalcEngineDirtyValue"/>.
	/// </summary>
	public class UltraCalcReferenceEventArgs : EventArgs
	{
		private IUltraCalcReference reference;

		/// <summary>Creates the arguments for <paramref name="reference"/>.</summary>
		public UltraCalcReferenceEventArgs( IUltraCalcReference reference )
		{
			this.reference = reference;
		}

		/// <summary>The reference concerned.</summary>
		public IUltraCalcReference Reference { get { return this.reference; } }
	}

	/// <summary>
	/// Handler of <see cref="IUltraCalcManager.CalcEngineDirtyValue"/>.
	/// </summary>
	public delegate void UltraCalcReferenceEventHandler( object sender, UltraCalcReferenceEventArgs e );

	/// <summary>
	/// A value in a calculation: a plain value (number, text, date, null) or an error.
	/// </summary>
	public class UltraCalcValue
	{
		private object value;
		private string errorMessage;

		/// <summary>Wraps a plain value; DBNull counts as null.</summary>
		public UltraCalcValue( object value )
		{
			this.value = value is DBNull ? null : value;
		}

		/// <summary>Creates an error value with the given message.</summary>
		public static UltraCalcValue CreateError( string message )
		{
			UltraCalcValue error = new UltraCalcValue( null );
			error.errorMessage = null == message || 0 == message.Length ? "#ERROR" : message;
			return error;
		}

		/// <summary>The plain value (null for errors).</summary>
		public object Value { get { return this.value; } }

		/// <summary>True for an error value.</summary>
		public bool IsError { get { return null != this.errorMessage; } }

		/// <summary>The error's message, or null.</summary>
		public string ErrorMessage { get { return this.errorMessage; } }

		/// <summary>True if there is neither a value nor an error.</summary>
		public bool IsNull { get { return ! this.IsError && null == this.value; } }

		/// <summary>The error message, or the value as text.</summary>
		public override string ToString( )
		{
			if ( this.IsError )
				return this.errorMessage;
			return null == this.value ? string.Empty : Convert.ToString( this.value, CultureInfo.InvariantCulture );
		}
	}
}
