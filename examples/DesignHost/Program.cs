// Example host of the designers (005), doing a forms designer's part: the design surface's view, a list to select a
// component by name (the components without a window too), a property grid for the selected component, a menu of
// its designer verbs and smart-tag action items that invokes them (values to pick, texts to type, modal editors to
// open, methods called on their list, as Mono's action method items do not invoke; for a data source, whose designer
// is not in 005, the verb opens 005's data source designer form), rebuilt as it opens, and a menu of its property
// pages.
using System;
using System.Collections;
using System.Collections.Generic;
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
			IDesigner designer = null;
			Action<IComponent> show = component =>
			{
				grid.SelectedObject = component;
				designer = component == null ? null : surface.Host.GetDesigner(component);
				Fill(verbs, designer, grid);
				FillActions(actions, designer, grid);
				FillPages(pages, component, grid);
			};
			actions.DropDownOpening += (sender, e) => FillActions(actions, designer, grid);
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

	// The designer's verbs.
	static void Fill(ToolStripMenuItem verbs, IDesigner designer, PropertyGrid grid)
	{
		verbs.DropDownItems.Clear();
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
	}

	// The designer's action lists' methods (called by name: Mono's DesignerActionMethodItem.Invoke is not implemented)
	// and properties (values to pick, a text to type, a modal editor to open).
	static void FillActions(ToolStripMenuItem actions, IDesigner designer, PropertyGrid grid)
	{
		actions.DropDownItems.Clear();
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
						EditorContext context = new EditorContext(l, descriptor, component.Component.Site.Container);
						UITypeEditor editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
						List<Tuple<string, object, string>> values = Values(context);
						PropertyDescriptor member = TypeDescriptor.GetProperties(l)["DataMember"];
						foreach (Tuple<string, object, string> value in values)
						{
							Tuple<string, object, string> v = value;
							ToolStripMenuItem pick = new ToolStripMenuItem(value.Item1, null, (s, a) =>
							{
								if (v.Item3 != null)
									member.SetValue(l, v.Item3);
								descriptor.SetValue(l, v.Item2);
								grid.Refresh();
							});
							pick.Checked = Equals(value.Item2, current) && (value.Item3 == null || value.Item3 == (string)member.GetValue(l));
							entry.DropDownItems.Add(pick);
						}
						if (values.Count == 0 && descriptor.PropertyType == typeof(string))
						{
							ToolStripTextBox text = new ToolStripTextBox { Text = (string)current };
							text.KeyDown += (s, a) =>
							{
								if (a.KeyCode != Keys.Enter)
									return;
								descriptor.SetValue(l, text.Text);
								grid.Refresh();
								actions.DropDown.Close();
							};
							entry.DropDownItems.Add(text);
						}
						else if (values.Count == 0)
							entry.DropDownItems.Add(new ToolStripMenuItem(string.Format("{0}", current ?? "(none)")) { Enabled = false });
						if (editor != null && editor.GetEditStyle() == UITypeEditorEditStyle.Modal)
							entry.DropDownItems.Add("Edit...", null, (s, a) =>
							{
								descriptor.SetValue(l, editor.EditValue(context, context, descriptor.GetValue(l)));
								grid.Refresh();
							});
					};
					entry.DropDownItems.Add(new ToolStripMenuItem());
					actions.DropDownItems.Add(entry);
				}
			}
	}

	// The values to pick for a property, with their texts: its converter's standard values (enum values, true/false,
	// the form's components it can refer to). As Mono's list source interface names no converter, a forms designer's
	// data source list: for a data source, the form's list sources, and each with one of its lists (setting the data
	// member too); for a data member, the lists of the data source beside it.
	static List<Tuple<string, object, string>> Values(EditorContext context)
	{
		PropertyDescriptor property = context.PropertyDescriptor;
		List<Tuple<string, object, string>> values = new List<Tuple<string, object, string>>();
		AttributeProviderAttribute provider = (AttributeProviderAttribute)property.Attributes[typeof(AttributeProviderAttribute)];
		if (provider != null && provider.TypeName == typeof(IListSource).AssemblyQualifiedName)
		{
			values.Add(Tuple.Create("(none)", (object)null, (string)null));
			foreach (IComponent source in context.Container.Components)
				if (source is IListSource)
				{
					values.Add(Tuple.Create(source.Site.Name, (object)source, (string)null));
					foreach (string list in Lists(source))
						values.Add(Tuple.Create(source.Site.Name + "." + list, (object)source, list));
				}
		}
		else if (property.Name == "DataMember")
			foreach (string list in Lists(TypeDescriptor.GetProperties(context.Instance)["DataSource"].GetValue(context.Instance)))
				values.Add(Tuple.Create(list, (object)list, (string)null));
		else if (property.Converter.GetStandardValuesSupported(context))
			foreach (object value in property.Converter.GetStandardValues(context))
				values.Add(Tuple.Create(value == null ? "(none)" : property.Converter.ConvertToString(context, value), value, (string)null));
		return values;
	}

	static IEnumerable<string> Lists(object source)
	{
		if (source == null)
			yield break;
		foreach (PropertyDescriptor list in ListBindingHelper.GetListItemProperties(source))
			if (typeof(IList).IsAssignableFrom(list.PropertyType))
				yield return list.Name;
	}
}
