// Stand-in for part of Infragistics.WebUI.UltraWebGrid.v4.3.Design (the grid's design assembly, not in this repository):
// the dialogs that ColumnsEditor and BandsEditor open. This assembly cannot see the grid's types, so the collections
// are handled as IList and their items through reflection and the property grid.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid.Design
{
	/// <summary>
	/// A dialog listing a collection's items with a property grid for the selected one, Add and Remove, OK and Cancel.
	/// The items are edited in place; Cancel rolls the collection back when it supports ISupportRollback.
	/// </summary>
	public abstract class CollectionEditorFormBase : Form
	{
		private ITypeDescriptorContext context;
		private IList collection;
		private ListBox items = new ListBox();
		private PropertyGrid properties = new PropertyGrid();
		private Button add = new Button();
		private Button remove = new Button();
		private Button ok = new Button();
		private Button cancel = new Button();

		/// <summary>
		/// Builds the dialog.
		/// </summary>
		protected CollectionEditorFormBase()
		{
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.FlowDirection = FlowDirection.LeftToRight;
			add.Text = "Add";
			remove.Text = "Remove";
			ok.Text = "OK";
			cancel.Text = "Cancel";
			buttons.Controls.AddRange(new Control[] { add, remove, ok, cancel });
			items.Dock = DockStyle.Left;
			items.Width = 200;
			items.IntegralHeight = false;
			properties.Dock = DockStyle.Fill;
			Controls.Add(properties);
			Controls.Add(items);
			Controls.Add(buttons);
			ClientSize = new System.Drawing.Size(560, 400);
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = ok;
			CancelButton = cancel;
			ok.DialogResult = DialogResult.OK;
			cancel.DialogResult = DialogResult.Cancel;
			items.SelectedIndexChanged += delegate { properties.SelectedObject = items.SelectedItem; remove.Enabled = items.SelectedItem != null; };
			properties.PropertyValueChanged += delegate { if (items.SelectedIndex >= 0) items.Items[items.SelectedIndex] = items.SelectedItem; };
			add.Click += delegate { AddItem(); };
			remove.Click += delegate { RemoveItem(); };
		}

		/// <summary>
		/// The designer context of the edited property.
		/// </summary>
		public ITypeDescriptorContext Context
		{
			get { return this.context; }
			set { this.context = value; }
		}

		/// <summary>
		/// The edited collection.
		/// </summary>
		protected IList Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		/// <summary>
		/// Backs the collection up and fills the list.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (collection is ISupportRollback)
				((ISupportRollback)collection).CreateBackup();
			if (context != null)
				context.OnComponentChanging();
			Fill(null);
		}

		/// <summary>
		/// OK commits and tells the designer; any other close rolls back.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (collection is ISupportRollback)
					((ISupportRollback)collection).Commit();
				if (context != null)
					context.OnComponentChanged();
			}
			else if (collection is ISupportRollback)
				((ISupportRollback)collection).Rollback();
			base.OnFormClosed(e);
		}

		private void Fill(object selected)
		{
			items.Items.Clear();
			if (collection != null)
				foreach (object item in collection)
					items.Items.Add(item);
			items.SelectedItem = selected;
			remove.Enabled = items.SelectedItem != null;
			if (items.SelectedItem == null)
				properties.SelectedObject = null;
		}

		private void AddItem()
		{
			if (collection == null)
				return;
			PropertyInfo indexer = collection.GetType().GetProperty("Item", new Type[] { typeof(int) });
			Type type = indexer != null && indexer.PropertyType != typeof(object) ? indexer.PropertyType : collection.Count > 0 ? collection[0].GetType() : null;
			if (type == null)
				return;
			object item = Activator.CreateInstance(type);
			Call("Add", item);
			// the collection's Commit commits every item from its own backup: an added item gets one too
			MethodInfo backup = item.GetType().GetMethod("CreateBackup", Type.EmptyTypes);
			if (collection is ISupportRollback && backup != null)
				backup.Invoke(item, null);
			Fill(item);
		}

		private void RemoveItem()
		{
			if (items.SelectedItem != null)
				Call("Remove", items.SelectedItem);
			Fill(null);
		}

		// The collection's own typed method when it has one (it keeps the item's owner), else the IList one.
		private void Call(string name, object item)
		{
			MethodInfo method = collection.GetType().GetMethod(name, new Type[] { item.GetType() });
			if (method != null)
				method.Invoke(collection, new object[] { item });
			else if (name == "Add")
				collection.Add(item);
			else
				collection.Remove(item);
		}
	}
}

namespace Infragistics.WebUI.UltraWebGrid
{
	using Infragistics.WebUI.UltraWebGrid.Design;

	/// <summary>
	/// Edits the columns of the grid or of a band.
	/// </summary>
	public class ColumnsEditorForm : CollectionEditorFormBase
	{
		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public ColumnsEditorForm()
		{
			Text = "Columns";
		}

		/// <summary>
		/// The edited columns collection.
		/// </summary>
		public IList Columns
		{
			get { return Collection; }
			set { Collection = value; }
		}
	}

	/// <summary>
	/// Edits the bands of a grid's layout.
	/// </summary>
	public class BandsEditorForm : CollectionEditorFormBase
	{
		private object displayLayout;

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public BandsEditorForm()
		{
			Text = "Bands";
		}

		/// <summary>
		/// The grid's layout, whose Bands collection the dialog edits.
		/// </summary>
		public object DisplayLayout
		{
			get { return this.displayLayout; }
			set
			{
				this.displayLayout = value;
				Collection = value == null ? null : TypeDescriptor.GetProperties(value)["Bands"].GetValue(value) as IList;
			}
		}
	}
}
