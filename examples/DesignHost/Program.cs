// Example host of the designers (005), doing a forms designer's part: the design surface's view, a list to select a
// component by name (the components without a window too), a property grid for the selected component, a menu of
// its designer verbs and smart-tag action items that invokes them (values to pick, modal editors to open, methods
// called on their list, as Mono's action method items do not invoke; for a data source, whose designer is not in
// 005, the verb opens 005's data source designer form), and a menu of its property pages.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using DesignHost;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDataSource.Design;

static class Program
{
	[STAThread]
	static void Main()
	{
		Surface surface = new Surface();
		ISelectionService selection = (ISelectionService)surface.DesignSurface.GetService(typeof(ISelectionService));
		using (Form form = new Form { Text = "Design host", Width = 1100, Height = 640 })
		{
			PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 360, PropertySort = PropertySort.Alphabetical };
			Control view = (Control)surface.DesignSurface.View;
			view.Dock = DockStyle.Fill;
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem verbs = new ToolStripMenuItem("Verbs"), actions = new ToolStripMenuItem("Actions"), pages = new ToolStripMenuItem("Property Pages");
			ToolStripComboBox components = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
			foreach (IComponent component in surface.Host.Container.Components)
				if (component != surface.Host.RootComponent)
					components.Items.Add(component.Site.Name);
			menu.Items.AddRange(new ToolStripItem[] { components, verbs, actions, pages });
			Action<IComponent> show = component =>
			{
				grid.SelectedObject = component;
				Fill(verbs, actions, component == null ? null : surface.Host.GetDesigner(component), grid);
				FillPages(pages, component, grid);
			};
			// Mono's selection service takes only controls; a component without a window is shown directly.
			components.SelectedIndexChanged += (sender, e) =>
			{
				IComponent component = surface.Host.Container.Components[(string)components.SelectedItem];
				if (component is Control)
					selection.SetSelectedComponents(new[] { component });
				else
					show(component);
			};
			selection.SelectionChanged += (sender, e) => show(selection.PrimarySelection as IComponent);
			show(selection.PrimarySelection as IComponent);
			form.Controls.AddRange(new Control[] { view, grid, menu });
			form.MainMenuStrip = menu;
			Application.Run(form);
		}
	}

	// The component's property pages (UltraPropertyPage attributes of its class): each opens in a dialog that
	// initializes the page from the component; OK and Apply apply its changes.
	static void FillPages(ToolStripMenuItem pages, IComponent component, PropertyGrid grid)
	{
		pages.DropDownItems.Clear();
		if (component == null)
			return;
		foreach (UltraPropertyPageAttribute attribute in component.GetType().GetCustomAttributes(typeof(UltraPropertyPageAttribute), true))
		{
			UltraPropertyPageAttribute page = attribute;
			pages.DropDownItems.Add(page.TabCaption + "...", null, (sender, e) =>
			{
				UltraPropertyPageBase control = (UltraPropertyPageBase)Activator.CreateInstance(Type.GetType(page.UltraPropControlType, true));
				control.InitializeControl(component);
				using (Form dialog = new Form { Text = page.TabCaption, ClientSize = new System.Drawing.Size(control.Width, control.Height + 36), StartPosition = FormStartPosition.CenterParent })
				{
					Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, apply = new Button { Text = "Apply" };
					apply.Click += (s, a) => { control.ApplyChanges(); grid.Refresh(); };
					FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
					buttons.Controls.AddRange(new Control[] { apply, cancel, ok });
					control.Dock = DockStyle.Fill;
					dialog.Controls.AddRange(new Control[] { control, buttons });
					dialog.AcceptButton = ok;
					dialog.CancelButton = cancel;
					if (dialog.ShowDialog() == DialogResult.OK)
						control.ApplyChanges();
				}
				grid.Refresh();
			});
		}
	}

	// The designer's verbs, and its action lists' methods (called by name: Mono's DesignerActionMethodItem.Invoke is
	// not implemented) and properties (enum and true/false values to pick, a modal editor to open).
	static void Fill(ToolStripMenuItem verbs, ToolStripMenuItem actions, IDesigner designer, PropertyGrid grid)
	{
		verbs.DropDownItems.Clear();
		actions.DropDownItems.Clear();
		if (designer == null)
			return;
		UltraDataSource dataSource = designer.Component as UltraDataSource;
		if (dataSource != null)
			verbs.DropDownItems.Add("UltraDataSource Designer...", null, (sender, e) => { using (Form form = new UltraDataSourceDesignerForm(dataSource)) form.ShowDialog(); grid.Refresh(); });
		foreach (DesignerVerb verb in designer.Verbs)
		{
			DesignerVerb v = verb;
			verbs.DropDownItems.Add(verb.Text, null, (sender, e) => { v.Invoke(); grid.Refresh(); }).Enabled = verb.Enabled;
		}
		ComponentDesigner component = designer as ComponentDesigner;
		if (component == null)
			return;
		foreach (DesignerActionList list in component.ActionLists)
			foreach (DesignerActionItem item in list.GetSortedActionItems())
			{
				DesignerActionList l = list;
				DesignerActionMethodItem method = item as DesignerActionMethodItem;
				DesignerActionPropertyItem property = item as DesignerActionPropertyItem;
				if (method != null)
					actions.DropDownItems.Add(method.DisplayName, null, (sender, e) => { l.GetType().GetMethod(method.MemberName).Invoke(l, null); grid.Refresh(); });
				else if (property != null)
				{
					PropertyDescriptor descriptor = TypeDescriptor.GetProperties(list)[property.MemberName];
					ToolStripMenuItem entry = new ToolStripMenuItem(property.DisplayName);
					entry.DropDownOpening += (sender, e) =>
					{
						entry.DropDownItems.Clear();
						object current = descriptor.GetValue(l);
						UITypeEditor editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
						if (descriptor.PropertyType.IsEnum || descriptor.PropertyType == typeof(bool))
							foreach (object value in descriptor.PropertyType.IsEnum ? Enum.GetValues(descriptor.PropertyType) : new object[] { true, false })
							{
								object v = value;
								ToolStripMenuItem pick = new ToolStripMenuItem(value.ToString(), null, (s, a) => { descriptor.SetValue(l, v); grid.Refresh(); });
								pick.Checked = value.Equals(current);
								entry.DropDownItems.Add(pick);
							}
						else
							entry.DropDownItems.Add(new ToolStripMenuItem(string.Format("{0}", current ?? "(none)")) { Enabled = false });
						if (editor != null && editor.GetEditStyle() == UITypeEditorEditStyle.Modal)
							entry.DropDownItems.Add("Edit...", null, (s, a) =>
							{
								EditorContext context = new EditorContext(l, descriptor);
								descriptor.SetValue(l, editor.EditValue(context, context, descriptor.GetValue(l)));
								grid.Refresh();
							});
					};
					entry.DropDownItems.Add(new ToolStripMenuItem());
					actions.DropDownItems.Add(entry);
				}
			}
	}
}
