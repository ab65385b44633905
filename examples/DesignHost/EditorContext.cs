// The context a property's UITypeEditor or TypeConverter gets from the host: the object and property edited, the
// designed form's container (its components are the references to pick), and an editor service that shows the
// editor's dialogs modal.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DesignHost
{
	public class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		public EditorContext(object instance, PropertyDescriptor property, IContainer container = null)
		{
			this.Instance = instance;
			this.PropertyDescriptor = property;
			this.Container = container;
		}

		public IContainer Container { get; private set; }
		public object Instance { get; private set; }
		public PropertyDescriptor PropertyDescriptor { get; private set; }
		public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
		public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
		public void DropDownControl(Control control) { }
		public void CloseDropDown() { }
	}
}
