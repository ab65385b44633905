// Stands in for the column model of Infragistics.Win.UltraWinTree: column settings with a root column set and keyed
// column sets, their columns and each column's layout info (grid-bag origin, span, sizes, insets, label position),
// data binding that generates a column set per bound table, and saving the nodes and column settings to a binary
// or XML stream that loading reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using Infragistics.Shared;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinTree
{
	public enum ViewStyle { Default, Standard, OutlookExpress, FreeForm, Grid }
	public enum NodeConnectorStyle { Default, None, Dotted, Solid, Dashed, Inset }
	public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }
	public enum TipStyleNode { Default, Show, Hide }
	public enum NodeLayoutLabelPosition { Default, None, Top, Bottom, Left, Right, LabelOnly }
	public enum NodeLayoutLabelStyle { Default, Separate, WithCellData, None }
	public enum PropertyIds { CheckedState, Nodes, Columns, Visible }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraTreeNodeLayoutInfo
	{
		private int originX, originY, spanX, spanY;

		public UltraTreeNodeLayoutInfo()
		{
			this.CellInsets = new Insets();
			this.LabelInsets = new Insets();
			this.Reset();
		}

		public LayoutSizing AllowCellSizing { get; set; }
		public LayoutSizing AllowLabelSizing { get; set; }
		public Insets CellInsets { get; private set; }
		public Insets LabelInsets { get; private set; }
		public NodeLayoutLabelPosition LabelPosition { get; set; }
		public int LabelSpan { get; set; }
		public Size MinimumCellSize { get; set; }
		public Size MinimumLabelSize { get; set; }
		// A change of the origin or span redraws the column's tree.
		public int OriginX { get { return this.originX; } set { this.originX = value; this.Redraw(); } }
		public int OriginY { get { return this.originY; } set { this.originY = value; this.Redraw(); } }
		public Size PreferredCellSize { get; set; }
		public Size PreferredLabelSize { get; set; }
		public int SpanX { get { return this.spanX; } set { this.spanX = value; this.Redraw(); } }
		public int SpanY { get { return this.spanY; } set { this.spanY = value; this.Redraw(); } }
		public float WeightX { get; set; }
		public float WeightY { get; set; }

		internal UltraTreeNodeColumn Column { get; set; }

		private void Redraw()
		{
			if (this.Column != null && this.Column.Control != null)
				this.Column.Control.Invalidate();
		}

		// Back to a relative position (-1) spanning two cells, nothing else set.
		public void Reset()
		{
			this.AllowCellSizing = this.AllowLabelSizing = LayoutSizing.Default;
			this.CellInsets.Initialize(0, 0, 0, 0);
			this.LabelInsets.Initialize(0, 0, 0, 0);
			this.LabelPosition = NodeLayoutLabelPosition.Default;
			this.LabelSpan = 1;
			this.MinimumCellSize = this.MinimumLabelSize = this.PreferredCellSize = this.PreferredLabelSize = Size.Empty;
			this.OriginX = this.OriginY = -1;
			this.SpanX = this.SpanY = 2;
			this.WeightX = this.WeightY = 0;
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraTreeNodeColumn : KeyedSubObjectBase
	{
		private UltraTreeNodeLayoutInfo layoutInfo = new UltraTreeNodeLayoutInfo();

		public UltraTreeNodeColumn()
		{
			this.Visible = true;
			this.layoutInfo.Column = this;
		}

		private bool visible;

		public string Text { get; set; }
		public UltraTreeColumnSet ColumnSet { get; internal set; }
		public UltraTree Control { get { return this.ColumnSet == null ? null : this.ColumnSet.Control; } }
		public int Index { get { return this.ColumnSet == null ? -1 : Array.IndexOf(this.ColumnSet.Columns.All, this); } }

		// A change of Visible is a change of the column set's columns.
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (value == this.visible)
					return;
				this.visible = value;
				if (this.ColumnSet != null)
					this.ColumnSet.OnColumnChanged(new PropChangeInfo(this, PropertyIds.Visible, null));
			}
		}
		public bool IsChaptered { get; set; }
		public SortType SortType { get; set; }
		public UltraTreeNodeLayoutInfo LayoutInfo { get { return this.layoutInfo; } }
		public string TextResolved { get { return string.IsNullOrEmpty(this.Text) ? this.Key : this.Text; } }

		public void ResetLayoutInfo()
		{
			this.layoutInfo.Reset();
		}
	}

	[TypeConverter(typeof(ItemsConverter))]
	public class ColumnsCollection : IEnumerable
	{
		private List<UltraTreeNodeColumn> columns = new List<UltraTreeNodeColumn>();

		public int Count { get { return this.columns.Count; } }
		public UltraTreeNodeColumn this[int index] { get { return this.columns[index]; } }
		public object[] All { get { return this.columns.ToArray(); } }

		internal UltraTreeColumnSet Owner { get; set; }

		public UltraTreeNodeColumn Add(string key)
		{
			UltraTreeNodeColumn column = new UltraTreeNodeColumn();
			column.Key = key;
			column.ColumnSet = this.Owner;
			this.columns.Add(column);
			return column;
		}

		public IEnumerator GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}
	}

	public class SortedColumnsCollection
	{
		/// <summary>
		/// Nothing here adds to this list, and neither it nor a column's SortType nor the set's
		/// AllowSorting reorders any nodes; in Infragistics the sorted columns decide the node
		/// order.
		/// </summary>
		private List<UltraTreeNodeColumn> columns = new List<UltraTreeNodeColumn>();

		public void Clear()
		{
			this.columns.Clear();
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("Key")]
	public class UltraTreeColumnSet : KeyedSubObjectBase
	{
		private ColumnsCollection columns = new ColumnsCollection();
		private SortedColumnsCollection sortedColumns = new SortedColumnsCollection();

		public UltraTreeColumnSet()
		{
			this.columns.Owner = this;
		}

		internal void OnColumnChanged(PropChangeInfo trigger)
		{
			if (this.Control != null)
				this.Control.Invalidate();
			this.NotifyPropChange(PropertyIds.Columns, trigger);
		}

		public ColumnsCollection Columns { get { return this.columns; } }
		public SortedColumnsCollection SortedColumns { get { return this.sortedColumns; } }
		public UltraTreeColumnSettings ColumnSettings { get; internal set; }
		public UltraTree Control { get { return this.ColumnSettings == null ? null : this.ColumnSettings.Control; } }
		public bool IsAutoGenerated { get; internal set; }
		public UIElement UIElement { get { return this.Control == null ? null : this.Control.UIElement; } }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public DefaultableBoolean AllowSorting { get; set; }
		public LayoutSizing AllowCellSizing { get; set; }
		public GridBagLayoutAllowSpanSizing AllowCellSpanSizing { get; set; }
		public GridBagLayoutAllowMoving AllowColMoving { get; set; }
		public LayoutSizing AllowLabelSizing { get; set; }
		public GridBagLayoutAllowSpanSizing AllowLabelSpanSizing { get; set; }
		public NodeLayoutLabelStyle LabelStyle { get; set; }
		public NodeLayoutLabelPosition LabelPosition { get; set; }
	}

	// A list, so that the standard collection editor edits the column sets; a set added is one of the settings'.
	[TypeConverter(typeof(ItemsConverter))]
	public class ColumnSetsCollection : CollectionBase
	{
		private UltraTreeColumnSettings owner;

		internal ColumnSetsCollection(UltraTreeColumnSettings owner)
		{
			this.owner = owner;
		}

		public UltraTreeColumnSet this[int index] { get { return (UltraTreeColumnSet)this.List[index]; } }
		public UltraTreeColumnSet this[string key] { get { return this.InnerList.Cast<UltraTreeColumnSet>().FirstOrDefault(s => s.Key == key); } }

		public UltraTreeColumnSet Add(string key)
		{
			UltraTreeColumnSet set = new UltraTreeColumnSet();
			set.Key = key;
			this.Add(set);
			return set;
		}

		public void Add(UltraTreeColumnSet set)
		{
			this.List.Add(set);
		}

		public int IndexOf(UltraTreeColumnSet set)
		{
			return this.List.IndexOf(set);
		}

		protected override void OnInsert(int index, object value)
		{
			((UltraTreeColumnSet)value).ColumnSettings = this.owner;
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraTreeColumnSettings
	{
		private UltraTreeColumnSet rootColumnSet;
		private ColumnSetsCollection columnSets;

		internal UltraTreeColumnSettings(UltraTree control)
		{
			this.Control = control;
			this.columnSets = new ColumnSetsCollection(this);
			this.RootColumnSet = new UltraTreeColumnSet();
			this.RootColumnSetIndex = -1;
			this.AutoGenerateColumnSets = true;
		}

		internal UltraTree Control { get; private set; }
		[Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
		public ColumnSetsCollection ColumnSets { get { return this.columnSets; } }
		public int RootColumnSetIndex { get; set; }
		public bool AutoGenerateColumnSets { get; set; }
		public NodeLayoutLabelStyle LabelStyle { get; set; }

		public UltraTreeColumnSet RootColumnSet
		{
			get { return this.rootColumnSet; }
			set
			{
				this.rootColumnSet = value;
				value.ColumnSettings = this;
			}
		}

		// Binding to a table makes a column set of its columns, unless one of that key exists.
		internal void Generate(object dataSource, string dataMember)
		{
			DataTable table = dataSource as DataTable ?? (dataSource is DataSet && !string.IsNullOrEmpty(dataMember) ? ((DataSet)dataSource).Tables[dataMember] : null);
			if (table == null || !this.AutoGenerateColumnSets || this.columnSets[table.TableName] != null)
				return;
			UltraTreeColumnSet set = this.columnSets.Add(table.TableName);
			set.IsAutoGenerated = true;
			// Only this table's own columns are added and IsChaptered is never set; its child
			// relations get no column sets, while Infragistics generates one for each band it
			// binds.
			foreach (DataColumn column in table.Columns)
				set.Columns.Add(column.ColumnName);
		}
	}
}
