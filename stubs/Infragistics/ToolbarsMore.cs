// Stands in for more of Infragistics.Win.UltraWinToolbars: list tools (their items shown in the menu, a click
// raises ToolClick with the item), state buttons, popup menus shown at a point, per-event enabling, the owning menu
// of a tool (the menu it was last shown in), toolbars and their settings; a dock area docks at its side and shows
// the toolbars docked there as WinForms tool strips of the manager's tools.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolbarStyle { Default, ToolbarsManager, Office2003 }
	public enum RuntimeCustomizationOptions { Default, None }
	public enum GrabHandleStyle { Default, Hidden, None }
	public enum ToolDisplayStyle { Default, ImageAndText }
	public enum ToolbarEventIds { ToolClick, BeforeToolDropdown }

	public partial class SharedProps
	{
		public string ToolTipText { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public string AccessibleDescription { get; set; }
	}

	public partial class InstanceProps
	{
		public bool RecentlyUsed { get; set; }
	}

	public abstract partial class ToolBase
	{
		public object Tag { get; set; }
		public PopupMenuTool OwningMenu { get; internal set; }
		public bool OwnerIsMenu { get { return this.OwningMenu != null; } }
	}

	public partial class StateButtonTool : ButtonTool
	{
		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			this.OptionSetKey = optionSetKey;
		}
	}

	public class ListToolItem
	{
		internal ListToolItem(string key, string text, int index)
		{
			this.Key = key;
			this.Text = text;
			this.Index = index;
			this.Enabled = true;
		}

		public string Key { get; private set; }
		public string Text { get; private set; }
		public int Index { get; private set; }
		public bool Enabled { get; set; }
	}

	public class ListToolItemsCollection : List<ListToolItem>
	{
		public ListToolItem Add(string key, string text)
		{
			ListToolItem item = new ListToolItem(key, text, this.Count);
			this.Add(item);
			return item;
		}
	}

	public class ListTool : ToolBase
	{
		private ListToolItemsCollection items = new ListToolItemsCollection();

		public ListTool(string key) : base(key)
		{
			this.SelectedItemIndex = -1;
		}

		public ListToolItemsCollection ListToolItems { get { return this.items; } }
		public int SelectedItemIndex { get; set; }
	}

	public partial class ToolClickEventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : this(tool)
		{
			this.ListToolItem = listToolItem;
		}

		public ListToolItem ListToolItem { get; private set; }
	}

	public partial class PopupMenuTool
	{
		public void ShowPopup(Point screenLocation, Control owner)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			if (this.ToolbarsManager.Fill(menu.Items, this))
				menu.Show(screenLocation);
		}
	}

	public class ToolbarEventManager
	{
		private HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();

		public bool IsEnabled(ToolbarEventIds id)
		{
			return !this.disabled.Contains(id);
		}

		public void SetEnabled(ToolbarEventIds id, bool enabled)
		{
			if (enabled)
				this.disabled.Remove(id);
			else
				this.disabled.Add(id);
		}
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
	}

	public class UltraToolbar
	{
		private List<ToolBase> tools = new List<ToolBase>();
		private ToolbarSettings settings = new ToolbarSettings();

		public UltraToolbar(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public string Text { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public bool IsMainMenuBar { get; set; }
		public ToolbarSettings Settings { get { return this.settings; } }
		public List<ToolBase> Tools { get { return this.tools; } }
	}

	public partial class UltraToolbarsManager
	{
		private ToolbarEventManager eventManager = new ToolbarEventManager();
		private List<UltraToolbar> toolbars = new List<UltraToolbar>();

		public ToolbarEventManager EventManager { get { return this.eventManager; } }
		public List<UltraToolbar> Toolbars { get { return this.toolbars; } }
		private bool enabled = true;

		internal event EventHandler EnabledChanged;

		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
		public ToolbarStyle Style { get; set; }

		/// <summary>
		/// Only the dock areas' strips follow this flag; menu items, popups and shortcuts still
		/// raise ToolClick when it is false, whereas a disabled Infragistics manager lets none of
		/// its tools be used.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				if (this.EnabledChanged != null)
					this.EnabledChanged(this, EventArgs.Empty);
			}
		}

		// The list's items, checked at its selected index; a click selects the item and raises ToolClick.
		private void FillList(ToolStripItemCollection items, ListTool list)
		{
			foreach (ListToolItem listItem in list.ListToolItems)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(listItem.Text);
				item.Enabled = listItem.Enabled;
				item.Checked = listItem.Index == list.SelectedItemIndex;
				item.Click += (sender, args) =>
				{
					list.SelectedItemIndex = listItem.Index;
					if (this.ToolClick != null && this.EventManager.IsEnabled(ToolbarEventIds.ToolClick))
						this.ToolClick(this, new ToolClickEventArgs(list, listItem));
				};
				items.Add(item);
			}
		}
	}

	public partial class UltraToolbarsDockArea
	{
		private DockedPosition dockedPosition;

		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				this.dockedPosition = value;
				this.Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		// The stand-in docks every toolbar at the top; the other areas stay empty. Sent to the back, the area docks
		// before the container's other controls, which fill the rest.
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (this.ToolbarsManager == null || this.dockedPosition != DockedPosition.Top || this.ToolbarsManager.Toolbars.Count == 0)
			{
				this.Height = this.Width = 0;
				return;
			}
			// The toolbars stack as rows in list order; DockedRow, DockedColumn, IsMainMenuBar and
			// Settings play no part, while Infragistics arranges toolbars by their row and column.
			foreach (UltraToolbar toolbar in this.ToolbarsManager.Toolbars)
			{
				ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow, Enabled = this.ToolbarsManager.Enabled };
				foreach (ToolBase instance in toolbar.Tools)
				{
					ToolBase tool = this.ToolbarsManager.Tools[instance.Key];
					StateButtonTool state = tool as StateButtonTool;
					// Every tool, a popup menu included, becomes a plain button with its caption
					// only, so clicking a popup menu's button raises ToolClick instead of dropping
					// its menu as Infragistics does.
					ToolStripButton button = new ToolStripButton(tool.SharedProps.Caption, null, (sender, args) =>
					{
						// A state button's change raises ToolClick; a checked button of an option set stays checked.
						if (state == null)
							this.ToolbarsManager.OnToolClick(tool);
						else
							state.Checked = state.OptionSet != null || !state.Checked;
						foreach (ToolStripButton other in strip.Items)
							other.Checked = other.Tag is StateButtonTool && ((StateButtonTool)other.Tag).Checked;
					});
					button.ToolTipText = tool.SharedProps.ToolTipText;
					button.Tag = tool;
					button.Checked = state != null && state.Checked;
					strip.Items.Add(button);
				}
				this.Controls.Add(strip);
				this.ToolbarsManager.EnabledChanged += (sender, args) => strip.Enabled = this.ToolbarsManager.Enabled;
			}
			this.Height = this.Controls.Cast<Control>().Sum(c => c.GetPreferredSize(new Size(this.Width, 0)).Height);
			this.SendToBack();
		}
	}
}
