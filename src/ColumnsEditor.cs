/*
 * A design-time property editor that opens a modal ColumnsEditorForm for the columns of a grid, a
 * band, or a web control wrapping a grid. It passes the chosen Columns collection and the
 * descriptor context to the form and returns the original value unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
    /// <summary>
    /// Custom UITypeEditor for the Columns collection.
    /// </summary>
    public class ColumnsEditor : System.Drawing.Design.UITypeEditor

    {
       	
        /// <summary>
        /// Constructor.
        /// </summary>
        public ColumnsEditor()
        {
        }

        /// <summary>
        /// Shows a modal dialog for editing the columns of the grid or band being edited.
        /// </summary>

        [System.Runtime.InteropServices.ComVisible(false)]
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
          
            {   

                // Accepts a grid, a band, or a WebControl whose first child control is a grid;
                // anything else returns value without showing a dialog.
                if (context.Instance is UltraWebGrid
                    || context.Instance is UltraGridBand
                    || (context.Instance is WebControl 
                        && ((WebControl)context.Instance).Controls.Count > 0 
                        && ((WebControl)context.Instance).Controls[0] is UltraWebGrid))
                    
                {
                
                 UltraWebGrid uwg;

                    ColumnsEditorForm propEdit = new ColumnsEditorForm();

                    if (context.Instance is UltraWebGrid)
                    {
                        uwg = (UltraWebGrid)context.Instance;
                        propEdit.Columns = uwg.Columns; 
                    }
                    else if (context.Instance is UltraGridBand)
                    {
                        // A band edits its own Columns; the grid and wrapper cases edit the grid's
                        // Columns.
                        uwg = ((UltraGridBand)context.Instance).Layout.Grid;
                        propEdit.Columns = ((UltraGridBand)context.Instance).Columns;
                    }
                    else
                    {
                        uwg = (UltraWebGrid)((WebControl)context.Instance).Controls[0];
                        propEdit.Columns = uwg.Columns;
                    }
 
                   propEdit.Context = context;

                    propEdit.ShowDialog();
                }
            }
            // The value is returned exactly as passed in, so the property itself is never
            // replaced.
            return value;
        }



        /// <summary>
        /// Returns the modal dialog edit style when an instance is being edited.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {	
            // Modal editing applies only when an instance is present; otherwise the base style is
            // used.
            if(context != null && context.Instance != null)
                {
                    return UITypeEditorEditStyle.Modal;
                }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// The client area of our dialog does not support painting.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
       public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {	
        return false;
        }

    }
}
