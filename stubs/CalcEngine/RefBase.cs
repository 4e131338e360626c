// Stand-in for Infragistics.WebUI.CalcEngine (the maker's calculation engine, not in this repository): the base of all
// references, the unanchored wrapper and the error reference, written from the grid's reference classes that derive
// from them.
using System;
using System.Collections;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// Base of the references of a calculation network. A reference names an element of a participant (a control, band,
	/// column, row, cell, footer ...); subclasses supply the name, the parent and the look-up of child elements, this class
	/// the naming, parsing and the general logic.
	/// </summary>
	public abstract class RefBase : IUltraCalcReference
	{
		private RefParser parsedReference;
		private string parsedName;
		private RefParser relativeReference;
		private UltraCalcValue value;

		#region Names

		/// <summary>Fully qualified name: the parent's name, '/', and the element name ("//" for the root).</summary>
		public virtual string AbsoluteName
		{
			get
			{
				RefBase parent = this.BaseParent;
				return ( null == parent ? "//" : parent.AbsoluteName + "/" ) + this.ElementName;
			}
		}

		/// <summary>Name of the element within its parent.</summary>
		public abstract string ElementName { get; }

		/// <summary>The parent reference, null for the root of a participant.</summary>
		public abstract RefBase BaseParent { get; }

		/// <summary>The parsed <see cref="AbsoluteName"/> (parsed again whenever the name changes).</summary>
		public virtual RefParser ParsedReference
		{
			get
			{
				string name = this.AbsoluteName;
				if ( null == this.parsedReference || name != this.parsedName )
				{
					this.parsedReference = new RefParser( name );
					this.parsedName = name;
				}
				return this.parsedReference;
			}
		}

		/// <summary>The reference as written where it was created (in a formula), if it was created from text.</summary>
		public RefParser RelativeReference
		{
			get { return this.relativeReference; }
			set { this.relativeReference = value; }
		}

		/// <summary>False for a reference that is resolved anew in each context (<see cref="RefUnAnchored"/>).</summary>
		public virtual bool IsAnchored { get { return true; } }

		/// <summary>True for a reference to a range of items.</summary>
		public virtual bool IsRange { get { return false; } }

		/// <summary>The reference this one wraps; the reference itself unless it is a wrapper.</summary>
		public virtual RefBase WrappedReference { get { return this; } }

		/// <summary>The fully qualified name.</summary>
		public override string ToString( )
		{
			return this.AbsoluteName;
		}

		#endregion

		#region Creating references

		/// <summary>
		/// Creates the reference named by <paramref name="reference"/>: a fully qualified name is handed to the root of this
		/// participant, a relative one is walked from this reference. The result is unanchored and remembers the text.
		/// </summary>
		public virtual IUltraCalcReference CreateReference( string reference )
		{
			try
			{
				RefParser parser = new RefParser( reference );
				if ( 0 == parser.TupleCount )
					return new UltraCalcReferenceError( reference, "Malformed reference '" + reference + "'." );

				RefBase root = this;
				while ( parser.IsFullyQualified && null != root.BaseParent )
					root = root.BaseParent;
				if ( root != this )
					return root.CreateReference( reference );

				IUltraCalcReference result = this.BuildReference( parser, false );
				RefBase found = result as RefBase;
				if ( null == found || found is UltraCalcReferenceError )
					return result;
				if ( found.IsAnchored )
					found = new RefUnAnchored( found );
				found.RelativeReference = parser;
				return found;
			}
			catch ( Exception ex )
			{
				return new UltraCalcReferenceError( reference, ex.Message );
			}
		}

		/// <summary>Walks the tuples of <paramref name="newRef"/> from this reference and returns what they name.</summary>
		protected abstract IUltraCalcReference BuildReference( RefParser newRef, bool forceDataRef );

		/// <summary>The child element called <paramref name="name"/>.</summary>
		public virtual IUltraCalcReference FindItem( string name )
		{
			return this.NotFound( name );
		}

		/// <summary>The item with id <paramref name="index"/> of the child element called <paramref name="name"/>.</summary>
		public virtual IUltraCalcReference FindItem( string name, string index )
		{
			return this.NotFound( name );
		}

		/// <summary>The item at <paramref name="index"/> (or that many places from the current one) of the element <paramref name="name"/>.</summary>
		public virtual IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			return this.NotFound( name );
		}

		/// <summary>All items of the child element called <paramref name="name"/>.</summary>
		public virtual IUltraCalcReference FindAll( string name )
		{
			return this.NotFound( name );
		}

		/// <summary>The summary (footer) of the child element called <paramref name="name"/>.</summary>
		public virtual IUltraCalcReference FindSummaryItem( string name )
		{
			return this.NotFound( name );
		}

		private IUltraCalcReference NotFound( string name )
		{
			return new UltraCalcReferenceError( name, "'" + name + "' not found in '" + this.AbsoluteName + "'." );
		}

		/// <summary>The child references of this reference, or null if it has none.</summary>
		public virtual IUltraCalcReference[] GetChildReferences( ChildReferenceType referenceType )
		{
			return null;
		}

		#endregion

		#region Resolving and containment

		/// <summary>Narrows <paramref name="reference"/> to this context; the base leaves it as it is.</summary>
		public virtual IUltraCalcReference ResolveReference( IUltraCalcReference reference, ResolveReferenceType referenceType )
		{
			return reference;
		}

		/// <summary>True if <paramref name="inReference"/> is this element or one of its descendants.</summary>
		public virtual bool ContainsReference( IUltraCalcReference inReference )
		{
			return this.ContainsReferenceHelper( inReference, false );
		}

		/// <summary>
		/// True if this reference is <paramref name="inReference"/> (unless <paramref name="isProperSubset"/>) or one of its ancestors.
		/// </summary>
		protected virtual bool ContainsReferenceHelper( IUltraCalcReference inReference, bool isProperSubset )
		{
			RefBase other = inReference as RefBase;
			if ( null == other )
				return false;
			RefBase self = this.WrappedReference;
			for ( other = isProperSubset ? other.WrappedReference.BaseParent : other.WrappedReference; null != other; other = other.BaseParent )
			{
				if ( self.Equals( other ) )
					return true;
			}
			return false;
		}

		#endregion

		#region Values and formulas

		/// <summary>The formula whose result goes to this reference; null for a reference that carries none.</summary>
		public virtual IUltraCalcFormula Formula { get { return null; } }

		/// <summary>The value; the base keeps the last value set.</summary>
		public virtual UltraCalcValue Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>True for a reference whose value is stored data (a cell, a footer value).</summary>
		public virtual bool IsDataReference { get { return false; } }

		/// <summary>True once the element no longer belongs to a live participant.</summary>
		public virtual bool IsDisposedReference { get { return false; } }

		/// <summary>True if the reference stands for several items (see <see cref="References"/>).</summary>
		public virtual bool IsEnumerable { get { return false; } }

		/// <summary>True if calculations of this reference wait until its values are needed.</summary>
		public virtual bool RecalcDeferred { get { return false; } }

		/// <summary>The items this reference stands for, in the scope of its own name.</summary>
		public virtual IUltraCalcReferenceCollection References
		{
			get { return this.ScopedReferences( this.ParsedReference ); }
		}

		/// <summary>The items this reference stands for within the scope <paramref name="scopeRP"/>; the base: itself.</summary>
		public virtual IUltraCalcReferenceCollection ScopedReferences( RefParser scopeRP )
		{
			return new SingleReferenceCollection( this );
		}

		private class SingleReferenceCollection : IUltraCalcReferenceCollection
		{
			private IUltraCalcReference[] items;

			internal SingleReferenceCollection( IUltraCalcReference reference )
			{
				this.items = new IUltraCalcReference[] { reference };
			}

			public IEnumerator GetEnumerator( )
			{
				return this.items.GetEnumerator( );
			}
		}

		#endregion
	}

	/// <summary>
	/// Wraps a reference created from formula text so that it is resolved anew in each context (each row of a column
	/// formula, each rows collection of a footer formula). Everything else is handed to the wrapped reference.
	/// </summary>
	public class RefUnAnchored : RefBase
	{
		private RefBase reference;

		/// <summary>Wraps <paramref name="reference"/> (a wrapper is not wrapped twice).</summary>
		public RefUnAnchored( RefBase reference )
		{
			if ( null == reference )
				throw new ArgumentNullException( "reference" );
			this.reference = reference.WrappedReference;
		}

		/// <summary>The wrapped reference.</summary>
		public override RefBase WrappedReference { get { return this.reference; } }

		/// <summary>Always false.</summary>
		public override bool IsAnchored { get { return false; } }

		/// <summary>The text it was created from, if any, else the wrapped reference's parsed name.</summary>
		public override RefParser ParsedReference
		{
			get { return null != this.RelativeReference ? this.RelativeReference : this.reference.ParsedReference; }
		}

		/// <summary>See <see cref="RefBase.AbsoluteName"/>.</summary>
		public override string AbsoluteName { get { return this.reference.AbsoluteName; } }
		/// <summary>See <see cref="RefBase.ElementName"/>.</summary>
		public override string ElementName { get { return this.reference.ElementName; } }
		/// <summary>See <see cref="RefBase.BaseParent"/>.</summary>
		public override RefBase BaseParent { get { return this.reference.BaseParent; } }
		/// <summary>See <see cref="RefBase.IsRange"/>.</summary>
		public override bool IsRange { get { return this.reference.IsRange; } }

		/// <summary>See <see cref="RefBase.CreateReference"/>.</summary>
		public override IUltraCalcReference CreateReference( string reference )
		{
			return this.reference.CreateReference( reference );
		}

		/// <summary>Builds through the wrapped reference.</summary>
		protected override IUltraCalcReference BuildReference( RefParser newRef, bool forceDataRef )
		{
			return this.reference.CreateReference( newRef.ToString( ) );
		}

		/// <summary>See <see cref="RefBase.FindItem(string)"/>.</summary>
		public override IUltraCalcReference FindItem( string name ) { return this.reference.FindItem( name ); }
		/// <summary>See <see cref="RefBase.FindItem(string, string)"/>.</summary>
		public override IUltraCalcReference FindItem( string name, string index ) { return this.reference.FindItem( name, index ); }
		/// <summary>See <see cref="RefBase.FindItem(string, int, bool)"/>.</summary>
		public override IUltraCalcReference FindItem( string name, int index, bool isRelative ) { return this.reference.FindItem( name, index, isRelative ); }
		/// <summary>See <see cref="RefBase.FindAll"/>.</summary>
		public override IUltraCalcReference FindAll( string name ) { return this.reference.FindAll( name ); }
		/// <summary>See <see cref="RefBase.FindSummaryItem"/>.</summary>
		public override IUltraCalcReference FindSummaryItem( string name ) { return this.reference.FindSummaryItem( name ); }
		/// <summary>See <see cref="RefBase.GetChildReferences"/>.</summary>
		public override IUltraCalcReference[] GetChildReferences( ChildReferenceType referenceType ) { return this.reference.GetChildReferences( referenceType ); }

		/// <summary>See <see cref="RefBase.ResolveReference"/>.</summary>
		public override IUltraCalcReference ResolveReference( IUltraCalcReference reference, ResolveReferenceType referenceType )
		{
			return this.reference.ResolveReference( reference, referenceType );
		}

		/// <summary>See <see cref="RefBase.ContainsReference"/>.</summary>
		public override bool ContainsReference( IUltraCalcReference inReference ) { return this.reference.ContainsReference( inReference ); }

		/// <summary>See <see cref="RefBase.Formula"/>.</summary>
		public override IUltraCalcFormula Formula { get { return this.reference.Formula; } }

		/// <summary>See <see cref="RefBase.Value"/>.</summary>
		public override UltraCalcValue Value
		{
			get { return this.reference.Value; }
			set { this.reference.Value = value; }
		}

		/// <summary>See <see cref="RefBase.IsDataReference"/>.</summary>
		public override bool IsDataReference { get { return this.reference.IsDataReference; } }
		/// <summary>See <see cref="RefBase.IsDisposedReference"/>.</summary>
		public override bool IsDisposedReference { get { return this.reference.IsDisposedReference; } }
		/// <summary>See <see cref="RefBase.IsEnumerable"/>.</summary>
		public override bool IsEnumerable { get { return this.reference.IsEnumerable; } }
		/// <summary>See <see cref="RefBase.RecalcDeferred"/>.</summary>
		public override bool RecalcDeferred { get { return this.reference.RecalcDeferred; } }

		/// <summary>The wrapped reference's items in the scope of the text this one was created from.</summary>
		public override IUltraCalcReferenceCollection References
		{
			get { return this.reference.ScopedReferences( this.ParsedReference ); }
		}

		/// <summary>See <see cref="RefBase.ScopedReferences"/>.</summary>
		public override IUltraCalcReferenceCollection ScopedReferences( RefParser scopeRP )
		{
			return this.reference.ScopedReferences( scopeRP );
		}

		/// <summary>Equal to the wrapped reference, and to any wrapper of an equal reference.</summary>
		public override bool Equals( object obj )
		{
			RefUnAnchored other = obj as RefUnAnchored;
			return this.reference.Equals( null != other ? other.reference : obj );
		}

		/// <summary>The wrapped reference's hash code.</summary>
		public override int GetHashCode( )
		{
			return this.reference.GetHashCode( );
		}
	}

	/// <summary>
	/// The result of a reference that cannot be created or resolved; its value is an error carrying the message.
	/// </summary>
	public class UltraCalcReferenceError : RefBase
	{
		private string reference;
		private string message;

		/// <summary>An error with a message only.</summary>
		public UltraCalcReferenceError( string message ) : this( null, message ) { }

		/// <summary>An error for the reference text <paramref name="reference"/>.</summary>
		public UltraCalcReferenceError( string reference, string message )
		{
			this.reference = null == reference ? string.Empty : reference;
			this.message = null == message ? string.Empty : message;
		}

		/// <summary>Why the reference failed.</summary>
		public string Message { get { return this.message; } }

		/// <summary>The reference text.</summary>
		public override string AbsoluteName { get { return this.reference; } }
		/// <summary>The reference text.</summary>
		public override string ElementName { get { return this.reference; } }
		/// <summary>None.</summary>
		public override RefBase BaseParent { get { return null; } }

		/// <summary>An error stays an error whatever is walked from it.</summary>
		protected override IUltraCalcReference BuildReference( RefParser newRef, bool forceDataRef )
		{
			return this;
		}

		/// <summary>An error value carrying <see cref="Message"/>.</summary>
		public override UltraCalcValue Value
		{
			get { return UltraCalcValue.CreateError( this.message ); }
		}

		/// <summary>The message.</summary>
		public override string ToString( )
		{
			return this.message;
		}
	}
}
