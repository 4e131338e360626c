// Stand-in for the maker's calc manager control (Infragistics.WebUI.UltraWebCalcManager, not in this repository): a
// control placed on the page next to the grid that keeps the network of participants, references and formulas, compiles
// formula text and computes the formulas through the participants' references. Written from the grid's callers.
//
// Formula text: numbers, "text", references in brackets ([UnitPrice], [../Orders/Amount], [Amount()], [Amount(*)]),
// the operators + - * / ^ & = <> < > <= >= with parentheses, and the functions sum, avg, count, min and max, whose
// arguments may be references standing for many values (a column, a range).
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web.UI;

using Infragistics.WebUI.CalcEngine;

namespace Infragistics.WebUI.UltraWebCalcManager
{
	/// <summary>
	/// Computes the formulas of the controls (participants) on its page.
	/// </summary>
	[ToolboxData( "<{0}:UltraWebCalcManager runat=server></{0}:UltraWebCalcManager>" )]
	public class UltraWebCalcManager : Control, IUltraCalcManager
	{
		private ArrayList participants = new ArrayList( );
		private ArrayList references = new ArrayList( );
		private ArrayList formulas = new ArrayList( );

		/// <summary>Raised for the reference of each formula whose results became out of date.</summary>
		public event UltraCalcReferenceEventHandler CalcEngineDirtyValue;

		#region Network

		/// <summary>Registers a participant; its formulas are computed again.</summary>
		public void AddParticipant( IUltraCalcParticipant participant )
		{
			if ( ! this.participants.Contains( participant ) )
				this.participants.Add( participant );
			foreach ( Formula formula in this.formulas )
				this.Dirty( formula );
		}

		/// <summary>Unregisters a participant.</summary>
		public void RemoveParticipant( IUltraCalcParticipant participant )
		{
			this.participants.Remove( participant );
		}

		/// <summary>Adds a reference (once).</summary>
		public void AddReference( IUltraCalcReference reference )
		{
			if ( null != reference && ! this.references.Contains( reference ) )
				this.references.Add( reference );
		}

		/// <summary>Removes a reference and the formulas that belong to it.</summary>
		public void RemoveReference( IUltraCalcReference reference )
		{
			this.references.Remove( reference );
			for ( int i = this.formulas.Count - 1; i >= 0; i-- )
			{
				if ( ( (Formula)this.formulas[i] ).BaseReference.Equals( reference ) )
					this.formulas.RemoveAt( i );
			}
		}

		/// <summary>Compiles <paramref name="formula"/>; a syntax error is reported through the result.</summary>
		public IUltraCalcFormula CompileFormula( IUltraCalcReference reference, string formula )
		{
			return new Formula( reference, formula );
		}

		/// <summary>Adds a compiled formula; it is computed with the next <see cref="EnsureCalculated"/>.</summary>
		public void AddFormula( IUltraCalcFormula formula )
		{
			Formula f = formula as Formula;
			if ( null == f || this.formulas.Contains( f ) )
				return;
			this.formulas.Add( f );
			this.Dirty( f );
		}

		/// <summary>Removes a formula.</summary>
		public void RemoveFormula( IUltraCalcFormula formula )
		{
			this.formulas.Remove( formula );
		}

		/// <summary>The formulas that use the value of <paramref name="reference"/>, and those using theirs, are computed again.</summary>
		public void NotifyValueChanged( IUltraCalcReference reference )
		{
			ArrayList changed = new ArrayList( );
			changed.Add( reference );
			for ( int i = 0; i < changed.Count; i++ )
			{
				foreach ( Formula formula in this.formulas )
				{
					if ( ! changed.Contains( formula.BaseReference ) && formula.Uses( (IUltraCalcReference)changed[i] ) )
					{
						this.Dirty( formula );
						changed.Add( formula.BaseReference );
					}
				}
			}
		}

		/// <summary>Finds a reference by its fully qualified name: the first name is that of a participant's root.</summary>
		public IUltraCalcReference GetReference( string reference )
		{
			RefParser parser;
			try
			{
				parser = new RefParser( reference );
			}
			catch ( FormatException ex )
			{
				return new UltraCalcReferenceError( reference, ex.Message );
			}

			RefTuple first = null;
			foreach ( RefTuple tuple in parser )
			{
				first = tuple;
				break;
			}
			foreach ( IUltraCalcParticipant participant in this.participants )
			{
				IUltraCalcReference root = participant.RootReference;
				if ( parser.IsFullyQualified && null != first && null != root && 0 == string.Compare( root.ElementName, first.Name, true, CultureInfo.InvariantCulture ) )
					return root.CreateReference( reference );
			}

			return new UltraCalcReferenceError( reference, "No participant named in '" + reference + "'." );
		}

