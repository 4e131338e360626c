using System;
using System.Collections;

using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.CalcEngine;
using System.Text.RegularExpressions;


namespace Infragistics.WebUI.UltraWebGrid.UltraCalc {
	#region FormulaRefBase

	internal abstract class FormulaRefBase : UltraWebGridRefBase {

		#region Constructor

		internal FormulaRefBase(UltraGridLayout layout, object context, 
			FormulaHolder formulaHolder) : base (layout, context) { 
			this.formulaHolder = formulaHolder;
		}

		#endregion //Constructor

		#region Private Members

			#region CreateReferenceHelper

		private RefBase CreateReferenceHelper (string referenceName) {

			UltraGridBand band = null;
			if (this is FooterReference) {
				band = ((FooterReference)this).Footer.Band;
			} else {
				band = ((ColumnReference) this).Column.Band; 
			}

			// match a regex which consists of optional ../ groups, identifiers and optional (*) or ()
			Match match = Regex.Match (referenceName,
				@"^(\.\./)*([^\/\(]+)(\(\s*(\*?)\s*\))?$");

			// try to find a footer or column
			if (null != match && match.Success) {

				string identifier = match.Groups[2].Value;
				bool isFooter = match.Groups[3].Value.Length > 0 && 
					0 == match.Groups[4].Value.Length;
				bool isColumn = ! isFooter && ("*" == match.Groups[4].Value);

				if (isFooter) {

					UltraGridColumn column = band.Columns.FromKey (identifier);

					if (null != column) {

						if (column.HasFooter) {

							ColumnFooter footer = column.Footer;

							if (null != footer) {

								GroupLevelFooterReference groupLevelFooterReference = 
									this as GroupLevelFooterReference;
								return null == groupLevelFooterReference ? 
									footer.CalcReference : footer.Band.CalcReference.
									GetFooterReference (footer, groupLevelFooterReference.GroupByColumn);

							} // if
						} // if

					} // if

				} else if (isColumn) {

					UltraGridColumn column = RefUtils.GetColumn (band, identifier, false);

					if (null != column) {
						return RefUtils.GetColumnReference (column);
					} // if
				} // if
			} // if

			return null;
		}

			#endregion //CreateReferenceHelper

		#endregion //Private Members

		#region Public

		#region public override IUltraCalcFormula Formula {

		public override Infragistics.WebUI.CalcEngine.IUltraCalcFormula Formula {

			get {
				EnsureFormulaRegistered (this.formulaHolder.Formula);
				return this.formula;
			} // get

		} // Formula

		#endregion //public override IUltraCalcFormula Formula

		#region internal FormulaHolder FormulaHolder

		internal FormulaHolder FormulaHolder {
			get { return this.formulaHolder; }
		}

		#endregion //internal FormulaHolder FormulaHolder

		#region internal string FormulaSyntaxError

		internal string FormulaSyntaxError {

			get {
				if (! this.HasFormulaSyntaxError)
					return null;

				return this.Formula.SyntaxError;
			}
		}

		#endregion //internal string FormulaSyntaxError

		#region internal bool HasFormula

		internal bool HasFormula {

			get {
				return null != this.Formula; }
		} // HasFormula

		#endregion //internal bool HasFormula

		#region internal bool HasFormulaSyntaxError

		internal bool HasFormulaSyntaxError {

			get {
				return this.Formula != null && formula.HasSyntaxError; } 
		}

		#endregion //internal bool HasFormulaSyntaxError

		#region public override IUltraCalcReference CreateReference (string referenceName) {

		public override Infragistics.WebUI.CalcEngine.IUltraCalcReference CreateReference (
			string referenceName) {

			Infragistics.WebUI.CalcEngine.IUltraCalcReference baseResult = null;
			if (this is GroupLevelFooterReference)
				baseResult = ((GroupLevelFooterReference) this).Footer.CalcReference.CreateReference (referenceName);
			else
				baseResult = base.CreateReference (referenceName);

			// try to find a footer or column
			if (null == baseResult || baseResult is UltraCalcReferenceError) {

				Infragistics.WebUI.CalcEngine.RefBase result = this.CreateReferenceHelper (referenceName);

				if (null != result) {
					Infragistics.WebUI.CalcEngine.RefUnAnchored refUnAnchored = 
						new Infragistics.WebUI.CalcEngine.RefUnAnchored(result);
					refUnAnchored.RelativeReference = new Infragistics.WebUI.CalcEngine.RefParser (referenceName);
					baseResult = refUnAnchored;
				} // if
			} // if

			return baseResult;
		}

