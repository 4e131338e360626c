using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace UltraWebGrid.Tests
{
	/// <summary>
	/// Plays Visual Studio's part for one edited object (the designer isn't here): its site, the context of a property
	/// being edited, and the editor service that shows drop-downs and dialogs in Windows Forms windows (Mono under Xvfb).
	/// </summary>
	public sealed class DesignerHost : ISite, ITypeDescriptorContext, IWindowsFormsEditorService, IComponentChangeService
	{
		private object instance;
		private PropertyDescriptor property;
		private Form dropDown;

		/// <summary>OnComponentChanged calls, from the context or the change service.</summary>
		public int Changes;

		public DesignerHost(object instance, string property)
		{
			this.instance = instance;
			this.property = property == null ? null : TypeDescriptor.GetProperties(instance)[property];
		}

		/// <summary>
		/// Puts a control on a design surface: a page sited in design mode, as the designer gives it.
		/// </summary>
		public static DesignerHost OnSurface(System.Web.UI.Control control)
		{
			DesignerHost host = new DesignerHost(control, null);
			System.Web.UI.Page page = new System.Web.UI.Page();
			page.Site = host;
			page.Controls.Add(control);
			control.Site = host;
			return host;
		}

		// The designer's one UI thread: editors keep their controls between uses, as in Visual Studio.
		private static BlockingCollection<Action> work;

		/// <summary>
		/// Runs the property's editor on the UI thread in the given culture; user gets the first window that opens
		/// (a drop-down or a dialog) and acts on it as a user would. A window still open after 20 s is closed and
		/// the run fails; a run that doesn't end in 30 s fails without waiting.
		/// </summary>
		public object Edit(string culture, Action<Form> user)
		{
			lock (typeof(DesignerHost))
				if (work == null)
				{
					work = new BlockingCollection<Action>();
					Thread thread = new Thread(delegate() { foreach (Action action in work.GetConsumingEnumerable()) action(); });
					thread.IsBackground = true;
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
				}
			object result = null;
			Exception error = null;
			bool acted = false, late = false;
			ManualResetEvent done = new ManualResetEvent(false);
			work.Add(delegate
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				DateTime end = DateTime.Now.AddSeconds(20);
				timer.Interval = 100;
				timer.Tick += delegate
				{
					Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
					if (!acted && form != null && form.Visible)
					{
						acted = true;
						try { user(form); }
						catch (Exception e) { error = e; form.Close(); }
					}
					else if (DateTime.Now > end && form != null)
					{
						late = true;
						form.Close();
					}
				};
				try
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
					timer.Start();
					UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
					result = editor.EditValue(this, this, property.GetValue(instance));
				}
				catch (Exception e) { error = e; }
				finally { timer.Dispose(); done.Set(); }
			});
			if (!done.WaitOne(30000))
				throw new TimeoutException("the editor did not return");
			if (error != null)
				throw new Exception("editor failed", error);
			if (!acted || late)
				throw new Exception(acted ? "the editor's window stayed open" : "the editor opened no window");
			return result;
		}

		// IWindowsFormsEditorService: a drop-down is a borderless window around the control until CloseDropDown.
		public void DropDownControl(Control control)
		{
			using (dropDown = new Form())
			{
				dropDown.FormBorderStyle = FormBorderStyle.None;
				dropDown.ShowInTaskbar = false;
				control.Dock = DockStyle.Fill;
				dropDown.Controls.Add(control);
				dropDown.ShowDialog();
				dropDown.Controls.Remove(control);
			}
			dropDown = null;
		}

		public void CloseDropDown()
		{
			if (dropDown != null)
				dropDown.Close();
		}

		public DialogResult ShowDialog(Form dialog)
		{
			return dialog.ShowDialog();
		}

		// IServiceProvider, ISite, ITypeDescriptorContext
		public object GetService(Type serviceType)
		{
			return serviceType.IsInstanceOfType(this) ? this : null;
		}

		public IComponent Component { get { return instance as IComponent; } }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return true; } }
		public string Name { get { return "Designer"; } set { } }
		public object Instance { get { return instance; } }
		public PropertyDescriptor PropertyDescriptor { get { return property; } }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { Changes++; }

		// IComponentChangeService
		public void OnComponentChanging(object component, MemberDescriptor member) { }
		public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue) { Changes++; }
		public event ComponentEventHandler ComponentAdded { add { } remove { } }
		public event ComponentEventHandler ComponentAdding { add { } remove { } }
		public event ComponentChangedEventHandler ComponentChanged { add { } remove { } }
		public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
		public event ComponentEventHandler ComponentRemoved { add { } remove { } }
		public event ComponentEventHandler ComponentRemoving { add { } remove { } }
		public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
	}
}
