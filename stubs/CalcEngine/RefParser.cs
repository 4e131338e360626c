// Stand-in for Infragistics.WebUI.CalcEngine (the maker's calculation engine, not in this repository): the parser of
// reference names, written from the grid's callers.
//
// A reference is a list of tuples separated by '/'. It is fully qualified when it starts with "//" (the first tuple is
// then the control's name) and relative when it starts with "..". A tuple is ".." (the parent), or a name followed by an
// optional scope in parentheses: "()" the summary (footer) of that name, "(*)" all of its items, "(n)" the item at index
// n, "(+n)" / "(-n)" the item n places after / before the current one, "(a:b)" the items a to b (a marked tuple), any
// other text the item with that id. A name without a scope has the default scope, except the last one, which means the
// item of the current context. '\' escapes the next character; a reference may be written inside '[' and ']'.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// One element (tuple) of a parsed reference.
	/// </summary>
	public class RefTuple
	{
		/// <summary>Kind of tuple.</summary>
		public enum RefType
		{
			/// <summary>A named element (control, band, column, ...).</summary>
			Band = 0,
			/// <summary>"..": the parent of the current element.</summary>
			Parent = 1,
			/// <summary>"name()": the summary (footer) of the named element.</summary>
			Summary = 2
		}

		/// <summary>Scope of a named tuple.</summary>
		public enum RefScope
		{
			/// <summary>No scope given (on a tuple other than the last).</summary>
			Default = 0,
			/// <summary>No scope given on the last tuple: the item of the current context.</summary>
			Current = 1,
			/// <summary>"(*)": all items.</summary>
			GridSet = 2,
			/// <summary>"(+n)" / "(-n)": relative to the current item.</summary>
			Relative = 3,
			/// <summary>"(n)" or "(a:b)": by index.</summary>
			Indexed = 4,
			/// <summary>"(id)": by id.</summary>
			ID = 5
		}

		private RefType type;
		private string name;
		private RefScope scope;
		private int scopeIndex;
		private int scopeEndIndex;
		private string scopeID;
		private bool marked;

		internal RefTuple( RefType type, string name, RefScope scope, int scopeIndex, int scopeEndIndex, string scopeID, bool marked )
		{
			this.type = type;
			this.name = name;
			this.scope = scope;
			this.scopeIndex = scopeIndex;
			this.scopeEndIndex = scopeEndIndex;
			this.scopeID = scopeID;
			this.marked = marked;
		}

		/// <summary>Kind of tuple.</summary>
		public RefType Type { get { return this.type; } }

		/// <summary>The name as written (escapes kept); null for "..".</summary>
		public string Name { get { return this.name; } }

		/// <summary>Scope of the tuple.</summary>
		public RefScope Scope { get { return this.scope; } }

		/// <summary>Index of an indexed tuple, offset of a relative one, start of a range.</summary>
		public int ScopeIndex { get { return this.scopeIndex; } }

		/// <summary>End of a range ("(a:b)"), else equal to <see cref="ScopeIndex"/>.</summary>
		public int ScopeEndIndex { get { return this.scopeEndIndex; } }

		/// <summary>Id of a tuple with the ID scope.</summary>
		public string ScopeID { get { return this.scopeID; } }

		/// <summary>True for a range tuple "(a:b)".</summary>
		public bool Marked { get { return this.marked; } }

		/// <summary>The tuple as written in a reference.</summary>
		public override string ToString( )
		{
			if ( RefType.Parent == this.type )
				return "..";
			if ( RefType.Summary == this.type )
				return this.name + "()";
			if ( this.marked )
				return this.name + "(" + this.scopeIndex.ToString( CultureInfo.InvariantCulture ) + ":" + this.scopeEndIndex.ToString( CultureInfo.InvariantCulture ) + ")";
			switch ( this.scope )
			{
				case RefScope.GridSet: return this.name + "(*)";
				case RefScope.Indexed: return this.name + "(" + this.scopeIndex.ToString( CultureInfo.InvariantCulture ) + ")";
				case RefScope.Relative: return this.name + "(" + ( this.scopeIndex >= 0 ? "+" : "" ) + this.scopeIndex.ToString( CultureInfo.InvariantCulture ) + ")";
				case RefScope.ID: return this.name + "(" + this.scopeID + ")";
			}
			return this.name;
		}
	}

	/// <summary>
	/// Parses a reference name into its tuples.
	/// </summary>
	public class RefParser : IEnumerable
	{
		private const string SpecialChars = "\\/()";
		private ArrayList tuples = new ArrayList( );
		private bool isFullyQualified;

		/// <summary>Parses <paramref name="reference"/>; throws FormatException if it is malformed.</summary>
		public RefParser( string reference )
		{
			string text = null == reference ? string.Empty : reference.Trim( );
			if ( text.Length > 1 && '[' == text[0] && ']' == text[text.Length - 1] && '\\' != text[text.Length - 2] )
				text = text.Substring( 1, text.Length - 2 ).Trim( );
			if ( text.StartsWith( "//" ) )
			{
				this.isFullyQualified = true;
				text = text.Substring( 2 );
			}
			if ( 0 == text.Length )
				return;

			ArrayList parts = new ArrayList( );
			StringBuilder part = new StringBuilder( );
			int depth = 0;
			for ( int i = 0; i < text.Length; i++ )
			{
				char c = text[i];
				if ( '\\' == c && i + 1 < text.Length )
				{
					part.Append( c ).Append( text[++i] );
					continue;
				}
				if ( '(' == c )
					depth++;
				else if ( ')' == c )
					depth--;
				if ( '/' == c && 0 == depth )
				{
					parts.Add( part.ToString( ) );
					part.Length = 0;
				}
				else
					part.Append( c );
				if ( depth < 0 )
					throw new FormatException( "Unbalanced ')' in reference '" + reference + "'." );
			}
			if ( 0 != depth )
				throw new FormatException( "Unbalanced '(' in reference '" + reference + "'." );
			parts.Add( part.ToString( ) );

			for ( int i = 0; i < parts.Count; i++ )
				this.tuples.Add( ParseTuple( ( (string)parts[i] ).Trim( ), i == parts.Count - 1, reference ) );
		}

		private static RefTuple ParseTuple( string text, bool isLast, string reference )
		{
			if ( ".." == text )
				return new RefTuple( RefTuple.RefType.Parent, null, RefTuple.RefScope.Default, 0, 0, null, false );

			int open = -1;
			for ( int i = 0; i < text.Length && open < 0; i++ )
			{
				if ( '\\' == text[i] )
					i++;
				else if ( '(' == text[i] )
					open = i;
			}
			string name = ( open < 0 ? text : text.Substring( 0, open ) ).Trim( );
			if ( 0 == name.Length || open >= 0 && ')' != text[text.Length - 1] )
				throw new FormatException( "Malformed tuple '" + text + "' in reference '" + reference + "'." );
			if ( open < 0 )
				return new RefTuple( RefTuple.RefType.Band, name, isLast ? RefTuple.RefScope.Current : RefTuple.RefScope.Default, 0, 0, null, false );

			string scope = text.Substring( open + 1, text.Length - open - 2 ).Trim( );
			int index, end;
			if ( 0 == scope.Length )
				return new RefTuple( RefTuple.RefType.Summary, name, RefTuple.RefScope.Default, 0, 0, null, false );
			if ( "*" == scope )
				return new RefTuple( RefTuple.RefType.Band, name, RefTuple.RefScope.GridSet, 0, 0, null, false );
			if ( ( '+' == scope[0] || '-' == scope[0] ) && int.TryParse( scope, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out index ) )
				return new RefTuple( RefTuple.RefType.Band, name, RefTuple.RefScope.Relative, index, index, null, false );
			if ( int.TryParse( scope, NumberStyles.None, CultureInfo.InvariantCulture, out index ) )
				return new RefTuple( RefTuple.RefType.Band, name, RefTuple.RefScope.Indexed, index, index, null, false );
			int colon = scope.IndexOf( ':' );
			if ( colon > 0 && int.TryParse( scope.Substring( 0, colon ).Trim( ), NumberStyles.None, CultureInfo.InvariantCulture, out index )
				&& int.TryParse( scope.Substring( colon + 1 ).Trim( ), NumberStyles.None, CultureInfo.InvariantCulture, out end ) )
				return new RefTuple( RefTuple.RefType.Band, name, RefTuple.RefScope.Indexed, Math.Min( index, end ), Math.Max( index, end ), null, true );
			if ( scope.Length > 1 && ( '"' == scope[0] || '\'' == scope[0] ) && scope[0] == scope[scope.Length - 1] )
				scope = scope.Substring( 1, scope.Length - 2 );
			return new RefTuple( RefTuple.RefType.Band, name, RefTuple.RefScope.ID, 0, 0, scope, false );
		}

		/// <summary>
		/// Escapes the characters of <paramref name="name"/> that have a meaning in references ('\', '/', '(' and ')', and
		/// with <paramref name="escapeBrackets"/> also '[' and ']', which end a reference in formula text).
		/// </summary>
		public static string EscapeString( string name, bool escapeBrackets )
		{
			if ( null == name )
				return null;
			StringBuilder sb = new StringBuilder( name.Length + 4 );
			foreach ( char c in name )
			{
				if ( SpecialChars.IndexOf( c ) >= 0 || escapeBrackets && ( '[' == c || ']' == c ) )
					sb.Append( '\\' );
				sb.Append( c );
			}
			return sb.ToString( );
		}

		/// <summary>Number of tuples.</summary>
		public int TupleCount { get { return this.tuples.Count; } }

		/// <summary>True if the reference starts with "//".</summary>
		public bool IsFullyQualified { get { return this.isFullyQualified; } }

		/// <summary>True if the reference starts with "..".</summary>
		public bool IsRelative
		{
			get { return this.tuples.Count > 0 && RefTuple.RefType.Parent == ( (RefTuple)this.tuples[0] ).Type; }
		}

		/// <summary>True if a tuple names items by index, id or all of them ("(n)", "(a:b)", "(id)", "(*)").</summary>
		public bool HasAbsoluteIndex
		{
			get
			{
				foreach ( RefTuple tuple in this.tuples )
					if ( RefTuple.RefScope.Indexed == tuple.Scope || RefTuple.RefScope.ID == tuple.Scope || RefTuple.RefScope.GridSet == tuple.Scope )
						return true;
				return false;
			}
		}

		/// <summary>True if a tuple names an item relative to the current one ("(+n)", "(-n)").</summary>
		public bool HasRelativeIndex
		{
			get
			{
				foreach ( RefTuple tuple in this.tuples )
					if ( RefTuple.RefScope.Relative == tuple.Scope )
						return true;
				return false;
			}
		}

		/// <summary>The last tuple, or null.</summary>
		public RefTuple LastTuple
		{
			get { return 0 == this.tuples.Count ? null : (RefTuple)this.tuples[this.tuples.Count - 1]; }
		}

		/// <summary>Enumerates the tuples (<see cref="RefTuple"/>).</summary>
		public IEnumerator GetEnumerator( )
		{
			return this.tuples.GetEnumerator( );
		}

		/// <summary>The reference in its normal written form.</summary>
		public override string ToString( )
		{
			StringBuilder sb = new StringBuilder( this.isFullyQualified ? "//" : "" );
			for ( int i = 0; i < this.tuples.Count; i++ )
				sb.Append( i > 0 ? "/" : "" ).Append( this.tuples[i] );
			return sb.ToString( );
		}
	}
}
