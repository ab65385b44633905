// Stands in for Infragistics.Win.UltraWinToolbars: the toolbars manager keeps its tools by key and serves them as
// context menus (a WinForms ContextMenuStrip per control), raising BeforeToolDropdown when a menu opens and ToolClick
// when a button tool is clicked or its shortcut is pressed in the control. Dock areas show the toolbars docked there.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public class AppearancesSmall
	{
		public AppearancesSmall()
		{
			this.Appearance = new Appearance();
		}

		public Appearance Appearance { get; set; }
	}

	public partial class SharedProps
	{
		private AppearancesSmall appearancesSmall = new AppearancesSmall();

		public SharedProps()
		{
			this.Enabled = true;
		}

		public string Caption { get; set; }
		public Shortcut Shortcut { get; set; }
		public bool Enabled { get; set; }
		public object Tag { get; set; }
		public AppearancesSmall AppearancesSmall { get { return this.appearancesSmall; } }
	}

	public partial class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
	}

	public abstract partial class ToolBase
	{
		private SharedProps sharedProps = new SharedProps();
		private InstanceProps instanceProps = new InstanceProps();

		protected ToolBase(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public SharedProps SharedProps { get { return this.sharedProps; } }
		public InstanceProps InstanceProps { get { return this.instanceProps; } }
		public UltraToolbarsManager ToolbarsManager { get; internal set; }
	}

	public partial class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	public partial class PopupMenuTool : ToolBase
	{
		private ToolsCollection tools;

		public PopupMenuTool(string key) : base(key)
		{
			this.tools = new ToolsCollection(this);
		}

		public ToolsCollection Tools { get { return this.tools; } }
	}

	// The tools of a menu, by key; their captions and settings are those of the manager's tool of the same key.
	public class ToolsCollection
	{
		private List<ToolBase> tools = new List<ToolBase>();
		private PopupMenuTool owner;

		internal ToolsCollection(PopupMenuTool owner)
		{
			this.owner = owner;
		}

		internal IEnumerable<ToolBase> Items { get { return this.tools; } }

		public void AddRange(ToolBase[] tools)
		{
			this.tools.AddRange(tools);
		}

		public ToolBase AddTool(string key)
		{
			// The manager's tool object itself goes into the menu, not a new instance, so its
			// InstanceProps, such as IsFirstInGroup, are shared by every menu holding that key;
			// Infragistics gives each menu its own instance tool.
			this.tools.Add(this.owner.ToolbarsManager.Tools[key]);
			return this.owner.ToolbarsManager.Tools[key];
		}

		public void Clear()
		{
			this.tools.Clear();
		}
	}

	public class RootToolsCollection
	{
		private List<ToolBase> tools = new List<ToolBase>();
		private UltraToolbarsManager manager;

		internal RootToolsCollection(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		public ToolBase this[string key] { get { return this.tools.Find(t => t.Key == key); } }

		internal IEnumerable<ToolBase> Items { get { return this.tools; } }

		public void Add(ToolBase tool)
		{
			tool.ToolbarsManager = this.manager;
			this.tools.Add(tool);
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				this.Add(tool);
		}
	}

	public partial class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool)
		{
			this.Tool = tool;
		}

		public ToolBase Tool { get; private set; }
	}

	public class BeforeToolDropdownEventArgs : CancelEventArgs
	{
		public BeforeToolDropdownEventArgs(ToolBase tool)
		{
			this.Tool = tool;
		}

		public ToolBase Tool { get; private set; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	public partial class UltraToolbarsManager : Component, ISupportInitialize
	{
		private RootToolsCollection tools;

		public UltraToolbarsManager(IContainer container)
		{
			this.tools = new RootToolsCollection(this);
			container.Add(this);
		}

		public event BeforeToolDropdownEventHandler BeforeToolDropdown;
		public event ToolClickEventHandler ToolClick;

		public RootToolsCollection Tools { get { return this.tools; } }
		public int DesignerFlags { get; set; }
		/// <summary>
		/// Only stored here; in Infragistics it names the container in which the toolbars dock.
		/// </summary>
		public Control DockWithinContainer { get; set; }
		public Color ImageTransparentColor { get; set; }
		public int ShowFullMenusDelay { get; set; }

		public void SetContextMenuUltra(Control control, string key)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Opening += (sender, e) => e.Cancel = !this.Fill(menu.Items, (PopupMenuTool)this.tools[key]);
			control.ContextMenuStrip = menu;
			control.KeyDown += (sender, e) =>
			{
				foreach (ToolBase tool in this.tools.Items)
					if (tool is ButtonTool && tool.SharedProps.Enabled && (Keys)tool.SharedProps.Shortcut == e.KeyData)
					{
						this.OnToolClick(tool);
						e.Handled = e.SuppressKeyPress = true;
					}
			};
		}

		// Raises BeforeToolDropdown for the menu, then lists its tools as the manager's tools of their keys.
		internal bool Fill(ToolStripItemCollection items, PopupMenuTool menu)
		{
			BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(menu);
			if (this.BeforeToolDropdown != null)
				this.BeforeToolDropdown(this, e);
			items.Clear();
			foreach (ToolBase instance in menu.Tools.Items)
			{
				ToolBase tool = this.tools[instance.Key] ?? instance;
				tool.OwningMenu = menu;
				if (tool is ListTool)
				{
					this.FillList(items, (ListTool)tool);
					continue;
				}
				if (instance.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				// The item shows the caption alone: the tool's appearance image and its shortcut
				// text, which Infragistics menus show, are not used.
				ToolStripMenuItem item = new ToolStripMenuItem(tool.SharedProps.Caption);
				item.Enabled = tool.SharedProps.Enabled;
				if (tool is PopupMenuTool)
				{
					item.DropDownItems.Add(new ToolStripMenuItem());
					// The nested Fill's result is dropped, so a BeforeToolDropdown handler that
					// cancels still lets the submenu open, whereas in Infragistics the cancel
					// keeps it closed.
					item.DropDownOpening += (sender, args) => this.Fill(item.DropDownItems, (PopupMenuTool)tool);
				}
				else
					item.Click += (sender, args) => this.OnToolClick(tool);
				items.Add(item);
			}
			return !e.Cancel;
		}

		internal void OnToolClick(ToolBase tool)
		{
			if (this.ToolClick != null && this.EventManager.IsEnabled(ToolbarEventIds.ToolClick))
				this.ToolClick(this, new ToolClickEventArgs(tool));
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public partial class UltraToolbarsDockArea : Control
	{
		public UltraToolbarsManager ToolbarsManager { get; set; }
	}
}
