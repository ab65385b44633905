// Stands in for the parts of the Infragistics grid, tree, toolbars and tab control that the list view designer
// dialog uses beyond the others: text trimming, the grid element its creation filter works on, row events,
// header and border settings; tree node activation, multiple selection and moves; toolbar option sets of state
// buttons; tab selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// This RowEventArgs carries nothing, while Infragistics' RowEventArgs has a Row property with
	/// the row the event is about.
	/// </summary>
	public class RowEventArgs : EventArgs
	{
	}

	public delegate void RowEventHandler(object sender, RowEventArgs e);
}

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Empty here; Infragistics' NodeEventArgs gives the node the event is about through its
	/// TreeNode property.
	/// </summary>
	public class NodeEventArgs : EventArgs
	{
	}

	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
}

namespace Infragistics.Win.UltraWinToolbars
{
	public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
	}

	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);
}

namespace Infragistics.Win
{
	public enum TextTrimming { None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

	public partial class Appearance
	{
		public TextTrimming TextTrimming { get; set; }
	}

	// A text shown in an element, as a creation filter puts it.
	public class TextUIElement : UIElement
	{
		public TextUIElement(UIElement parent, string text) : base(parent)
		{
			this.Text = text;
		}

		public string Text { get; private set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public bool WrapText { get; set; }
	}

	public partial class UIElement
	{
		/// <summary>
		/// This stub returns the whole Rect, while Infragistics' UIElement gives the rectangle
		/// inside the element's borders.
		/// </summary>
		public System.Drawing.Rectangle RectInsideBorders { get { return this.Rect; } }
	}
}

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		public bool WrapText { get; set; }
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public enum FixedHeaderIndicator { Default, None, Button }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
	public enum LoadStyle { PreloadRows, LoadOnDemand }

	// The grid's element: its creation filter decides whether the grid shows its rows or what the filter puts
	// there instead (a text), each time the children are made.
	public class UltraGridUIElement : UIElement
	{
		internal UltraGridUIElement(UltraGrid grid) : base(null, grid, null)
		{
		}

		public override void DirtyChildElements(bool invalidate)
		{
			((UltraGrid)this.Control).ShowRows();
		}
	}

	public partial class UltraGridOverride
	{
		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
	}

	public partial class UltraGridLayout
	{
		public Appearance Appearance { get; set; }
		public LoadStyle LoadStyle { get; set; }
		public bool UseFixedHeaders { get; set; }
	}

	public partial class UltraGridBand
	{
		public bool ColHeadersVisible { get; set; }
	}

	public partial class UltraGridColumn
	{
		public string Format { get; set; }
		public string NullText { get; set; }
	}

	public partial class UltraGridRow
	{
		public object Tag { get; set; }
	}

	public partial class UltraGrid
	{
		private UltraGridUIElement element;

		public event RowEventHandler AfterRowUpdate;
		public event EventHandler AfterRowsDeleted;

		public IUIElementCreationFilter CreationFilter { get; set; }
		internal UltraGridUIElement Element { get { return this.element ?? (this.element = new UltraGridUIElement(this)); } }
		internal bool TemplateOnTop { get { return this.layout.Override.AllowAddNew == AllowAddNew.FixedAddRowOnTop; } }

		// The creation filter may put a text where the rows are.
		private bool ShowFilteredText()
		{
			this.Element.ChildElements.Clear();
			if (this.CreationFilter == null || !this.CreationFilter.BeforeCreateChildElements(this.Element))
				return false;
			this.table.Controls.Clear();
			this.editors.Clear();
			this.table.ColumnCount = 1;
			this.table.Controls.Add(new Label { Text = string.Join(" ", this.Element.ChildElements.OfType<TextUIElement>().Select(t => t.Text)), Dock = DockStyle.Fill });
			this.showing = false;
			return true;
		}

		internal void OnAfterRowUpdate()
		{
			if (this.AfterRowUpdate != null)
				this.AfterRowUpdate(this, new RowEventArgs());
		}

		internal void OnAfterRowsDeleted()
		{
			if (this.AfterRowsDeleted != null)
				this.AfterRowsDeleted(this, EventArgs.Empty);
		}
	}
}

namespace Infragistics.Win.UltraWinTree
{
	public enum NodePosition { First, Last, Next, Previous }

	public partial class Override
	{
		public Appearance ActiveNodeAppearance { get; set; }
		public int NodeSpacingAfter { get; set; }
	}

	public partial class UltraTree
	{
		public event AfterNodeChangedEventHandler AfterActivate;

		// Every selected node: the tree's selected node and the nodes selected with it.
		internal List<UltraTreeNode> Selection
		{
			get { return All(base.Nodes).Where(n => n.Selected).ToList(); }
		}

