/*
 * Holds a grid column's footer settings and connects them to a calculation manager. It adds a
 * summary kind (Total), a formula, an error style and a cached footer style to the caption and
 * styles it gets from HeaderBase. A formula assigned before OnInit is parked in deferredFormula.
 * SetColumn calls OnInit once the column is initialized, and OnInit replays the parked value
 * through the Formula setter, which stores it in ViewState and registers it through CalcReference.
 * SetColumn also moves the footer into its band's Summaries collection. Layout comes from
 * Column.Band.Layout, so most calc members do nothing or return null until a column is set.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Design.WebControls;

using System.Windows.Forms;
using System.Windows.Forms.Design;


using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGrid.UltraCalc;
using Infragistics.WebUI.CalcEngine;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Footer settings of an <see cref="UltraGridColumn"/>, including its summary total and formula.
	/// </summary>
	public class ColumnFooter : HeaderBase, Infragistics.WebUI.CalcEngine.IFormulaProvider
	{
		// SYNC: keep ColumnFooter CopyFrom in sync with new state members.

		#region Member Variables

		private bool isInitialized = false;

		/// <summary>
		/// Formula assigned before OnInit; OnInit replays it, and ResetCalcReference and
		/// ResetFormula clear it.
		/// </summary>
		private string deferredFormula;

		/// <summary>
		/// Separate from the base class cache so the StyleMerged override below can merge footer
		/// styles instead of header styles.
		/// </summary>
		private GridItemStyle styleMerged = null;
		
		private Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder formulaHolder = null;
		private Infragistics.WebUI.UltraWebGrid.UltraCalc.FooterReference	calcReference = null;
		private GridItemStyle formulaErrorStyle = null;
		private GridItemStyle formulaErrorStyleMerged = null;
		#endregion //Member Variables	
	
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public ColumnFooter(){}			
		#endregion //Constructor

		#region CalcReference

		/// <summary>
		/// Built lazily and only when a Layout exists; with no column this stays null.
		/// </summary>
		internal FooterReference CalcReference
		{
			get
			{
				if ( null == this.calcReference )
				{
					if (null != this.Layout)
						this.calcReference = new FooterReference(this);
				}

				return calcReference;
			}
			
		}
		#endregion //CalcReference	

		#region Formula

		/// <summary>
		/// Specifies the formula for caclulating the value for <see cref="UltraGridColumn"/> footers.
		/// </summary>
		[Browsable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[PersistenceMode(PersistenceMode.Attribute)]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.UltraWebCalcManager.Design.FormulaUITypeEditor, Infragistics.WebUI.UltraWebCalcManager.v4.3.Design, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraWebGrid_P_FooterFormula")]
		public string Formula
		{
			get 
			{
				// Re-syncs the holder from ViewState on every read. A deferred formula is not in
				// ViewState yet, so before OnInit this returns whatever ViewState holds.
				this.FormulaHolder.Formula = this.ViewState[ "Formula" ] as string;

				return this.FormulaHolder.Formula;
			}
			set
			{
				// An unchanged value causes no ViewState write and no re-registration.
				if (value != this.FormulaHolder.Formula)
				{
					if (this.isInitialized)
					{
						this.FormulaHolder.Formula = value;

						// Kept in ViewState so the formula survives postbacks through the base
						// SaveViewState.
						this.ViewState["Formula"] = value;
						// Registration only happens when a layout, a calc manager and a reference
						// all exist.
						this.ReAddFormulaToCalcNetwork();
					}
					else
						this.deferredFormula = value;
				}
			}
		}
		#endregion //Formula

		#region FormulaHolder
		internal FormulaHolder FormulaHolder
		{
			get
			{
				if (this.formulaHolder == null)
					this.formulaHolder = new FormulaHolder(this);

				return this.formulaHolder;
			}
		}
		#endregion //FormulaHolder

		#region FormulaErrorStyle
		/// <summary>
		/// Returns or sets an object that contains style attributes that define the formatting for all <see cref="UltraGridColumn"/> footer cells with formulas that evaluate to errors.
		/// </summary>
		[LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyle")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( null )]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridItemStyle FormulaErrorStyle
		{
			get
			{
				if (null == this.formulaErrorStyle)
					this.formulaErrorStyle = new GridItemStyle(this.IsTrackingViewState);

				return this.formulaErrorStyle;
			}
			set
			{
				this.formulaErrorStyle = value;
			}
		}

		/// <summary>
		/// Returns the merged combined result of <see cref="FormulaErrorStyle"/> with the either the <see cref="UltraGridColumn.FormulaErrorStyle"/> if it exists or <see cref="UltraGridBand.FormulaErrorStyle"/> or <see cref="UltraGridLayout.FormulaErrorStyleDefault"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FormulaErrorStyleMerged
		{
			get
			{
				if (null == this.formulaErrorStyleMerged)
				{
					this.formulaErrorStyleMerged = new GridItemStyle();

					if (this.HasFormulaErrorStyle)
						this.formulaErrorStyleMerged.CopyFrom(this.FormulaErrorStyle);

					// Requires Column to be set. The band's merged error style is folded in only
					// when the layout's MergeStyles is true.
					if (this.Column.Band.Layout.MergeStyles == true)
						this.formulaErrorStyleMerged.MergeWith(this.Column.Band.FormulaErrorStyleMerged);
				}
				return this.formulaErrorStyleMerged;
			}
			set { this.formulaErrorStyleMerged = value; }
		}
		#endregion //FormulaErrorStyle

		#region HasFormulaErrorStyle
		/// <summary>
		/// Indicates whether or not the <see cref="FormulaErrorStyle"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFormulaErrorStyle
		{
			get { return this.formulaErrorStyle != null; }
		}
		#endregion //HasFormulaErrorStyle

		#region FormulaErrorStyleResolved
		/// <summary>
		/// Returns the resolved <see cref="GridItemStyle"/> that includes appearance settings from the footer, column, and band that should be used when formatting the column footer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridItemStyle FormulaErrorStyleResolved
		{
			get 
			{
				// Resolution order is footer, then column, then band, then the layout default. For
				// example, with only the band style set, the band's FormulaErrorStyle is returned.
				if (this.HasFormulaErrorStyle)
					return this.FormulaErrorStyle;

				if (this.Column.HasFormulaErrorStyle)
					return this.Column.FormulaErrorStyle;

				if (this.Column.Band.HasFormulaErrorStyle)
					return this.Column.Band.FormulaErrorStyle;

				return this.Column.Band.Layout.FormulaErrorStyleDefault;
			}
		}
		#endregion //FormulaErrorStyleResolved

		#region HasCalcReference

		internal bool HasCalcReference
		{
			get
			{
				return null != this.calcReference;
			}
		}

		/// <summary>
		/// The next CalcReference read builds a fresh reference, and any parked formula is
		/// discarded.
		/// </summary>
		internal void ResetCalcReference()
		{
			this.calcReference = null;
			this.deferredFormula = null;
		}

		#endregion //HasCalcReference

		#region IFormulaProvider Members

		IUltraCalcManager IFormulaProvider.CalcManager { get { return this.Layout == null ? null : this.Layout.CalcManager; } }

		/// <summary>
		/// Requires a Layout; the grid itself is the calc participant.
		/// </summary>
		IUltraCalcParticipant	IFormulaProvider.Participant { get { return this.Layout.Grid; } }

		IUltraCalcReference IFormulaProvider.Reference { get { return this.CalcReference; } }

		#endregion	//IFormulaProvider Members

		#region Layout
		
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal UltraGridLayout Layout
		{
			get
			{
				// Null whenever no column is assigned.
				UltraGridLayout ret = this.Column == null ? null : this.Column.Band.Layout;

				return ret;
			}

		}
		#endregion //Layout
	
		#region ParentCollection
		
		internal UltraGridBand.SummariesCollection ParentCollection
		{
			get
			{
				UltraGridBand.SummariesCollection summaries = null;

				try
				{
					// A null PrimaryCollection casts to null. A collection of another type throws,
					// and the catch turns that into null too.
					summaries = (UltraGridBand.SummariesCollection)this.PrimaryCollection;
				}
				catch (InvalidCastException)
				{
				}

				return summaries;
			}

		}
		#endregion //ParentCollection	

		#region SetColumn
		
		protected internal override void SetColumn(UltraGridColumn column)
		{
			base.SetColumn(column);

			if (column != null && column.Band != null)
			{
				// Applies a deferred formula immediately when the column was initialized before
				// this footer was attached.
				if (column.isInitialized)
					this.OnInit();

				UltraGridBand.SummariesCollection thisParentCollection = this.ParentCollection;
				UltraGridBand.SummariesCollection columnCollection = column.Band.Summaries;

				// When the footer already sits in another band's summaries, it is removed there
				// before being added here. This keeps it in only one collection.
				if (thisParentCollection != columnCollection)
				{
					if (thisParentCollection == null)
						columnCollection.Add(this);
					else
					{
						thisParentCollection.Remove(this);
						columnCollection.Add(this);
					}
				}
			}
			else if (column == null && this.PrimaryCollection != null)
				this.ParentCollection.Remove(this);
		}
		#endregion //SetColumn	

		#region StyleMerged

		/// <summary>
		/// Returns the merged combined result of <see cref="Style"/> with the <see cref="UltraGridColumn.FooterStyle"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal override GridItemStyle StyleMerged
		{
			get
			{
				if (this.styleMerged == null)
				{
					this.styleMerged = new GridItemStyle();

					if (this.HasStyle)
						this.styleMerged.CopyFrom(this.Style);

					if (this.Column != null
						&& this.Column.Band.Layout.MergeStyles == true)
					{
						// A footer merges the band's FooterStyleMerged, whereas the base header
						// merges HeaderStyleMerged.
						this.styleMerged.MergeWith(this.Column.Band.FooterStyleMerged);
					}
				}
				return this.styleMerged;
			}
			set { this.styleMerged = value; }
		}
		#endregion //StyleMerged

		#region Total

		/// <summary>
		/// Returns or sets the type of calculation used to compute totals for a column. If it is set to <b>SummaryInfo.Custom</b>, the calculation is defined by a <see cref="UltraGridBand.SummaryCalculation"/> event.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_FooterTotal")]
		[NotifyParentProperty(true)]
		[DefaultValue( SummaryInfo.Text )]
		public SummaryInfo Total
		{
			get
			{
				object state = this.ViewState["Total"];

				if ( state != null )
					return (SummaryInfo)state;

				// Unset means Text, matching DefaultValue.
				return SummaryInfo.Text;
			}
			set
			{
				// Reads the current value. A stored value that is not a SummaryInfo is treated as
				// Text.
				object state = this.ViewState["Total"];
				SummaryInfo val = SummaryInfo.Text;

				if ( state != null )
				{
					try
					{
						val = (SummaryInfo)state;
					}
					catch ( InvalidCastException ) 
					{
						// fall through
					}
				}
				
				// Writes only on change. Setting Text while unset leaves ViewState untouched, so
				// nothing is persisted; any other defined value is stored.
				if ( val != value )
				{
					// Undefined values, such as an out-of-range integer cast to SummaryInfo, throw
					// here.
					if ( !Enum.IsDefined( typeof( SummaryInfo ), value ) )
						throw new InvalidEnumArgumentException( SR.GetString("LE_InvalidSummaryInfo"), (int)value, typeof( SummaryInfo ) );

					this.ViewState["Total"] = value;
				}
			}
		}
		#endregion //Total

		#region CopyFrom

		/// <summary>
		/// Copies the setting from another instance of <see cref="ColumnFooter"/>.
		/// </summary>
		public ColumnFooter CopyFrom( ColumnFooter source )
		{
			if ( source == this )
				return this;

			base.CopyFrom( source );

			// Copied only when non-empty. An empty source formula leaves this footer's formula as
			// it was.
			if (null != source.Formula && source.Formula.Length > 0)
			{
				// Drops the old holder so the setter compares the source formula against a newly
				// built holder.
				this.formulaHolder = null;
				// Goes through the setter, so the formula is deferred if this footer is not yet
				// initialized.
				this.Formula = source.Formula;
			}

			// Copied only when the source has one. An existing error style here is not reset
			// first.
			if (source.HasFormulaErrorStyle)
				this.FormulaErrorStyle.CopyFrom(source.FormulaErrorStyle);

			// Goes through the Total setter, so validation applies.
			this.Total = source.Total;

			return this;
		}
		#endregion //CopyFrom	
	
		#region AddReferenceToCalcNetwork
		/// <summary>
		/// Called to add reference of <see cref="ColumnFooter"/> to calc manager and to 
		/// re-add formula
		/// <para>Remember to clean up in disposing code.</para>
		/// </summary>
		internal void AddReferenceToCalcNetwork()
		{
			// A null old manager means nothing is removed before adding.
			this.ReAddReferenceToCalcNetwork(null);
		}
		#endregion //AddReferenceToCalcNetwork

		#region GetDesignerReferences
		/// <summary>
		/// Called by designer to get the references.
		/// </summary>
		/// <returns>The references in this footer</returns>
		internal ReferenceNode GetDesignerReferences()
		{
			if ( Layout==null || Layout.Bands==null || Layout.Bands.Count<=0 )
				return null;
			// References are always built from the first band of the layout.
			return UltraGridColumn.GetReferenceNode( Layout.Bands[0] );
		}
		#endregion //GetDesignerReferences
	
		#region HasActiveFormula
		internal bool HasActiveFormula
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				// Active means a layout, a non-empty formula and a calc manager are all present.
				return layout != null && this.Formula != null && 0 < this.Formula.Length
					&& null != layout.CalcManager;
			}
		}
		#endregion //HasActiveFormula	
	
		#region IsDesignMode
		private bool IsDesignMode
		{
			get
			{
				// Design mode is reported only when the grid is sited.
				return null != this.Layout && null != this.Layout.Grid && null != this.Layout.Grid.Site && this.Layout.Grid.Site.DesignMode;
			}
		}
		#endregion //IsDesignMode
	
		#region OnInit
		internal void OnInit()
		{
			// Set before the replay so the Formula setter takes the initialized branch instead of
			// parking the value again.
			this.isInitialized = true;

			if (null != this.deferredFormula)
			{
				this.Formula = this.deferredFormula;

				// At run time the parked formula is kept, so a later OnInit call replays it again.
				if (this.IsDesignMode)
					this.deferredFormula = null;
			}
		}
		#endregion //OnInit

		#region ReAddFormulaToCalcNetwork
		/// <summary>
		/// Re-adds this formula to the CalcManager
		/// </summary>
		private void ReAddFormulaToCalcNetwork()
		{
			UltraGridLayout layout = this.Layout;

			if (null != layout)
			{
				if ( layout.CalcManager!=null )
				{
					// Reading CalcReference may create the reference here.
					if ( this.CalcReference != null )
						this.CalcReference.RegisterFormula( this.FormulaHolder.Formula );
				}
			}
		}
		#endregion //ReAddFormulaToCalcNetwork

		#region ReAddReferenceToCalcNetwork
		internal void ReAddReferenceToCalcNetwork(Infragistics.WebUI.CalcEngine.IUltraCalcManager oldCalcManager)
		{
			UltraGridLayout layout = this.Layout;

			Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = 
				null == layout ? null : layout.CalcManager;

			// Unregisters from the previous manager first, for example when the layout's calc
			// manager was replaced.
			if (null != oldCalcManager)
				oldCalcManager.RemoveReference(this.CalcReference);

			if (null != calcManager)
			{
				calcManager.AddReference(this.CalcReference);
				// After adding the reference, the current formula is registered against it.
				this.ReAddFormulaToCalcNetwork();
			}
		}
		#endregion //ReAddReferenceToCalcNetwork

		#region RemoveReferenceFromCalcNetwork
		internal void RemoveReferenceFromCalcNetwork()
		{
			UltraGridLayout layout = this.Layout;

			if (null != layout)
			{
				// Uses HasCalcReference so no reference is built just to be removed.
				if (null != layout.CalcManager && this.HasCalcReference)
				{
					layout.CalcManager.RemoveReference(this.CalcReference);
				}
			}
		}
		#endregion //RemoveReferenceFromCalcNetwork

		#region ResetFormula
		/// <summary>
		/// Clears out the <see cref="Formula"/>
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormula()
		{
			// Clears all three formula stores (holder, ViewState and deferred), then re-registers,
			// which passes the now-null formula.
			this.FormulaHolder.Formula = null;
			this.ViewState.Remove("Formula");
			this.deferredFormula = null;
			this.ReAddFormulaToCalcNetwork();
		}
		#endregion //ResetFormula

		#region ShouldSerializeFormula
		/// <summary>
		/// Indicates if <see cref="Formula"/> needs persisting
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeFormula()
		{
			// Reads the holder rather than ViewState, so the result reflects the last sync through
			// the Formula getter or setter.
			return null != this.FormulaHolder.Formula && 0 < this.FormulaHolder.Formula.Length;
		}
		#endregion //ShouldSerializeFormula
	}
}