		#endregion // public override IUltraCalcReference CreateReference (string referenceName) {

		#region internal void EnsureFormulaRegistered (string formulaString) {

		internal void EnsureFormulaRegistered (string formulaString) {

			// don't re-register the formula if we already have one and it hasn't changed
            if (null != this.formula && formulaString == this.formula.FormulaString)
				return;

			this.RegisterFormula(formulaString);

		} // EnsureFormulaRegistered

		#endregion // internal void EnsureFormulaRegistered (string formulaString) {

		#region internal void RegisterFormula (string newFormulaString) {

		internal void RegisterFormula (string newFormulaString) {

			Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = this.CalcManager;

			if (null != calcManager) {

				if (null != formula) {

					calcManager.RemoveFormula (formula);
					formula = null;
				} // if

				if (null != newFormulaString && 0 < newFormulaString.Length) {

					formula = calcManager.CompileFormula (this, newFormulaString);

					if (formula.HasSyntaxError) {
						return;
					}

					calcManager.AddFormula (formula);
				}
			}
		} // RegisterFormula

		#endregion // internal void RegisterFormula (string newFormulaString) {

		#endregion // Public

		#region Private

		#region private FormulaHolder formulaHolder 

		private FormulaHolder formulaHolder = null;

		#endregion //private FormulaHolder formulaHolder 

		#region private IUltraCalcFormula formula = null;

		private Infragistics.WebUI.CalcEngine.IUltraCalcFormula formula = null;

		#endregion //private IUltraCalcFormula formula = null;

		#region internal int valueDirtyCounter = 0;

		internal int valueDirtyCounter = 0;

		#endregion //internal int valueDirtyCounter = 0;

		#region internal int visibleCounter = 0;

		internal int visibleCounter = 0;

		#endregion //internal int visibleCounter = 0;

		#endregion // Private

	} // class FormulaRefBase

	#endregion //FormulaRefBase

	#region class ColumnReference

	internal class ColumnReference : FormulaRefBase {

		#region Private Variables

		UltraGridColumn column = null;

		#endregion //Private Variables

		#region constructor

		internal ColumnReference(UltraGridColumn column): base(column.Band.Layout, column, column.FormulaHolder) {
			this.column = column;
		}

		#endregion //constructor

		#region Base Overrides


		#region BaseParent

		public override RefBase BaseParent {
			get {return RefUtils.GetBandReference(this.column.Band);}
		}

		#endregion //BaseParent

		#region ElementName

		public override string ElementName {
			get { return this.column.FormulaHolder.ReferenceName; }
		}

		#endregion //ElementName


		#region IsEnumerable

		public override bool IsEnumerable { get { return true; } }

		#endregion //IsEnumerable


		#region References

		public override IUltraCalcReferenceCollection References {
			get { return this.ScopedReferences(this.ParsedReference); }
		}

		#endregion //References


		#region ContainsReferenceHelper

		protected override bool ContainsReferenceHelper(IUltraCalcReference inReference, bool isProperSubset) {
			UltraWebGridRefBase gridReference = RefUtils.GetUnderlyingReference(inReference) as UltraWebGridRefBase;

			return null != gridReference && this.ColumnContext == gridReference.ColumnContext;
		}

		#endregion //ContainsReferenceHelper

		#region Equals

		public override bool Equals(object obj) {
			if (obj is RefUnAnchored || obj is NestedColumnReference)
				return obj.Equals(this);

			ColumnReference other = obj as ColumnReference;

			return null != other && this.column == other.column;
		}

		#endregion //Equals


		#region FindAll

		public override IUltraCalcReference FindAll(string name) {
			return FindItem(name);
		}

		#endregion //FindAll

		#region FindItem

		public override IUltraCalcReference FindItem(string name) {
			return this.BaseParent.FindItem(name);
		}

		#endregion //FindItem
		
		#region GetHashCode

		public override int GetHashCode() {
			return this.column.GetHashCode();
		}

		#endregion //GetHashCode
		
