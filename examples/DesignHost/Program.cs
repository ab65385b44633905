// Example host of the designers (005), doing a forms designer's part: the design surface's view, a property grid
// for the selected component, and a menu of its designer verbs and smart-tag action items that invokes them.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DesignHost;

static class Program
{
	[STAThread]
	static void Main()
	{
		Surface surface = new Surface();
		ISelectionService selection = (ISelectionService)surface.DesignSurface.GetService(typeof(ISelectionService));
		using (Form form = new Form { Text = "Design host", Width = 900, Height = 600 })
		{
			PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 360, PropertySort = PropertySort.Alphabetical };
			Control view = (Control)surface.DesignSurface.View;
			view.Dock = DockStyle.Fill;
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem verbs = new ToolStripMenuItem("Verbs"), actions = new ToolStripMenuItem("Actions");
			menu.Items.AddRange(new ToolStripItem[] { verbs, actions });
			EventHandler refresh = (sender, e) =>
			{
				IComponent component = selection.PrimarySelection as IComponent;
				grid.SelectedObject = component;
				Fill(verbs, actions, component == null ? null : surface.Host.GetDesigner(component), grid);
			};
			selection.SelectionChanged += refresh;
			refresh(null, EventArgs.Empty);
			form.Controls.AddRange(new Control[] { view, grid, menu });
			form.MainMenuStrip = menu;
			Application.Run(form);
		}
	}

	// The designer's verbs, and its action lists' methods (called by name: Mono's DesignerActionMethodItem.Invoke is
	// not implemented) and properties (enum values to pick).
	static void Fill(ToolStripMenuItem verbs, ToolStripMenuItem actions, IDesigner designer, PropertyGrid grid)
	{
		verbs.DropDownItems.Clear();
		actions.DropDownItems.Clear();
		if (designer == null)
			return;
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
						if (descriptor.PropertyType.IsEnum)
							foreach (object value in Enum.GetValues(descriptor.PropertyType))
							{
								object v = value;
								ToolStripMenuItem pick = new ToolStripMenuItem(value.ToString(), null, (s, a) => { descriptor.SetValue(l, v); grid.Refresh(); });
								pick.Checked = value.Equals(current);
								entry.DropDownItems.Add(pick);
							}
						else
							entry.DropDownItems.Add(new ToolStripMenuItem(string.Format("{0}", current ?? "(none)")) { Enabled = false });
					};
					entry.DropDownItems.Add(new ToolStripMenuItem());
					actions.DropDownItems.Add(entry);
				}
			}
	}
}
