// Own code missing from the first commit: the base of 005's smart-tag action lists. Items are the product's
// properties by path ("A_B" is property B of property A), read and written through TypeDescriptor and announced to
// IComponentChangeService; methods open a property's UITypeEditor. A host without a smart-tag service still works.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Design
{
	public abstract class UltraActionListBase<T> : DesignerActionList where T : class, IComponent
	{
		private T product;

		protected UltraActionListBase(T product) : base(product)
		{
			this.product = product;
		}

		public T Product { get { return this.product; } }

		protected abstract void CreateActionItems(DesignerActionItemCollection actionItems);

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			this.CreateActionItems(items);
			return items;
		}

		protected void AddActionPropertyItem(DesignerActionItemCollection items, string name, string displayName, string categoryProperty)
		{
			this.AddActionPropertyItem(items, name, displayName, categoryProperty, name);
		}

		protected void AddActionPropertyItem(DesignerActionItemCollection items, string name, string displayName, string categoryProperty, string descriptionProperty)
		{
			items.Add(new DesignerActionPropertyItem(name, displayName, this.GetCategory(categoryProperty), this.GetDescription(descriptionProperty)));
		}

		protected void AddActionMethodItem(DesignerActionItemCollection items, DesignerActionList target, string method, string displayName, string category, string description)
		{
			items.Add(new DesignerActionMethodItem(target, method, displayName, category, description, true));
		}

		protected string GetCategory(string path)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			return property == null ? null : property.Category;
		}

		protected string GetDescription(string path)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			return property == null ? null : property.Description;
		}

		protected V GetReferenceTypeValue<V>(string path) where V : class
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			return property == null ? null : property.GetValue(owner) as V;
		}

		protected V GetValueTypeValue<V>(string path) where V : struct
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			return property == null ? default(V) : (V)property.GetValue(owner);
		}

		protected void SetValue(string path, object value)
		{
			this.SetValue(path, value, false);
		}

		// Sets the property inside a designer transaction, telling the change service; if refresh is set, the
		// component's properties are read anew (its designer may filter them by the value) and the smart-tag panel
		// (when the host has one) is refreshed.
		protected void SetValue(string path, object value, bool refresh)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			IDesignerHost host = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			using (DesignerTransaction transaction = host == null ? null : host.CreateTransaction(path))
			{
				IComponentChangeService changes = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				object oldValue = property.GetValue(owner);
				if (changes != null)
					changes.OnComponentChanging(this.product, property);
				property.SetValue(owner, value);
				if (changes != null)
					changes.OnComponentChanged(this.product, property, oldValue, value);
				if (transaction != null)
					transaction.Commit();
			}
			if (!refresh)
				return;
			TypeDescriptor.Refresh(this.product);
			DesignerActionUIService ui = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			if (ui != null)
				ui.Refresh(this.product);
		}

		// Opens the property's UITypeEditor on its value and sets what it returns.
		protected void ShowUITypeEditor(string path)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			UITypeEditor editor = property == null ? null : property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
			if (editor == null)
				return;
			EditorContext context = new EditorContext(this, owner, property);
			object value = editor.EditValue(context, context, property.GetValue(owner));
			if (!property.IsReadOnly)
				this.SetValue(path, value);
		}

		private PropertyDescriptor Find(string path, out object owner)
		{
			owner = this.product;
			PropertyDescriptor property = null;
			foreach (string name in path.Split('_'))
			{
				if (property != null)
					owner = property.GetValue(owner);
				property = owner == null ? null : TypeDescriptor.GetProperties(owner)[name];
				if (property == null)
					return null;
			}
			return property;
		}

		// The context and editor service a UITypeEditor gets: dialogs are shown modal, drop-downs in a form.
		private class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private UltraActionListBase<T> list;
			private Form dropDown;

			public EditorContext(UltraActionListBase<T> list, object instance, PropertyDescriptor property)
			{
				this.list = list;
				this.Instance = instance;
				this.PropertyDescriptor = property;
			}

			public IContainer Container { get { return this.list.product.Site == null ? null : this.list.product.Site.Container; } }
			public object Instance { get; private set; }
			public PropertyDescriptor PropertyDescriptor { get; private set; }

			public object GetService(Type serviceType)
			{
				return serviceType == typeof(IWindowsFormsEditorService) ? this : this.list.GetService(serviceType);
			}

			public bool OnComponentChanging()
			{
				return true;
			}

			public void OnComponentChanged()
			{
			}

			public DialogResult ShowDialog(Form dialog)
			{
				return dialog.ShowDialog();
			}

			public void DropDownControl(Control control)
			{
				this.dropDown = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = control.Size };
				control.Dock = DockStyle.Fill;
				this.dropDown.Controls.Add(control);
				this.dropDown.Deactivate += (sender, e) => this.CloseDropDown();
				this.dropDown.ShowDialog();
				this.dropDown.Controls.Remove(control);
				this.dropDown.Dispose();
			}

			public void CloseDropDown()
			{
				if (this.dropDown != null)
					this.dropDown.Hide();
			}
		}
	}
}
