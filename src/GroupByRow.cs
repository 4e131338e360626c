/*
 * Represents a grouping row in the grid that keeps its grouping column, grouped value and optional
 * caption text in view state. The column object is held in a field, and only its key is written to
 * view state. After a postback, LoadViewState calls RestoreGroupColumn to look the column up again
 * by that key in the owning band. When no text has been set, Text builds a caption from the column
 * header, the formatted value (or the band's null text) and the child row count.
 */
using System;
using System.Web;
using System.Web.UI;
using Infragistics.WebUI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
    /// <summary>
    /// Class defining the GroupByRow object.
    /// </summary>
    public class GroupByRow : UltraGridRow, IStateManager
    {

        // member var
        internal UltraGridColumn               column = null;

        /// <summary>
        /// Creates a new instance of <b>GroupByRow</b>.
        /// </summary>
        public GroupByRow()
        {
        }

        public GroupByRow(bool bTrack) : base(bTrack)
        {
        }

        /// <summary>
        /// Gets or sets the <b>Column</b> associated with this GroupByRow.
        /// </summary>
        public UltraGridColumn Column
        {
            get
            {
                return this.column;
            }

            set
            {
                column = value;
                if (column != null)
                {
                    // Only the key is persisted, and RestoreGroupColumn uses it to find the column
                    // again after view state is loaded. Assigning null clears the field but leaves
                    // any previously stored key in view state.
                    this.ViewState["GroupColumn"] = column.Key;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <b>Value</b> this GroupByRow groups by.
        /// </summary>
        public object Value
        {
            get
            {
                return this.ViewState["Value"];
            }
            set
            {
                this.ViewState["Value"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the <b>Text</b> for this GroupByRow.
        /// </summary>
        public string Text {
            get {
                // Explicitly set text always wins. Otherwise, when a column is known, the caption
                // is recomputed on every read and never cached.
                if (ViewState["Text"] == null && Column != null)
                {
                    String sgroupByValue = String.Empty;
                    if (Value == null) {
                        // A null grouped value shows the band's resolved null text instead of
                        // going through the column's formatter.
                        sgroupByValue = Band.NullTextResolved;
                    } else {
                        sgroupByValue = Column.GetFormattedText(Value);
                    }
                    // For example, header "Country", formatted value "France" and 3 child rows are
                    // passed, together with the rows collection, to the band's GroupByFormat,
                    // which produces the final caption.
                    return Band.GroupByFormat(Column.HeaderText, sgroupByValue, Rows.Count, Rows);
                }

                // With no column and no stored text, the result is an empty string rather than
                // null.
                if (ViewState["Text"] == null)
                {
                    return String.Empty;
                }

                return ((string) ViewState["Text"]);
            }
            set
            {
				ViewState["Text"]  = value;
            }
        }

        /// <summary>
        /// Each IStateManager member delegates to the base row, and LoadViewState additionally
        /// re-resolves the column afterwards.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            base.TrackViewState();
        }

        void IStateManager.LoadViewState(object savedState) 
        {
            base.LoadViewState(savedState);
            // This must run after the base load, so that view state already holds the restored key
            // when the column is looked up.
            RestoreGroupColumn();
        }

        internal void RestoreGroupColumn() 
        {
            UltraGridBand band = this.Band;
            string colKey = (string)ViewState["GroupColumn"];
            // If the key or the band is missing, the column field keeps its current value.
            // Otherwise the result of FromKey is stored as returned.
            if ( colKey != null && band != null )
            {
                column = band.Columns.FromKey(colKey);
            }
        }

        object IStateManager.SaveViewState() 
        {
            Object baseState = null;
            baseState = base.SaveViewState();
            return baseState;
        }
	}
}
