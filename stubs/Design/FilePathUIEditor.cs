// Stand-in for Infragistics.WebUI.Design (the maker's design-time assembly, not in this repository): the editor of the
// grid's image paths (ImageUrls), written from its callers.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Picks a file path in a file dialog.
	/// </summary>
	public class FilePathUIEditor : UITypeEditor
	{
		/// <summary>
		/// The editor opens a modal dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows a file dialog starting at the current value; returns the chosen path, or the value when cancelled.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.CheckFileExists = false;
				dialog.FileName = value as string;
				if (dialog.ShowDialog() == DialogResult.OK)
					return dialog.FileName;
			}
			return value;
		}
	}
}
