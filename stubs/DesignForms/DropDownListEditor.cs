// Stand-in for part of Infragistics.WebUI.UltraWebGrid.v4.3.Design (the grid's design assembly, not in this repository):
// the common drop-down list of the grid's small property editors (DataKeyFieldEditor, DataTypeEditor,
// ColumnControlIDEditor), written from the attributes that name them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.WebUI.UltraWebGrid.Design
{
	/// <summary>
	/// A UITypeEditor that drops down a list of values and returns the one clicked.
	/// </summary>
	public abstract class DropDownListEditor : UITypeEditor
	{
		/// <summary>
		/// The values the list offers for the edited instance.
		/// </summary>
		protected abstract ICollection GetValues(ITypeDescriptorContext context);

		/// <summary>
		/// The editor drops down a list.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the list through the host's editor service; returns the chosen value, or the old one.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			using (ListBox list = new ListBox())
			{
				list.BorderStyle = BorderStyle.None;
				foreach (object item in GetValues(context))
					list.Items.Add(item);
				if (value != null)
					list.SelectedItem = value;
				list.Click += delegate { service.CloseDropDown(); };
				service.DropDownControl(list);
				return list.SelectedItem != null ? list.SelectedItem : value;
			}
		}

		/// <summary>
		/// Reads a property of an object by name; null when it has none.
		/// </summary>
		internal static object GetProperty(object instance, string name)
		{
			PropertyDescriptor property = instance == null ? null : TypeDescriptor.GetProperties(instance)[name];
			return property == null ? null : property.GetValue(instance);
		}
	}

	/// <summary>
	/// Edits a column's DataType: the names of the framework's primitive types.
	/// </summary>
	public class DataTypeEditor : DropDownListEditor
	{
		/// <summary>
		/// "System.Boolean", "System.Int32", ... "System.String", one for each TypeCode that names a type.
		/// </summary>
		protected override ICollection GetValues(ITypeDescriptorContext context)
		{
			ArrayList names = new ArrayList();
			foreach (TypeCode code in Enum.GetValues(typeof(TypeCode)))
				if (code != TypeCode.Empty && code != TypeCode.DBNull)
					names.Add("System." + code.ToString());
			return names;
		}
	}

	/// <summary>
	/// Edits a column's EditorControlID: the IDs of the page's controls that provide an embeddable editor.
	/// </summary>
	public class ColumnControlIDEditor : DropDownListEditor
	{
		/// <summary>
		/// The IDs of the sited controls (the page in the designer) that implement IProvidesEmbeddableEditor.
		/// </summary>
		protected override ICollection GetValues(ITypeDescriptorContext context)
		{
			ArrayList ids = new ArrayList();
			if (context != null && context.Container != null)
				foreach (IComponent component in context.Container.Components)
					if (component is Infragistics.WebUI.Shared.IProvidesEmbeddableEditor && component is System.Web.UI.Control && ((System.Web.UI.Control)component).ID != null)
						ids.Add(((System.Web.UI.Control)component).ID);
			return ids;
		}
	}
}

namespace Infragistics.WebUI.UltraWebGrid
{
	using Infragistics.WebUI.UltraWebGrid.Design;

	/// <summary>
	/// Edits a band's DataKeyField: the data fields of the band's columns.
	/// </summary>
	public class DataKeyFieldEditor : DropDownListEditor
	{
		/// <summary>
		/// The BaseColumnName (else the Key) of each column of the edited band.
		/// </summary>
		protected override ICollection GetValues(ITypeDescriptorContext context)
		{
			ArrayList fields = new ArrayList();
			IEnumerable columns = context == null ? null : GetProperty(context.Instance, "Columns") as IEnumerable;
			if (columns != null)
				foreach (object column in columns)
				{
					string name = GetProperty(column, "BaseColumnName") as string;
					if (name == null || name.Length == 0)
						name = GetProperty(column, "Key") as string;
					if (name != null && name.Length > 0 && !fields.Contains(name))
						fields.Add(name);
				}
			return fields;
		}
	}
}