		private void Dirty( Formula formula )
		{
			formula.IsDirty = true;
			if ( null != this.CalcEngineDirtyValue )
				this.CalcEngineDirtyValue( this, new UltraCalcReferenceEventArgs( formula.BaseReference ) );
		}

		#endregion

		#region Calculation

		/// <summary>
		/// Computes the out-of-date formulas of the references within <paramref name="reference"/>, each after the formulas
		/// whose results it uses, and writes every result to its target reference. Formulas with a syntax error write the
		/// error to their targets.
		/// </summary>
		public void EnsureCalculated( IUltraCalcReference reference, bool wait )
		{
			// Reading a reference's formula compiles and adds it when it is not yet.
			ArrayList pending = new ArrayList( );
			foreach ( IUltraCalcReference r in (ArrayList)this.references.Clone( ) )
			{
				if ( r.IsDisposedReference || ! Contains( reference, r ) )
					continue;
				Formula formula = r.Formula as Formula;
				if ( null != formula && ( formula.HasSyntaxError || this.formulas.Contains( formula ) ) && ! pending.Contains( formula ) )
					pending.Add( formula );
			}
			foreach ( Formula formula in this.formulas )
			{
				if ( ! pending.Contains( formula ) && ! formula.BaseReference.IsDisposedReference && Contains( reference, formula.BaseReference ) )
					pending.Add( formula );
			}

			ArrayList ordered = new ArrayList( );
			ArrayList visiting = new ArrayList( );
			foreach ( Formula formula in pending )
				this.Order( formula, pending, ordered, visiting );

			foreach ( Formula formula in ordered )
			{
				if ( formula.IsDirty || formula.HasSyntaxError )
				{
					formula.Calculate( );
					formula.IsDirty = false;
				}
			}
		}

		private static bool Contains( IUltraCalcReference container, IUltraCalcReference reference )
		{
			try
			{
				return null == container || container.ContainsReference( reference );
			}
			catch ( Exception )
			{
				return false;
			}
		}

		// Places the formulas whose results formula uses before it; a formula met again while being placed is circular.
		private void Order( Formula formula, ArrayList pending, ArrayList ordered, ArrayList visiting )
		{
			if ( ordered.Contains( formula ) )
				return;
			if ( visiting.Contains( formula ) )
			{
				for ( int i = visiting.IndexOf( formula ); i < visiting.Count; i++ )
					( (Formula)visiting[i] ).IsCircular = true;
				return;
			}
			visiting.Add( formula );
			foreach ( Formula other in pending )
			{
				if ( other != formula && formula.Uses( other.BaseReference ) )
				{
					this.Order( other, pending, ordered, visiting );
					if ( other.IsDirty )
						formula.IsDirty = true;
				}
			}
			visiting.Remove( formula );
			ordered.Add( formula );
		}

		#endregion

		#region Formula

		// A compiled formula: the expression tree, the references it names and the reference its results go to.
		private class Formula : IUltraCalcFormula
		{
			private IUltraCalcReference baseReference;
			private string formulaString;
			private string syntaxError;
			private Node root;
			private ArrayList tokens = new ArrayList( );
			internal bool IsDirty = true;
			internal bool IsCircular = false;

			internal Formula( IUltraCalcReference baseReference, string formulaString )
			{
				this.baseReference = baseReference;
				this.formulaString = formulaString;
				try
				{
					this.root = new Parser( this, formulaString ).Parse( );
				}
				catch ( FormatException ex )
				{
					this.syntaxError = ex.Message;
				}
			}

			public string FormulaString { get { return this.formulaString; } }
			public bool HasSyntaxError { get { return null != this.syntaxError; } }
			public string SyntaxError { get { return this.syntaxError; } }
			public IUltraCalcReference BaseReference { get { return this.baseReference; } }

			// Creates the reference named in the formula, relative to the base reference.
			internal int AddToken( string text )
			{
				this.tokens.Add( this.baseReference.CreateReference( text ) );
				return this.tokens.Count - 1;
			}

			// True if the formula names reference, a part of it, or something it is part of.
			internal bool Uses( IUltraCalcReference reference )
			{
				RefBase other = reference as RefBase;
				if ( null == other )
					return false;
				other = other.WrappedReference;
				foreach ( IUltraCalcReference token in this.tokens )
				{
					RefBase t = token as RefBase;
					if ( null == t || t is UltraCalcReferenceError )
						continue;
					t = t.WrappedReference;
					try
					{
						if ( t.Equals( other ) || t.ContainsReference( other ) || other.ContainsReference( t ) )
							return true;
					}
					catch ( Exception )
					{
					}
				}
				return false;
			}

