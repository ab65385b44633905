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

		// The services of the product's site (Mono's DesignerActionList.GetService finds none).
		private object ProductService(Type serviceType)
		{
			return this.product.Site == null ? null : this.product.Site.GetService(serviceType);
		}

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

		// Sets the property inside a designer transaction. The property of a sited product tells the change service
		// itself; a property of one of its objects is told here as a change of the product. If refresh is set, the
		// component's properties are read anew (its designer may filter them by the value) and the smart-tag panel
		// (when the host has one) is refreshed.
		protected void SetValue(string path, object value, bool refresh)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			IDesignerHost host = this.ProductService(typeof(IDesignerHost)) as IDesignerHost;
			using (DesignerTransaction transaction = host == null ? null : host.CreateTransaction(path))
			{
				IComponentChangeService changes = owner == this.product ? null : this.ProductService(typeof(IComponentChangeService)) as IComponentChangeService;
				if (changes != null)
					changes.OnComponentChanging(this.product, null);
				property.SetValue(owner, value);
				if (changes != null)
					changes.OnComponentChanged(this.product, null, null, null);
				if (transaction != null)
					transaction.Commit();
			}
			if (!refresh)
				return;
			TypeDescriptor.Refresh(this.product);
			DesignerActionUIService ui = this.ProductService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			if (ui != null)
				ui.Refresh(this.product);
		}

		// Opens the property's UITypeEditor on its value and sets what it returns; a read-only value (a collection)
		// is changed in place by the editor.
		protected void ShowUITypeEditor(string path)
		{
			PropertyDescriptor property = this.Find(path, out object owner);
			UITypeEditor editor = property == null ? null : property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
			if (editor == null)
				return;
			EditorContext context = new EditorContext(this, owner, property);
			if (property.IsReadOnly)
				context.OnComponentChanging();
			object value = editor.EditValue(context, context, property.GetValue(owner));
			if (property.IsReadOnly)
				context.OnComponentChanged();
			else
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
				return serviceType == typeof(IWindowsFormsEditorService) ? this : this.list.ProductService(serviceType);
			}

			public bool OnComponentChanging()
			{
				IComponentChangeService changes = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if (changes != null)
					changes.OnComponentChanging(this.list.product, null);
				return true;
			}

			public void OnComponentChanged()
			{
				IComponentChangeService changes = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if (changes != null)
					changes.OnComponentChanged(this.list.product, null, null, null);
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
