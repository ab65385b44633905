// Stands in for Infragistics.Win.UltraWinTree: the tree is a WinForms TreeView that keeps the UltraTreeNode objects
// it is given, with the product's selection events, active and selected nodes, per-node and per-level settings
// (held as set) and the element under the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public enum SortType
	{
		Default,
		None,
		Ascending,
		Descending
	}

	public enum SelectType
	{
		Default,
		None,
		Single,
		SingleAutoDrag,
		Extended
	}

	public enum ShowExpansionIndicator
	{
		Default,
		Always,
		Never,
		CheckOnExpand
	}

	public enum NodeDoubleClickAction
	{
		Default,
		None,
		ToggleExpansion,
		ToggleEditMode
	}

	public partial class Override
	{
		private Appearance nodeAppearance = new Appearance();

		public SortType Sort { get; set; }
		public SelectType SelectionType { get; set; }
		public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
		public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
		public Appearance NodeAppearance { get { return this.nodeAppearance; } set { this.nodeAppearance = value; } }
	}

	public partial class NodeLevelOverridesCollection
	{
		private Dictionary<int, Override> levels = new Dictionary<int, Override>();

		public Override this[int level]
		{
			get
			{
				if (!this.levels.ContainsKey(level))
					this.levels[level] = new Override();
				return this.levels[level];
			}
		}
	}

	public partial class UltraTreeNode : TreeNode
	{
		private Override nodeOverride = new Override();

		// A null key makes the text the key.
		public UltraTreeNode(string key, string text) : base(text)
		{
			this.Name = key ?? text;
			this.Enabled = true;
		}

		public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
		public Override Override { get { return this.nodeOverride; } }
		/// <summary>
		/// Only stored: a node set to false still looks and selects like any other, while
		/// Infragistics greys it out and keeps it from being selected.
		/// </summary>
		public bool Enabled { get; set; }

		public bool Expanded
		{
			get { return this.IsExpanded; }
			set
			{
				if (value)
					this.Expand();
				else
					this.Collapse();
			}
		}
	}

	public partial class TreeNodesCollection : IEnumerable<UltraTreeNode>
	{
		private TreeNodeCollection nodes;

		internal TreeNodesCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public int Count { get { return this.nodes.Count; } }
		public UltraTreeNode this[int index] { get { return (UltraTreeNode)this.nodes[index]; } }

		public void Add(UltraTreeNode node)
		{
			this.nodes.Add(node);
		}

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode(key, text);
			this.nodes.Add(node);
			return node;
		}

		public void Clear()
		{
			this.nodes.Clear();
		}

		public IEnumerator<UltraTreeNode> GetEnumerator()
		{
			foreach (TreeNode node in this.nodes)
				yield return (UltraTreeNode)node;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public partial class SelectedNodesCollection
	{
		private UltraTreeNode[] nodes;

		internal SelectedNodesCollection(TreeNode node)
		{
			// At most one node is held, so even with SelectionType Extended neither the events nor
			// SelectedNodes report more than one, unlike Infragistics.
			this.nodes = node == null ? new UltraTreeNode[0] : new[] { (UltraTreeNode)node };
		}

		public int Count { get { return this.nodes.Length; } }
		public UltraTreeNode this[int index] { get { return this.nodes[index]; } }
	}

	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			this.NewSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections { get; private set; }
	}

	public class BeforeSelectEventArgs : CancelEventArgs
	{
		public BeforeSelectEventArgs(SelectedNodesCollection newSelections)
		{
			this.NewSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections { get; private set; }
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

	public partial class UltraTree : TreeView, ISupportInitialize
	{
		private Override treeOverride = new Override();
		private NodeLevelOverridesCollection nodeLevelOverrides = new NodeLevelOverridesCollection();
		private UltraTreeUIElement element;

		public UltraTree()
		{
			this.element = new UltraTreeUIElement(this, point => this.GetNodeAt(point));
		}

		public new event AfterNodeSelectEventHandler AfterSelect;
		public new event BeforeNodeSelectEventHandler BeforeSelect;
		public event EventHandler SelectionDragStart;

		public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
		public Override Override { get { return this.treeOverride; } set { this.treeOverride = value; } }
		public NodeLevelOverridesCollection NodeLevelOverrides { get { return this.nodeLevelOverrides; } }
		public SelectedNodesCollection SelectedNodes { get { return new SelectedNodesCollection(this.Selection); } }
		/// <summary>
		/// The active node is TreeView's SelectedNode, so setting it also selects the node and
		/// raises the select events; in Infragistics activation and selection are kept apart.
		/// </summary>
		public UltraTreeNode ActiveNode { get { return (UltraTreeNode)this.SelectedNode; } set { this.SelectedNode = value; this.OnAfterActivate(); } }
		public UltraTreeUIElement UIElement { get { return this.element; } }
		/// <summary>
		/// Held only; the TreeView keeps its own border whatever this is set to, unlike
		/// Infragistics, which draws the tree's border by it.
		/// </summary>
		public new UIElementBorderStyle BorderStyle { get; set; }

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			BeforeSelectEventArgs args = new BeforeSelectEventArgs(new SelectedNodesCollection(e.Node));
			if (this.BeforeSelect != null)
				this.BeforeSelect(this, args);
			e.Cancel = args.Cancel;
			base.OnBeforeSelect(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if (e.Action == TreeViewAction.ByMouse && (Control.ModifierKeys & Keys.Control) == 0)
				this.SelectOnly(e.Node);
			base.OnAfterSelect(e);
			if (this.AfterSelect != null)
				this.AfterSelect(this, new SelectEventArgs(this.SelectedNodes));
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if (this.SelectionDragStart != null)
				this.SelectionDragStart(this, EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.element.LastMousePosition = e.Location;
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			this.element.LastMousePosition = e.Location;
			base.OnMouseMove(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