			// Computes the formula for each of its targets: the base reference, or each reference it stands for.
			internal void Calculate( )
			{
				ArrayList targets = new ArrayList( );
				if ( this.baseReference.IsEnumerable )
				{
					foreach ( IUltraCalcReference target in this.baseReference.References )
						targets.Add( target );
				}
				else
					targets.Add( this.baseReference );

				foreach ( IUltraCalcReference target in targets )
				{
					UltraCalcValue value;
					if ( this.HasSyntaxError )
						value = UltraCalcValue.CreateError( "#SYNTAX: " + this.syntaxError );
					else if ( this.IsCircular )
						value = UltraCalcValue.CreateError( "#CIRCULAR: " + this.formulaString );
					else
					{
						try
						{
							value = this.root.Evaluate( this, target );
						}
						catch ( Exception ex )
						{
							value = UltraCalcValue.CreateError( "#VALUE: " + ex.Message );
						}
					}
					target.Value = value;
				}
			}

			// The token resolved for target: the cell of the target's row, the cells of the target's rows, ...; the target
			// itself (a formula using its own result) is circular.
			internal IUltraCalcReference Resolve( int token, IUltraCalcReference target )
			{
				IUltraCalcReference reference = (IUltraCalcReference)this.tokens[token];
				if ( reference is UltraCalcReferenceError )
					return reference;
				IUltraCalcReference resolved = target.ResolveReference( reference, ResolveReferenceType.Default );
				return target.Equals( resolved ) ? this.Circular( target ) : null == resolved ? reference : resolved;
			}

			internal IUltraCalcReference Circular( IUltraCalcReference target )
			{
				return new UltraCalcReferenceError( target.AbsoluteName, "#CIRCULAR: " + this.formulaString );
			}
		}

		#endregion

		#region Expression tree

		private abstract class Node
		{
			internal abstract UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target );

			// The values a function argument stands for: each item of a reference, or the argument's value.
			internal virtual void AddValues( Formula formula, IUltraCalcReference target, ArrayList values )
			{
				values.Add( this.Evaluate( formula, target ) );
			}
		}

		private class ConstantNode : Node
		{
			private object value;

			internal ConstantNode( object value ) { this.value = value; }

