// Stands in for what the UltraWinTree design-time code uses of the tree: check states that report their change up
// the node chain (option-button nodes uncheck their siblings; the tree shows check boxes for such nodes and lets the
// user check only those), node styles, data binding announced to the designer
// (ITreeDesignInfo), the filters and element events (held, not called), the UI element classes the designers test
// for, the column headers (drawn in the views that show columns, each an element whose context is its column), a
// selection manager that drops a column dragged onto the tree, and Save/Load of the nodes and column settings as
// binary or XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	public interface ITreeDesignInfo
	{
		event EventHandler BeforeDataSourceChanged;
		bool PreventColumnOverlap { get; set; }
	}

	public class TreeEventManager
	{
		public bool AllEventsEnabled { get; set; }
	}

	public partial class Override
	{
		public NodeStyle NodeStyle { get; set; }
		public TipStyleNode TipStyleNode { get; set; }
	}

	public partial class NodeLevelOverridesCollection
	{
		public void Add(Override levelOverride)
		{
			this.levels[this.levels.Count] = levelOverride;
		}
	}

	public partial class SelectedNodesCollection
	{
		public void Clear()
		{
			foreach (UltraTreeNode node in this.nodes)
				node.Selected = false;
			this.nodes = new UltraTreeNode[0];
		}
	}

	[Editor(typeof(NodesEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public partial class TreeNodesCollection
	{
		private static ConditionalWeakTable<TreeNodeCollection, Override> overrides = new ConditionalWeakTable<TreeNodeCollection, Override>();

		public Override Override { get { return overrides.GetValue(this.nodes, n => new Override()); } }

		public UltraTreeNode Add()
		{
			UltraTreeNode node = new UltraTreeNode();
			this.nodes.Add(node);
			return node;
		}
	}

	public partial class UltraTreeNode
	{
		private CheckState checkedState;

		public UltraTreeNode() : this(null, null)
		{
		}

		public bool HasNodes { get { return base.Nodes.Count > 0; } }
		// The stand-in tree shows every node with its root column set.
		public UltraTreeColumnSet DataColumnSetResolved
		{
			get { return this.TreeView is UltraTree ? ((UltraTree)this.TreeView).ColumnSettings.RootColumnSet : null; }
		}

		public CheckState CheckedState
		{
			get { return this.checkedState; }
			set
			{
				if (value == this.checkedState)
					return;
				this.checkedState = value;
				this.Checked = value == CheckState.Checked;
				this.OnObjectPropChanged(new PropChangeInfo(this, PropertyIds.CheckedState, null));
				UltraTreeNode parent = this.Parent as UltraTreeNode;
				if (value == CheckState.Checked && parent != null && parent.Nodes.Override.NodeStyle == NodeStyle.OptionButton)
					foreach (UltraTreeNode sibling in parent.Nodes)
						if (sibling != this)
							sibling.CheckedState = CheckState.Unchecked;
			}
		}

		// The node's own style, else that of the nodes it is one of, else the tree's.
		internal NodeStyle NodeStyleResolved
		{
			get
			{
				UltraTreeNode parent = this.Parent as UltraTreeNode;
				UltraTree tree = this.TreeView as UltraTree;
				NodeStyle style = this.Override.NodeStyle;
				if (style == NodeStyle.Default)
					style = parent != null ? parent.Nodes.Override.NodeStyle : tree != null ? tree.Nodes.Override.NodeStyle : NodeStyle.Default;
				return style == NodeStyle.Default && tree != null ? tree.Override.NodeStyle : style;
			}
		}

		internal bool HasCheckBox { get { return this.NodeStyleResolved == NodeStyle.CheckBox || this.NodeStyleResolved == NodeStyle.OptionButton; } }

		// A change of a node is also a change of the nodes of its parent.
		protected virtual void OnObjectPropChanged(PropChangeInfo propChange)
		{
			UltraTreeNode parent = this.Parent as UltraTreeNode;
			if (parent != null)
				parent.OnObjectPropChanged(new PropChangeInfo(parent, PropertyIds.Nodes, propChange));
		}

		// The node's key as the product's keyed object: setting its Key sets the node's.
		public static explicit operator KeyedSubObjectBase(UltraTreeNode node)
		{
			// Each conversion makes a new wrapper over the node, so two conversions of one node
			// give two different objects; in the product the tree node is itself a keyed
			// sub-object, and no wrapper is made.
			return new NodeKey(node);
		}

		private class NodeKey : KeyedSubObjectBase
		{
			private UltraTreeNode node;

			public NodeKey(UltraTreeNode node)
			{
				this.node = node;
			}

			public override string Key
			{
				get { return this.node.Name; }
				set { this.node.Name = value; }
			}
		}
	}

	public class TreeNodeUIElement : UIElement
	{
		public TreeNodeUIElement(UIElement parent, UltraTreeNode node) : base(parent)
		{
			this.Node = node;
		}

		public UltraTreeNode Node { get; private set; }
	}

	public class UltraTreeUIElement : UIElement
	{
		// The size of a cell of the column set's grid-bag layout.
		internal static readonly Size LayoutCell = new Size(50, 10);

		public UltraTreeUIElement(UltraTree tree, Func<Point, object> contextAt) : base(null, tree, contextAt)
		{
		}

		// In the views that show columns, a header area at the top with a header for each shown column of the root
		// column set, placed by its layout origin and span; a relative origin (-1) follows the previous header.
		protected override void PositionChildElements()
		{
			UltraTree tree = (UltraTree)this.Control;
			this.ChildElements.Clear();
			if (tree.ViewStyle == ViewStyle.Default || tree.ViewStyle == ViewStyle.Standard)
				return;
			UltraTreeColumnSet set = tree.ColumnSettings.RootColumnSet;
			ColumnHeaderAreaUIElement area = new ColumnHeaderAreaUIElement(this, set);
			Point next = Point.Empty;
			foreach (UltraTreeNodeColumn column in set.Columns)
			{
				if (!column.Visible || column.IsChaptered)
					continue;
				UltraTreeNodeLayoutInfo info = column.LayoutInfo;
				Point origin = new Point(info.OriginX < 0 ? next.X : info.OriginX, info.OriginY < 0 ? next.Y : info.OriginY);
				UltraTreeNodeColumnHeaderUIElement header = new UltraTreeNodeColumnHeaderUIElement(area, column);
				header.Rect = new Rectangle(origin.X * LayoutCell.Width, origin.Y * LayoutCell.Height, info.SpanX * LayoutCell.Width, info.SpanY * LayoutCell.Height);
				area.ChildElements.Add(header);
				area.Rect = Rectangle.Union(area.Rect, header.Rect);
				next = new Point(origin.X + info.SpanX, origin.Y);
			}
			this.ChildElements.Add(area);
		}
	}

	public class UltraTreeNodeCellUIElement : UIElement
	{
		public UltraTreeNodeCellUIElement(UIElement parent) : base(parent)
		{
		}
	}

	public class UltraTreeNodeColumnHeaderUIElement : UIElement
	{
		public UltraTreeNodeColumnHeaderUIElement(UIElement parent, UltraTreeNodeColumn column) : base(parent, column, null)
		{
			this.Column = column;
		}

		public UltraTreeNodeColumn Column { get; private set; }

		protected virtual UIElementButtonState HeaderState { get { return UIElementButtonState.Normal; } }

		protected override string DrawnText { get { return this.Column.TextResolved; } }
	}

	public class ColumnHeaderAreaUIElement : UIElement
	{
		public ColumnHeaderAreaUIElement(UIElement parent, UltraTreeColumnSet columnSet) : base(parent, columnSet, null)
		{
		}
	}

	public class NodeSelectableAreaUIElement : UIElement
	{
		public NodeSelectableAreaUIElement(UIElement parent) : base(parent)
		{
		}
	}

	[Designer("Infragistics.Win.UltraWinTree.Design.UltraTreeDesigner, Infragistics2.Win.v7.3.Design")]
	public partial class UltraTree : ITreeDesignInfo
	{
		private UltraTreeColumnSettings columnSettings;
		private TreeEventManager eventManager = new TreeEventManager();
		private object dataSource;
		private string dataMember;
		private EventHandler beforeDataSourceChanged;
		private ColumnDropManager selectionManager;

		public event UIElementEventHandler MouseEnterElement;
		public event UIElementEventHandler MouseLeaveElement;

		event EventHandler ITreeDesignInfo.BeforeDataSourceChanged
		{
			add { this.beforeDataSourceChanged += value; }
			remove { this.beforeDataSourceChanged -= value; }
		}

		bool ITreeDesignInfo.PreventColumnOverlap { get; set; }

		public UltraTreeColumnSettings ColumnSettings
		{
			get
			{
				if (this.columnSettings == null)
					this.columnSettings = new UltraTreeColumnSettings(this);
				return this.columnSettings;
			}
		}

		public TreeEventManager EventManager { get { return this.eventManager; } }
		public ViewStyle ViewStyle { get; set; }
		public NodeConnectorStyle NodeConnectorStyle { get; set; }
		public IUIElementCreationFilter CreationFilter { get; set; }
		public IUIElementDrawFilter DrawFilter { get; set; }
		public ISelectionManager SelectionManager { get { return this.selectionManager ?? (this.selectionManager = new ColumnDropManager(this)); } }

		[DefaultValue(null), AttributeProvider(typeof(IListSource)), RefreshProperties(RefreshProperties.All)]
		public object DataSource
		{
			get { return this.dataSource; }
			set { this.Bind(value, this.dataMember); }
		}

		[DefaultValue("")]
		public string DataMember
		{
			get { return this.dataMember; }
			set
			{
				if (this.dataSource == null)
					this.dataMember = value;
				else
					this.Bind(this.dataSource, value);
			}
		}

		// A change of the list the tree is bound to is announced first; the column sets are then generated for it.
		private void Bind(object dataSource, string dataMember)
		{
			if (dataSource == this.dataSource && dataMember == this.dataMember)
				return;
			if (this.beforeDataSourceChanged != null)
				this.beforeDataSourceChanged(this, EventArgs.Empty);
			this.dataSource = dataSource;
			this.dataMember = dataMember;
			this.ColumnSettings.Generate(dataSource, dataMember);
		}

		// The tree shows check boxes when one of its nodes has one; the user checks only those.
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.CheckBoxes |= All(this.Nodes).Any(n => n.HasCheckBox);
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (node != null && e.Action != TreeViewAction.Unknown)
			{
				if (node.HasCheckBox)
					node.CheckedState = node.Checked ? CheckState.Checked : CheckState.Unchecked;
				else
					node.Checked = false;
			}
			base.OnAfterCheck(e);
		}

		// The column headers show over the nodes.
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.element.VerifyChildElements(true);
			foreach (UIElement area in this.element.ChildElements)
				foreach (UIElement header in area.ChildElements)
					header.Draw(e.Graphics, header.Rect, false, AlphaBlendMode.Disabled, true);
		}

		private static IEnumerable<UltraTreeNode> All(TreeNodesCollection nodes)
		{
			return nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		public void SaveAsBinary(Stream stream)
		{
			WriteBinary(new BinaryWriter(stream), this.Save());
		}

		public void SaveAsXml(Stream stream)
		{
			this.Save().Save(stream);
		}

		public void LoadFromBinary(Stream stream)
		{
			this.Load(ReadBinary(new BinaryReader(stream)));
		}

		public void LoadFromXml(Stream stream)
		{
			this.Load(XElement.Load(stream));
		}

		// A column dragged onto the tree from outside (the column set designer's list of hidden columns) shows where
		// it is dropped, at the layout cell under the mouse. The headers never scroll.
		private class ColumnDropManager : ISelectionManager
		{
			private UltraTree tree;
			private UltraTreeNodeColumn column;
			private Point point;

			public ColumnDropManager(UltraTree tree)
			{
				this.tree = tree;
			}

			public bool DoesDragNeedScrollHorizontal(Point point, ref int interval) { return false; }
			public bool DoesDragNeedScrollVertical(Point point, ref int interval) { return false; }
			public void DoDragScrollHorizontal(int interval) { }
			public void DoDragScrollVertical(int interval) { }

			public void OnDragStart(object item, Point offset)
			{
				this.column = item as UltraTreeNodeColumn;
				this.point = new Point(-1, -1);
			}

			public void OnDragMove(ref MouseMessageInfo info)
			{
				this.point = new Point(info.X, info.Y);
			}

			public void OnDragEnd(bool cancelled)
			{
				UltraTreeNodeColumn dropped = this.column;
				this.column = null;
				if (cancelled || dropped == null || !this.tree.ClientRectangle.Contains(this.point))
					return;
				dropped.LayoutInfo.OriginX = this.point.X / UltraTreeUIElement.LayoutCell.Width;
				dropped.LayoutInfo.OriginY = this.point.Y / UltraTreeUIElement.LayoutCell.Height;
				dropped.Visible = true;
			}
		}

		#region Save and load

		private XElement Save()
		{
			XElement settings = new XElement("ColumnSettings", Properties(this.ColumnSettings), SaveSet("RootColumnSet", this.ColumnSettings.RootColumnSet));
			foreach (UltraTreeColumnSet set in this.ColumnSettings.ColumnSets)
				settings.Add(SaveSet("ColumnSet", set));
			return new XElement("UltraTree", Properties(this), settings, SaveNodes(this.Nodes));
		}

		private static XElement SaveSet(string name, UltraTreeColumnSet set)
		{
			XElement element = new XElement(name, Properties(set), new XAttribute("IsAutoGenerated", set.IsAutoGenerated));
			foreach (UltraTreeNodeColumn column in set.Columns)
				element.Add(new XElement("Column", Properties(column), new XElement("LayoutInfo", Properties(column.LayoutInfo),
					new XElement("CellInsets", Properties(column.LayoutInfo.CellInsets)), new XElement("LabelInsets", Properties(column.LayoutInfo.LabelInsets)))));
			return element;
		}

		private static XElement SaveNodes(TreeNodesCollection nodes)
		{
			return new XElement("Nodes", nodes.Select(n => new XElement("Node", new XAttribute("Key", n.Name ?? ""), new XAttribute("Text", n.Text ?? ""), SaveNodes(n.Nodes))));
		}

		private void Load(XElement tree)
		{
			SetProperties(this, tree);
			XElement settings = tree.Element("ColumnSettings");
			SetProperties(this.ColumnSettings, settings);
			this.ColumnSettings.RootColumnSet = LoadSet(settings.Element("RootColumnSet"));
			this.ColumnSettings.ColumnSets.Clear();
			foreach (XElement set in settings.Elements("ColumnSet"))
				this.ColumnSettings.ColumnSets.Add(LoadSet(set));
			this.Nodes.Clear();
			LoadNodes(this.Nodes, tree.Element("Nodes"));
		}

		private static UltraTreeColumnSet LoadSet(XElement element)
		{
			UltraTreeColumnSet set = new UltraTreeColumnSet();
			SetProperties(set, element);
			set.IsAutoGenerated = (bool)element.Attribute("IsAutoGenerated");
			foreach (XElement columnElement in element.Elements("Column"))
			{
				UltraTreeNodeColumn column = set.Columns.Add(null);
				SetProperties(column, columnElement);
				XElement layout = columnElement.Element("LayoutInfo");
				SetProperties(column.LayoutInfo, layout);
				SetProperties(column.LayoutInfo.CellInsets, layout.Element("CellInsets"));
				SetProperties(column.LayoutInfo.LabelInsets, layout.Element("LabelInsets"));
			}
			return set;
		}

		private static void LoadNodes(TreeNodesCollection nodes, XElement element)
		{
			foreach (XElement nodeElement in element.Elements("Node"))
			{
				UltraTreeNode node = nodes.Add((string)nodeElement.Attribute("Key"), (string)nodeElement.Attribute("Text"));
				LoadNodes(node.Nodes, nodeElement.Element("Nodes"));
			}
		}

		// The public read-write properties of the types declared here, and of simple values, as text.
		private static IEnumerable<PropertyInfo> Saved(object owner)
		{
			return owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetSetMethod() != null
				&& p.GetIndexParameters().Length == 0 && p.DeclaringType.Assembly == typeof(UltraTree).Assembly
				&& (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(Size)));
		}

		private static IEnumerable<XAttribute> Properties(object owner)
		{
			return Saved(owner).Where(p => p.GetValue(owner, null) != null)
				.Select(p => new XAttribute(p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(owner, null))));
		}

		private static void SetProperties(object owner, XElement element)
		{
			foreach (PropertyInfo p in Saved(owner))
				if (element.Attribute(p.Name) != null)
					p.SetValue(owner, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(element.Attribute(p.Name).Value), null);
		}

		private static void WriteBinary(BinaryWriter writer, XElement element)
		{
			writer.Write(element.Name.LocalName);
			writer.Write(element.Attributes().Count());
			foreach (XAttribute attribute in element.Attributes())
			{
				writer.Write(attribute.Name.LocalName);
				writer.Write(attribute.Value);
			}
			writer.Write(element.Elements().Count());
			foreach (XElement child in element.Elements())
				WriteBinary(writer, child);
			writer.Flush();
		}

		private static XElement ReadBinary(BinaryReader reader)
		{
			XElement element = new XElement(reader.ReadString());
			for (int i = reader.ReadInt32(); i > 0; i--)
				element.SetAttributeValue(reader.ReadString(), reader.ReadString());
			for (int i = reader.ReadInt32(); i > 0; i--)
				element.Add(ReadBinary(reader));
			return element;
		}

		#endregion
	}
}