		#region FindIndexed

		public override IUltraCalcReference FindItem(string name, string index) {
			return this.FindItem(name);
		}
		#endregion //FindIndexed
		
		#region FindRelativeIndexed

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative) {
			return this.FindItem(name);
		}
		#endregion //FindRelativeIndexed

		#region FindSummaryItem

		public override IUltraCalcReference FindSummaryItem(string name) {
			return this.BaseParent.FindSummaryItem(name);
		}

		#endregion //FindSummaryItem

		#region IsDisposedReference

		public override bool IsDisposedReference {
			get {
				return this.column == null || this.column.PrimaryCollection == null;
			}
		}

		#endregion //IsDisposedReference
		
		#region ScopedReferences

		public override IUltraCalcReferenceCollection ScopedReferences(RefParser scopeRP) {
			return new RefCellCollection(this, Column, scopeRP);
		}

		#endregion //ScopedReferences

		#endregion //Base Overrides


		#region Public members


		internal UltraGridColumn		Column		{ get { return this.column; } }

		#endregion //Public members

	} // class ColumnReference

	#endregion //class ColumnReference

	#region UltraCalcReferenceException Class

	/// <summary>
	/// An Exception raised when an operation involves an undefined reference.
	/// </summary>
	public class UltraCalcReferenceException : Exception {
		/// <summary>
		/// Constructs a new instance of UltraCalcReferenceException with null message and inner exception.
		/// </summary>
		public UltraCalcReferenceException() : base () { }

		/// <summary>
		/// Constructs a new instance of UltraCalcReferenceException with the specified message and no inner exception.
		/// </summary>
		/// <param name="message">The message to be attached to this Exception - additional information about the exception's cause.</param>
		public UltraCalcReferenceException(string message) : base (message) { }

		/// <summary>
		/// Constructs a new instance of UltraCalcReferenceException with the specified message and inner exception.
		/// </summary>
		/// <param name="message">The message to be attached to this Exception - additional information about the exception's cause.</param>
		/// <param name="innerException">The Exception which triggered this Exception to be thrown - or null if there is not one available.</param>
		public UltraCalcReferenceException(string message, Exception innerException) : base (message, innerException) {}
	} // class UltraCalcReferenceException

	#endregion // UltraCalcReferenceException Class
	#region class FooterReference

	internal class FooterReference : FormulaRefBase, IUltraCalcReference {
		#region Private Variables

		ColumnFooter footer = null;

		#endregion //Private Variables

		#region constructor

		internal FooterReference(ColumnFooter footer): base(footer.Layout, footer, footer.FormulaHolder) {

			this.footer = footer;
			this.requiresMultipleLHS = true;
		}

		#endregion //constructor

		#region Base Overrides

		#region BandReference

		private BandReference BandReference {
			get { return RefUtils.GetBandReference(this.Footer.Band); }
		}

		#endregion //BandReference


		#region BaseParent

		public override RefBase BaseParent {
			get { return this.BandReference; }
		}

		#endregion //BaseParent


		#region ElementName

		public override string ElementName {
			get { return this.Footer.FormulaHolder.ReferenceName + @"()"; }
		}

		#endregion //ElementName


		#region IsEnumerable

		public override bool IsEnumerable { get { return !this.IsRootFooter; } }

		#endregion //IsEnumerable


		#region IsRootFooter

		private bool IsRootFooter { 
			get {
				UltraGridColumn column = this.footer.Column;
				UltraGridBand band = this.footer.Band;

				bool isRootBand = !(this is GroupLevelFooterReference) && null == band.ParentBand;
				
				// if this is the last groupby column(no more groupbycolums) then it is the root footer
				bool isLastGroup = null == RefUtils.GetNextGroupByColumn(band, null);

				bool isKnownGroup = this.Layout.IsGroupKnown(column);

				bool isRootGroup = isKnownGroup && 
					null == this.Layout.PrevGroupByColumn(column);

				return isRootBand &&
					(isLastGroup || isRootGroup);
			}		}

		#endregion //IsRootFooter


		#region Footer

		internal ColumnFooter Footer {get {return this.footer;}}

		#endregion //Footer


		#region IsDisposedReference

		public override bool IsDisposedReference {
			get {
				return this.footer == null || 
					this.footer.Column == null ||
					this.footer.Column.PrimaryCollection == null;
			}
		}

		#endregion //IsDisposedReference


		#region References

		public override IUltraCalcReferenceCollection References {
			get {
			
				return this.ScopedReferences(this.ParsedReference);
			}
		}

		#endregion //References


		#region Value

		public override UltraCalcValue Value {
			get {

				if (this.IsRootFooter) {

					FooterValueReference valueRef = RefUtils.GetFooterValueReference(this.Layout.Rows, footer) as FooterValueReference;

					return valueRef.Value;

				} // if

				return base.Value;

			} // get

			set { 
			
				if (this.IsRootFooter) {

					FooterValueReference valueRef = RefUtils.GetFooterValueReference(this.Layout.Rows, footer) as FooterValueReference;

					valueRef.Value = value;

				} else {

					base.Value = value;

				} // if..else

			} // set
		} // Value

		#endregion //Value

		#region Equals

		public override bool Equals(object obj) {
			if (obj is RefUnAnchored || obj is NestedFooterReference || obj is GroupLevelFooterReference)
				return obj.Equals(this);

			FooterReference other = obj as FooterReference;

			return null != other && this.footer == other.footer;
		}

		#endregion //Equals


		#region FindAll

		public override IUltraCalcReference FindAll(string name) {
			return this.FindItem(name);
		}

		#endregion //FindAll

		#region FindItem

		public override IUltraCalcReference FindItem(string name) {
			return this.BandReference.FindItem(name);
		}

		#endregion //FindItem


		#region FindIndexed

		public override IUltraCalcReference FindItem(string name, string index) {
			return this.BandReference.FindItem(name, index);
		}

		#endregion //FindIndexed


		#region FindRelativeIndexed

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative) {
			return this.BandReference.FindItem(name, index, isRelative);
		}

		#endregion //FindRelativeIndexed

		#region FindSummaryItem

		public override IUltraCalcReference FindSummaryItem(string name) {
			return this.BandReference.FindSummaryItem(name);
		}

		#endregion //FindSummaryItem


		#region GetHashCode

		public override int GetHashCode() {
			return this.footer.GetHashCode();
		}

		#endregion //GetHashCode
		
		#region ResolveReference

		public override IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType){
			if (this.IsRootFooter) {

				FooterValueReference valueRef = RefUtils.GetFooterValueReference(this.Layout.Rows, footer) as FooterValueReference;

				return valueRef.ResolveReference(reference, referenceType);

			} else {

				return base.ResolveReference(reference, referenceType);

			} // if..else
		} // ResolveReference

		#endregion //ResolveReference


		#region ScopedReferences

		public override IUltraCalcReferenceCollection ScopedReferences(RefParser scopeRP) {
			return new RefFooterValueCollection(this, Footer, scopeRP);
		}

		#endregion //ScopedReferences

		#endregion //Base Overrides

		}
	#endregion //class FooterReference

	#region RefFooterValueCollection Class

	internal class RefFooterValueCollection  : IUltraCalcReferenceCollection, System.Collections.IEnumerable {

		private UltraWebGridRefBase referenceBeingEnumerated;

		#region Private Variables

		ColumnFooter footer = null;
		RefParser scopeRP = null;

		#endregion //Private Variables

		#region Constructor
		public RefFooterValueCollection(UltraWebGridRefBase referenceBeingEnumerated, ColumnFooter footer, RefParser scopeRP) {

			if (footer == null)
				throw new ArgumentNullException("footer");

			this.footer = footer;
			this.referenceBeingEnumerated = referenceBeingEnumerated;
			this.scopeRP = scopeRP;
		}

		#endregion //Constructor

		#region Instance Methods

		public System.Collections.IEnumerator GetEnumerator() {
			return new RefFooterValueCollectionEnumerator(this);
		}

		#endregion //Instance Methods

		#region RefFooterValueCollectionEnumerator Class

		private class RefFooterValueCollectionEnumerator : System.Collections.IEnumerator {

			private RefFooterValueCollection collection;
			private RefRowIterator rowIterator;

			internal RefFooterValueCollectionEnumerator(RefFooterValueCollection collection) {

				this.collection = collection;
				this.rowIterator = RefRowIterator.CreateRowIterator(collection.footer.Layout, collection.scopeRP, collection.referenceBeingEnumerated);
			}

			private IUltraCalcReference GetFooterValueMissingReference() {

				string referenceName = string.Empty;

				if (collection.footer != null && collection.footer.HasCalcReference)
					referenceName = collection.footer.CalcReference.AbsoluteName;

				return new UltraCalcReferenceError(referenceName);
			}

			#region IEnumerator Implementation

			public object Current {
				get { 
					IUltraCalcReference result = null;
					
					UltraGridRow row = rowIterator.Current;
					
					if (row != null) {

						row.ParentCollection.Footer.SetCurrentColumnIndex(collection.footer.Column.Index);

						if (row.ParentCollection == null ||
							row.ParentCollection.Footer == null ||
							row.ParentCollection.Footer.Footer == null)
							result = this.GetFooterValueMissingReference();
						else
							result = RefUtils.GetFooterValueReference(row.ParentCollection, row.ParentCollection.Footer.Footer);
					} else 
						result = this.GetFooterValueMissingReference();

					return result; 
				}
			}

			public bool MoveNext() {
				return rowIterator.MoveNext();
			}

			public void Reset() {
				rowIterator.Reset();
			}

			#endregion //IEnumerator Implementation
		}

		#endregion //RefFooterValueCollectionEnumerator Class
	}

	#endregion RefFooterValueCollection Class

	#region class FooterValueReference

	internal class FooterValueReference : FormulaTargetRefBase {
		#region Private Variables

		RowsCollection.FooterValue footerValue = null;
		FooterReference footerRef = null;
		int columnIndex;

		#endregion //Private Variables

		#region Constructor

		internal FooterValueReference(RowsCollection rows, FooterReference containingRef, int gridColumnIndex) : base(containingRef.Layout, containingRef, containingRef.Context) {

			this.footerValue = rows.Footer;
			this.footerRef = containingRef;
			this.columnIndex = gridColumnIndex;
		}

		#endregion //Constructor

		#region Base Overrides

		#region BaseParent

		public override RefBase BaseParent {

			get { return RefUtils.GetRowsReference(this.footerValue.Rows);}
		}

		#endregion //BaseParent

		#region ElementName

		public override string ElementName {

			get { return this.footerRef.ElementName;}
		}

		#endregion //ElementName

		#region FooterValue

		internal RowsCollection.FooterValue FooterValue {get {return this.footerValue;}}

		#endregion //FooterValue


		#region IsDataReference

		public override bool IsDataReference {

			get { return true;}
		}

		#endregion //IsDataReference

		#region IsDisposedReference

		public override bool IsDisposedReference{
			get {
				return this.footerValue == null ||
					this.footerValue.Rows == null ||
					this.footerRef == null || 
					this.footerRef.Footer.Column == null ||
					this.footerRef.Footer.Column.PrimaryCollection == null;
			}
		}

		#endregion //IsDisposedReference

		#region ParserInstanceVersion

		internal override int ParserInstanceVersion {

			get { 
				RowsCollection rows = this.footerValue.Rows;

				if (rows == null)
					return 0;

				return rows.CalcReference.ParserInstanceVersion;
			}
		}

		#endregion //ParserInstanceVersion


		#region Value

		public override UltraCalcValue Value {

			get { 

				UltraCalcValue result = base.Value;
				
				if (null != result && this.HasFormula)
					return result;

				return RefUtils.GetCalcValue(footerValue[columnIndex], this); 

			}
			set { 

				footerValue.SetCurrentColumnIndex(columnIndex);

				footerValue[columnIndex] = value;
				
				bool isError = false;
				RefUtils.GetValueFromCalcValue(value, null, out isError, this);

				if (isError)
					footerValue.SetError(columnIndex); 
			}
		}

		#endregion //Value

		#region Equals

		public override bool Equals(object obj) {

			if (obj is RefUnAnchored)
				return obj.Equals(this);

			FooterValueReference other = obj as FooterValueReference;
			return null != other && this.footerValue == other.footerValue && this.columnIndex == other.columnIndex;
		}

		#endregion //Equals


		#region FindItem

		public override IUltraCalcReference FindItem(string name) {
			return RefUtils.GetNestedColumnReference(this.footerValue.Rows, name);
		}

		#endregion //FindItem


		#region FindAll

		public override IUltraCalcReference FindAll(string name) {
			return this.FindItem(name);
		}

		#endregion //FindAll


		#region FindIndexed

		public override IUltraCalcReference FindItem(string name, string index) {
			IUltraCalcReference reference = RefUtils.GetNestedColumnReference (this.footerValue.Rows, name);
			
			if (reference is NestedColumnReference)
				return ((NestedColumnReference)reference).FindItem(name, index);

			return reference;
		}

		#endregion //FindIndexed


		#region FindRelativeIndexed

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative) {
			IUltraCalcReference reference = RefUtils.GetNestedColumnReference (this.footerValue.Rows, name);
			
			if (reference is NestedColumnReference)
				return ((NestedColumnReference)reference).FindItem(name, index, isRelative);

			return reference;
		}

		#endregion //FindRelativeIndexed

		#region FindSummaryItem

		public override IUltraCalcReference FindSummaryItem(string name) {
			UltraGridColumn column = this.footerValue.Rows.Band.Columns.FromKey (name);

			return null != column && column.HasFooter ? RefUtils.GetFooterValueReference(this.footerValue.Rows, column.Footer) : null;
		}

		#endregion //FindSummaryItem

		#region GetHashCode

		public override int GetHashCode() {
			return this.footerValue.GetHashCode();
		}

		#endregion //GetHashCode
		
		#region ResolveReference

		public override IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType){
			
			if (!(reference is RefBase))
				return reference;

			RowsCollectionReference rowsCollRef = RefUtils.GetRowsReference(this.FooterValue.Rows);
			IUltraCalcReference resolvedRef = rowsCollRef.ResolveReference(reference, referenceType);

			NestedColumnReference nestedColRef = resolvedRef as NestedColumnReference;

			if (nestedColRef != null && nestedColRef.Column.Band == rowsCollRef.Band && nestedColRef.Rows != rowsCollRef.Rows)
				return new NestedColumnReference(rowsCollRef.Rows, nestedColRef.Column, true, false);

			return resolvedRef;
		} // ResolveReference

		#endregion //ResolveReference

		#endregion //Base Overrides
	}
	#endregion // FooterValueReference

	#region FormulaHolder

	/// <summary>
	/// Holds a formula and keeps the formula's UltraCalcReference up-to-date.
	/// </summary>
	internal class FormulaHolder {

		#region Constructor
		internal FormulaHolder (Infragistics.WebUI.CalcEngine.IFormulaProvider formulaBearingObject) {

			if (null == formulaBearingObject)
				throw new ArgumentNullException ("clientObject");

			if (!(formulaBearingObject is ColumnFooter) && !(formulaBearingObject is UltraGridColumn))
				throw new ArgumentException ();

			this.formulaBearingObject = formulaBearingObject;
		}

		#endregion // Constructor

		#region Private Vars

		private FormulaRefBase calcReference = null;
		private string formula = null;
		private object formulaBearingObject = null;
		private string referenceName = null;
		private int fboIndex = -1;
		private KeyedObjectCollectionBase fboCollection = null;
		private string normalizedReferenceName = null;

		#endregion // Private Vars

		#region Internal Properties
		internal Infragistics.WebUI.CalcEngine.IUltraCalcManager		CalcManager {

			get {
				UltraGridLayout layout = this.Layout;
				return null == layout ? null : layout.CalcManager;
			}
		}

		internal bool CalcManagerNotificationsSuspended
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return null == layout || this.Layout.CalcManagerNotificationsSuspended;
			}
		}

		internal FormulaRefBase CalcReference {

			get {

				if (null == this.calcReference && null != this.Layout) {

					if (this.formulaBearingObject is UltraGridColumn)
						this.calcReference = new ColumnReference(this.formulaBearingObject as UltraGridColumn);
					else if (this.formulaBearingObject is ColumnFooter)
						this.calcReference = new FooterReference(this.formulaBearingObject as ColumnFooter);
				} // if

				return this.calcReference;
			}
		} // CalcReference

		internal string Formula {

			get { return this.formula; }

			set {

				if (this.formula != value) {

					this.formula = value;
					this.ReAddFormulaToCalcNetwork();
				} // if

			} // set
		} // Formula

		internal bool HasActiveFormula {

			get { 
				return 
				this.formula != null && 
				0 < this.formula.Length && 
				this.CalcManager != null &&
				null != this.CalcReference.ElementName && 
				0 < this.CalcReference.ElementName.Length;
			}
		}

		internal bool HasCalcReference {

			get { return null != this.calcReference; }
		}

		internal bool HasValidReference{
			get { return null != this.CalcReference && null != this.calcReference.ElementName && this.calcReference.ElementName.Length > 0; }
		}

		private UltraGridLayout Layout {

			get {
				if (this.formulaBearingObject is UltraGridColumn)
					return (this.formulaBearingObject as UltraGridColumn).Band.Layout;
				if (this.formulaBearingObject is ColumnFooter)
					return (this.formulaBearingObject as ColumnFooter).Layout;
			
				return null;
			}
		} // Layout

		internal string NormalizedCalcReferenceName {

			get {

				this.EnsureReferenceNameInitialized();
				return this.normalizedReferenceName;
			}
		}

		internal string ReferenceName {

			get {

				this.EnsureReferenceNameInitialized();
				return this.referenceName;
			}
		} // ReferenceName

		#endregion // Internal Properties

		#region Internal Methods

		internal void AddReferenceToCalcNetwork() {
			this.ReAddReferenceToCalcNetwork(null);
		}

		internal void ReAddFormulaToCalcNetwork() {

			if (null != this.CalcManager && this.HasValidReference && !CalcManagerNotificationsSuspended)

				this.calcReference.RegisterFormula(this.formula);
		}

		internal void ReAddReferenceToCalcNetwork(Infragistics.WebUI.CalcEngine.IUltraCalcManager oldCalcManager) {

			if (this.HasValidReference) {

				Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = this.CalcManager;

				if (null != oldCalcManager)
					oldCalcManager.RemoveReference(this.calcReference);

				if (null != calcManager) {
					calcManager.AddReference(this.calcReference);
					this.ReAddFormulaToCalcNetwork();
				}
			}
		}

		internal void RemoveReferenceFromCalcNetwork() {

			Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = this.CalcManager;

			if (null != calcManager && this.HasValidReference)
				calcManager.RemoveReference(this.calcReference);
		} // RemoveReferenceFromCalcNetwork

		#endregion // Internal Methods

		#region Private methods

		private string CreateDefaultReferenceName(int index, string fboNameStem, IKeyedObject namedObject) {

			string key = namedObject.Key;

			if (null == key || 0 == key.Length) {

				if (index >= 0)
					key = fboNameStem + index.ToString();
				else
					key = fboNameStem + Guid.NewGuid().ToString("N");

				fboIndex = index;

			} // if

			key = RefParser.EscapeString(key, false);
			return key;
		}

		/// <summary>
		/// Ensure the this.referenceName has been initialized correctly.
		/// </summary>
		private void EnsureReferenceNameInitialized() {

			if (fboIndex >= 0) {
				if (fboIndex >= fboCollection.Count ||
					this.formulaBearingObject != this.fboCollection.GetItem(fboIndex)) {
					this.referenceName = null;
				}
			}

			if (string.IsNullOrEmpty (this.referenceName)) {

				KeyedObjectCollectionBase	primaryCollection;
				string defaultName;

				if (this.formulaBearingObject is UltraGridColumn) {

					primaryCollection = (this.formulaBearingObject as UltraGridColumn).PrimaryCollection;
					defaultName = "_Unbound_";
				} else if (this.formulaBearingObject is ColumnFooter) {

					primaryCollection = (this.formulaBearingObject as ColumnFooter).ParentCollection;
					defaultName = "_Footer_";
				} else {

					primaryCollection = this.fboCollection;
					defaultName = "_";
				}

				this.fboCollection = primaryCollection;

				this.referenceName = CreateDefaultReferenceName(primaryCollection.IndexOf(this.formulaBearingObject as IKeyedObject), defaultName, this.formulaBearingObject as IKeyedObject);

				this.normalizedReferenceName = this.referenceName.ToLower(RefUtils.UltraCalcCulture);
			} 
		} // EnsureReferenceNameInitialized
		#endregion Private methods
	} // class FormulaHolder

	#endregion // FormulaHolder
}