		private static IEnumerable<UltraTreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node is UltraTreeNode)
					yield return (UltraTreeNode)node;
				foreach (UltraTreeNode child in All(node.Nodes))
					yield return child;
			}
		}

		// A click without Ctrl selects only the clicked node.
		private void SelectOnly(TreeNode clicked)
		{
			foreach (UltraTreeNode node in this.Selection)
				if (node != clicked)
					node.selected = false;
		}

		internal void OnSelectionChanged()
		{
			if (this.AfterSelect != null)
				this.AfterSelect(this, new SelectEventArgs(this.SelectedNodes));
		}

		internal void OnAfterActivate()
		{
			if (this.AfterActivate != null)
				this.AfterActivate(this, new NodeEventArgs());
		}
	}

	public partial class TreeNodesCollection
	{
		public void Remove(UltraTreeNode node)
		{
			this.nodes.Remove(node);
		}
	}

	public partial class SelectedNodesCollection : IEnumerable<UltraTreeNode>
	{
		internal SelectedNodesCollection(List<UltraTreeNode> nodes)
		{
			this.nodes = nodes.ToArray();
		}

		// In the order the nodes are shown.
		public void SortByPosition()
		{
			this.nodes = this.nodes.OrderBy(n => Position(n), StringComparer.Ordinal).ToArray();
		}

		private static string Position(TreeNode node)
		{
			return node.Parent == null ? node.Index.ToString("D6") : Position(node.Parent) + "/" + node.Index.ToString("D6");
		}

		public void CopyTo(UltraTreeNode[] array, int index)
		{
			this.nodes.CopyTo(array, index);
		}

		public IEnumerator<UltraTreeNode> GetEnumerator() { return ((IEnumerable<UltraTreeNode>)this.nodes).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.nodes.GetEnumerator(); }
	}

	public partial class UltraTreeNode
	{
		internal bool selected;

		public string Key { get { return this.Name; } }

		// Selected with the others; the tree's selected node is selected too.
		public bool Selected
		{
			get { return this.selected || (this.TreeView != null && this.TreeView.SelectedNode == this); }
			set
			{
				if (value == this.Selected)
					return;
				this.selected = value;
				UltraTree tree = this.TreeView as UltraTree;
				if (!value && tree != null && tree.SelectedNode == this)
					tree.SelectedNode = null;
				if (tree != null)
					tree.OnSelectionChanged();
			}
		}

		private TreeNodeCollection Siblings { get { return this.Parent == null ? this.TreeView.Nodes : this.Parent.Nodes; } }

		public UltraTreeNode GetSibling(NodePosition position)
		{
			TreeNodeCollection siblings = this.Siblings;
			switch (position)
			{
				case NodePosition.First: return (UltraTreeNode)siblings[0];
				case NodePosition.Last: return (UltraTreeNode)siblings[siblings.Count - 1];
				case NodePosition.Previous: return (UltraTreeNode)this.PrevNode;
				default: return (UltraTreeNode)this.NextNode;
			}
		}

		// Moves the node before or after the given node, among its siblings; it leaves the selection.
		public void Reposition(UltraTreeNode node, NodePosition position)
		{
			TreeNodeCollection siblings = node.Siblings;
			this.Selected = false;
			this.Remove();
			siblings.Insert(node.Index + (position == NodePosition.Next ? 1 : 0), this);
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	// The state buttons of one key among which one is checked at a time.
	public class OptionSet
	{
		public OptionSet(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public bool AllowAllUp { get; set; }
		internal UltraToolbarsManager Manager { get; set; }

		public StateButtonTool SelectedTool
		{
			get { return this.Manager.Tools.Items.OfType<StateButtonTool>().FirstOrDefault(t => t.OptionSetKey == this.Key && t.Checked); }
		}
	}

	public class OptionSetsCollection
	{
		private List<OptionSet> sets = new List<OptionSet>();
		private UltraToolbarsManager manager;

		internal OptionSetsCollection(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		public OptionSet this[string key] { get { return this.sets.Find(s => s.Key == key); } }

		public void Add(OptionSet set)
		{
			set.Manager = this.manager;
			this.sets.Add(set);
		}
	}

	public partial class StateButtonTool
	{
		private bool isChecked;

		public string OptionSetKey { get; set; }
		public OptionSet OptionSet { get { return this.ToolbarsManager == null ? null : this.ToolbarsManager.OptionSets[this.OptionSetKey]; } }

		// Checking a button of an option set unchecks the others; a change raises ToolClick.
		public bool Checked
		{
			get { return this.isChecked; }
			set
			{
				if (value == this.isChecked)
					return;
				this.isChecked = value;
				if (this.ToolbarsManager == null)
					return;
				if (value && !string.IsNullOrEmpty(this.OptionSetKey))
					foreach (StateButtonTool other in this.ToolbarsManager.Tools.Items.OfType<StateButtonTool>().Where(t => t != this && t.OptionSetKey == this.OptionSetKey))
						other.Checked = false;
				this.ToolbarsManager.OnToolClick(this);
			}
		}
	}

	public partial class UltraToolbarsManager
	{
		private OptionSetsCollection optionSets;
		private ToolbarSettings toolbarSettings = new ToolbarSettings();

		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

		public OptionSetsCollection OptionSets { get { return this.optionSets ?? (this.optionSets = new OptionSetsCollection(this)); } }
		public System.Windows.Forms.ImageList ImageListSmall { get; set; }
		public ToolbarSettings ToolbarSettings { get { return this.toolbarSettings; } }
	}
}

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, Flat, Office2003, Visio2003 }

	public partial class UltraTab
	{
		public UltraTab(bool sharedControlsTab) : this()
		{
		}
	}

	public partial class UltraTabsCollection
	{
		internal List<UltraTab> Items { get { return this.tabs; } }
	}

	public partial class UltraTabControl
	{
		public UltraTabControlStyle Style { get; set; }

		public UltraTab SelectedTab
		{
			get { return this.tabs.Items.Find(t => t.Button.Checked); }
			set { value.Button.Checked = true; }
		}
	}
}