			internal override UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target )
			{
				return new UltraCalcValue( this.value );
			}
		}

		private class RefNode : Node
		{
			private int token;

			internal RefNode( int token ) { this.token = token; }

			internal override UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target )
			{
				IUltraCalcReference reference = formula.Resolve( this.token, target );
				if ( reference.IsEnumerable )
					return UltraCalcValue.CreateError( "#VALUE: '" + reference.AbsoluteName + "' stands for several values." );
				UltraCalcValue value = reference.Value;
				return null == value ? new UltraCalcValue( null ) : value;
			}

			internal override void AddValues( Formula formula, IUltraCalcReference target, ArrayList values )
			{
				IUltraCalcReference reference = formula.Resolve( this.token, target );
				if ( ! reference.IsEnumerable )
				{
					values.Add( null == reference.Value ? new UltraCalcValue( null ) : reference.Value );
					return;
				}
				foreach ( IUltraCalcReference item in reference.References )
				{
					IUltraCalcReference r = target.Equals( item ) ? formula.Circular( target ) : item;
					values.Add( null == r.Value ? new UltraCalcValue( null ) : r.Value );
				}
			}
		}

		private class UnaryNode : Node
		{
			private Node operand;

			internal UnaryNode( Node operand ) { this.operand = operand; }

			internal override UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target )
			{
				UltraCalcValue value = this.operand.Evaluate( formula, target );
				return value.IsError ? value : Number( -ToNumber( value ) );
			}
		}

		private class BinaryNode : Node
		{
			private string op;
			private Node left;
			private Node right;

			internal BinaryNode( string op, Node left, Node right )
			{
				this.op = op;
				this.left = left;
				this.right = right;
			}

			internal override UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target )
			{
				UltraCalcValue a = this.left.Evaluate( formula, target );
				if ( a.IsError )
					return a;
				UltraCalcValue b = this.right.Evaluate( formula, target );
				if ( b.IsError )
					return b;

				switch ( this.op )
				{
					case "&":
						return new UltraCalcValue( a.ToString( ) + b.ToString( ) );
					case "=": case "<>": case "<": case ">": case "<=": case ">=":
						return new UltraCalcValue( Compare( this.op, a, b ) );
				}

				decimal x = ToNumber( a ), y = ToNumber( b );
				switch ( this.op )
				{
					case "+": return Number( x + y );
					case "-": return Number( x - y );
					case "*": return Number( x * y );
					case "/":
						if ( 0 == y )
							return UltraCalcValue.CreateError( "#DIV/0!" );
						return Number( x / y );
					default:
						return Number( (decimal)Math.Pow( (double)x, (double)y ) );
				}
			}

			private static bool Compare( string op, UltraCalcValue a, UltraCalcValue b )
			{
				decimal x, y;
				int c = IsNumber( a, out x ) && IsNumber( b, out y )
					? x.CompareTo( y )
					: string.Compare( a.ToString( ), b.ToString( ), true, CultureInfo.InvariantCulture );
				switch ( op )
				{
					case "=": return 0 == c;
					case "<>": return 0 != c;
					case "<": return c < 0;
					case ">": return c > 0;
					case "<=": return c <= 0;
					default: return c >= 0;
				}
			}
		}

		private class FunctionNode : Node
		{
			private string name;
			private Node[] arguments;

			internal FunctionNode( string name, Node[] arguments )
			{
				this.name = name;
				this.arguments = arguments;
			}

			internal override UltraCalcValue Evaluate( Formula formula, IUltraCalcReference target )
			{
				ArrayList values = new ArrayList( );
				foreach ( Node argument in this.arguments )
					argument.AddValues( formula, target, values );

				decimal sum = 0, min = 0, max = 0;
				int count = 0;
				foreach ( UltraCalcValue value in values )
				{
					if ( value.IsError )
						return value;
					decimal number;
					if ( value.IsNull || ! IsNumber( value, out number ) )
						continue;
					min = 0 == count ? number : Math.Min( min, number );
					max = 0 == count ? number : Math.Max( max, number );
					sum += number;
					count++;
				}

				switch ( this.name )
				{
					case "sum": return Number( sum );
					case "count": return new UltraCalcValue( count );
					case "avg":
						if ( 0 == count )
							return UltraCalcValue.CreateError( "#DIV/0!" );
						return Number( sum / count );
					case "min": return new UltraCalcValue( 0 == count ? (object)null : min );
					default: return new UltraCalcValue( 0 == count ? (object)null : max );
				}
			}
		}

		private static bool IsNumber( UltraCalcValue value, out decimal number )
		{
			number = 0;
			object v = value.Value;
			if ( v is string )
				return decimal.TryParse( (string)v, NumberStyles.Number, CultureInfo.InvariantCulture, out number );
			if ( v is bool )
			{
				number = (bool)v ? 1 : 0;
				return true;
			}
			if ( v is IConvertible && ! ( v is DateTime ) && ! ( v is char ) )
			{
				try
				{
					number = Convert.ToDecimal( v, CultureInfo.InvariantCulture );
					return true;
				}
				catch ( OverflowException )
				{
				}
			}
			return false;
		}

		// A number without the trailing zeros decimal arithmetic keeps (2.5 * 4 is 10, not 10.0).
		private static UltraCalcValue Number( decimal number )
		{
			return new UltraCalcValue( number / 1.000000000000000000000000000000000m );
		}

		// The value as a number: empty counts 0; anything else that is not a number is an error.
		private static decimal ToNumber( UltraCalcValue value )
		{
			decimal number;
			if ( value.IsNull )
				return 0;
			if ( ! IsNumber( value, out number ) )
				throw new InvalidCastException( "'" + value.ToString( ) + "' is not a number." );
			return number;
		}

		#endregion

		#region Parser

		// Recursive descent over the formula text; any error is a FormatException (the formula's syntax error).
		private class Parser
		{
			private static readonly string[] Functions = { "sum", "avg", "count", "min", "max" };
			private Formula formula;
			private string text;
			private int pos;

			internal Parser( Formula formula, string text )
			{
				this.formula = formula;
				this.text = null == text ? string.Empty : text;
			}

			internal Node Parse( )
			{
				this.SkipBlanks( );
				if ( this.pos < this.text.Length && '=' == this.text[this.pos] )
					this.pos++;
				Node node = this.Comparison( );
				this.SkipBlanks( );
				if ( this.pos < this.text.Length )
					throw this.Error( "unexpected '" + this.text[this.pos] + "'" );
				return node;
			}

			private FormatException Error( string message )
			{
				return new FormatException( message + " at position " + ( this.pos + 1 ).ToString( CultureInfo.InvariantCulture ) + " of '" + this.text + "'." );
			}

			private void SkipBlanks( )
			{
				while ( this.pos < this.text.Length && char.IsWhiteSpace( this.text[this.pos] ) )
					this.pos++;
			}

			private string Operator( params string[] ops )
			{
				this.SkipBlanks( );
				foreach ( string op in ops )
				{
					if ( string.CompareOrdinal( this.text, this.pos, op, 0, op.Length ) == 0 )
					{
						this.pos += op.Length;
						return op;
					}
				}
				return null;
			}

			private Node Comparison( )
			{
				Node left = this.Additive( );
				string op = this.Operator( "<=", ">=", "<>", "=", "<", ">" );
				return null == op ? left : new BinaryNode( op, left, this.Additive( ) );
			}

			private Node Additive( )
			{
				Node node = this.Term( );
				for ( string op; null != ( op = this.Operator( "+", "-", "&" ) ); )
					node = new BinaryNode( op, node, this.Term( ) );
				return node;
			}

			private Node Term( )
			{
				Node node = this.Unary( );
				for ( string op; null != ( op = this.Operator( "*", "/" ) ); )
					node = new BinaryNode( op, node, this.Unary( ) );
				return node;
			}

			private Node Unary( )
			{
				string op = this.Operator( "-", "+" );
				if ( null != op )
				{
					Node operand = this.Unary( );
					return "-" == op ? new UnaryNode( operand ) : operand;
				}
				Node node = this.Primary( );
				return null != this.Operator( "^" ) ? new BinaryNode( "^", node, this.Unary( ) ) : node;
			}

			private Node Primary( )
			{
				this.SkipBlanks( );
				if ( this.pos >= this.text.Length )
					throw this.Error( "value expected" );

				char c = this.text[this.pos];
				if ( '(' == c )
				{
					this.pos++;
					Node node = this.Comparison( );
					if ( null == this.Operator( ")" ) )
						throw this.Error( "')' expected" );
					return node;
				}
				if ( '[' == c )
					return new RefNode( this.formula.AddToken( this.ReferenceText( ) ) );
				if ( '"' == c )
				{
					int end = this.text.IndexOf( '"', this.pos + 1 );
					if ( end < 0 )
						throw this.Error( "'\"' expected" );
					string s = this.text.Substring( this.pos + 1, end - this.pos - 1 );
					this.pos = end + 1;
					return new ConstantNode( s );
				}
				if ( char.IsDigit( c ) || '.' == c )
				{
					int start = this.pos;
					while ( this.pos < this.text.Length && ( char.IsDigit( this.text[this.pos] ) || '.' == this.text[this.pos] ) )
						this.pos++;
					decimal number;
					if ( ! decimal.TryParse( this.text.Substring( start, this.pos - start ), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number ) )
						throw this.Error( "malformed number" );
					return new ConstantNode( number );
				}
				if ( char.IsLetter( c ) )
				{
					int start = this.pos;
					while ( this.pos < this.text.Length && char.IsLetterOrDigit( this.text[this.pos] ) )
						this.pos++;
					string name = this.text.Substring( start, this.pos - start ).ToLower( CultureInfo.InvariantCulture );
					if ( Array.IndexOf( Functions, name ) < 0 )
						throw this.Error( "unknown function '" + name + "'" );
					if ( null == this.Operator( "(" ) )
						throw this.Error( "'(' expected" );
					ArrayList arguments = new ArrayList( );
					if ( null == this.Operator( ")" ) )
					{
						do
							arguments.Add( this.Comparison( ) );
						while ( null != this.Operator( "," ) );
						if ( null == this.Operator( ")" ) )
							throw this.Error( "')' expected" );
					}
					return new FunctionNode( name, (Node[])arguments.ToArray( typeof( Node ) ) );
				}
				throw this.Error( "unexpected '" + c + "'" );
			}

			// The text between '[' and the matching ']'; "\[" and "\]" stand for the brackets themselves.
			private string ReferenceText( )
			{
				StringBuilder sb = new StringBuilder( );
				for ( this.pos++; this.pos < this.text.Length; this.pos++ )
				{
					char c = this.text[this.pos];
					if ( '\\' == c && this.pos + 1 < this.text.Length )
					{
						char next = this.text[++this.pos];
						if ( '[' != next && ']' != next )
							sb.Append( c );
						sb.Append( next );
					}
					else if ( ']' == c )
					{
						this.pos++;
						if ( 0 == sb.ToString( ).Trim( ).Length )
							throw this.Error( "reference expected" );
						return sb.ToString( );
					}
					else
						sb.Append( c );
				}
				throw this.Error( "']' expected" );
			}
		}

		#endregion
	}
}
