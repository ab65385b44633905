// Own code missing from the first commit: the control the data source designer form hosts. Its Schema tab shows the
// data source's bands and their columns in a tree, adds child bands and columns, removes them, and edits the selected
// one in a property grid (a band without its child bands and columns, through UltraDataBandSurrogate). Its Data
// Entry tab edits the root band's rows in a grid bound to the data source, and adds and deletes rows. Each change
// makes it dirty (DirtyStateChanged). The tab shown last is kept in the registry. Given a grid, it first takes the
// grid's columns into the data source.
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Win32;

namespace Infragistics.Win.UltraWinDataSource.Design
{
	/// <summary>
	/// Built wholly in code: the constructor creates both tab pages and their buttons, binds the
	/// grid, fills the tree and selects the stored tab, in that order.
	/// </summary>
	public class UltraDataSourceDesignerControl : UserControl
	{
		/// <summary>
		/// LoadMode and SaveSettingsToRegistry read and write the value "Mode" under this subkey of
		/// the current user's hive.
		/// </summary>
		private const string REG_KEY = UltraDataSourceDesignerForm.REG_KEY + @"\Control";

		private UltraDataSource dataSource;
		private TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		private TreeView treeSchema = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		private UltraPropPagePropertyGrid propertyGrid = new UltraPropPagePropertyGrid { Dock = DockStyle.Right, Width = 260, ToolbarVisible = false };
		internal UltraGrid ultraGridDataEntry = new UltraGrid { Dock = DockStyle.Fill };
		/// <summary>
		/// Written only through IsDirty, so DirtyStateChanged stays in step with it.
		/// </summary>
		private bool isDirty;

		public delegate void DirtyStateChangedEventHandler(object sender, DirtyStateChangedEventArgs e);

		public class DirtyStateChangedEventArgs : EventArgs
		{
			public DirtyStateChangedEventArgs(bool dirtyState)
			{
				this.DirtyState = dirtyState;
			}

			public bool DirtyState { get; private set; }
		}

		public event DirtyStateChangedEventHandler DirtyStateChanged;

		public UltraDataSourceDesignerControl(UltraDataSource dataSource) : this(dataSource, null)
		{
		}

		public UltraDataSourceDesignerControl(UltraDataSource dataSource, UltraGridBase grid)
		{
			this.dataSource = dataSource;
			// Only keys the root band lacks are added, with the column's DataType or object when
			// that is null; for grid columns A and B with A already present, only B is added. This
			// runs before the binding and the tree fill below, so the added columns show in both.
			if (grid != null)
				foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
					if (!dataSource.Band.Columns.Exists(column.Key))
						dataSource.Band.Columns.Add(column.Key, column.DataType ?? typeof(object));

			// SaveSettingsToRegistry stores the selected page index and the constructor selects
			// the loaded mode's integer, so the order of the pages here is what the stored number
			// means.
			TabPage schema = new TabPage(SR.GetString("UltraDataSourceDesigner_Tab_Schema")) { Name = "Schema" };
			schema.Controls.AddRange(new Control[] { this.treeSchema, this.propertyGrid,
				Buttons(this.Button("UltraDataSourceDesigner_AddBand", this.AddBand), this.Button("UltraDataSourceDesigner_AddColumn", this.AddColumn), this.Button("UltraDataSourceDesigner_Remove", this.Remove)) });
			TabPage dataEntry = new TabPage(SR.GetString("UltraDataSourceDesigner_Tab_DataEntry")) { Name = "DataEntry" };
			dataEntry.Controls.AddRange(new Control[] { this.ultraGridDataEntry,
				Buttons(this.Button("UltraDataSourceDesigner_AddRow", this.AddRow), this.Button("UltraDataSourceDesigner_DeleteRow", this.DeleteRow)) });
			this.tabs.TabPages.AddRange(new[] { schema, dataEntry });
			this.Controls.Add(this.tabs);

			// A band is shown through a surrogate, while a column node's tag goes to the property
			// grid as it is.
			this.treeSchema.AfterSelect += (sender, e) => this.propertyGrid.SelectedObject = e.Node.Tag is UltraDataBand ? new UltraDataBandSurrogate((UltraDataBand)e.Node.Tag) : e.Node.Tag;
			// Any property edit rebuilds the tree, so a changed key shows in its node, and
			// reselects the edited object; with nothing selected, FillTree falls back to the root
			// band.
			this.propertyGrid.PropertyValueChanged += (sender, e) => this.SchemaChanged(this.treeSchema.SelectedNode == null ? null : this.treeSchema.SelectedNode.Tag);
			// Cell edits only set the dirty flag; the grid is not reloaded for them.
			this.ultraGridDataEntry.AfterCellUpdate += (sender, e) => this.IsDirty = true;
			this.ultraGridDataEntry.SetDataBinding(dataSource, null);
			this.FillTree(null);
			this.tabs.SelectedIndex = (int)this.LoadMode();
		}

		public bool IsDirty
		{
			get { return this.isDirty; }
			set
			{
				// The event is raised only when the state flips, so a second change in a row
				// raises nothing.
				if (value == this.isDirty)
					return;
				this.isDirty = value;
				if (this.DirtyStateChanged != null)
					this.DirtyStateChanged(this, new DirtyStateChangedEventArgs(value));
			}
		}

		// The band of the selected node: the band itself, or the band a selected column belongs to.
		private UltraDataBand SelectedBand
		{
			get
			{
				TreeNode node = this.treeSchema.SelectedNode;
				if (node == null)
					return this.dataSource.Band;
				// BandNode puts column nodes directly under their band's node, so a column's
				// parent node carries its band.
				return node.Tag as UltraDataBand ?? (UltraDataBand)node.Parent.Tag;
			}
		}

		private void AddBand()
		{
			UltraDataBand parent = this.SelectedBand;
			// The band indexer gives null for a missing key; with Band1 taken and "Band" as the
			// prefix, the new key is Band2. The new band becomes the selected node.
			this.SchemaChanged(parent.ChildBands.Add(NewKey(SR.GetString("UltraDataSourceDesigner_NewBandKey"), key => parent.ChildBands[key] != null)));
		}

		private void AddColumn()
		{
			UltraDataBand band = this.SelectedBand;
			this.SchemaChanged(band.Columns.Add(NewKey(SR.GetString("UltraDataSourceDesigner_NewColumnKey"), band.Columns.Exists)));
		}

		// Removes the selected column, or the selected band unless it is the root band.
		private void Remove()
		{
			TreeNode node = this.treeSchema.SelectedNode;
			// The root node has no parent, so the root band cannot be removed; with nothing
			// selected nothing happens.
			if (node == null || node.Parent == null)
				return;
			// The parent is selected afterwards, as the removed node is gone from the rebuilt
			// tree.
			UltraDataBand parent = (UltraDataBand)node.Parent.Tag;
			if (node.Tag is UltraDataColumn)
				parent.Columns.Remove((UltraDataColumn)node.Tag);
			else
				parent.ChildBands.Remove((UltraDataBand)node.Tag);
			this.SchemaChanged(parent);
		}

		private void AddRow()
		{
			this.dataSource.Rows.Add();
			this.RowsChanged();
		}

		private void DeleteRow()
		{
			UltraGridRow row = this.ultraGridDataEntry.ActiveRow;
			// The grid's add-row has no data row of its own to remove; any other row's ListObject
			// is the UltraDataRow.
			if (row == null || row.IsAddRow)
				return;
			this.dataSource.Rows.Remove((UltraDataRow)row.ListObject);
			this.RowsChanged();
		}

		private void RowsChanged()
		{
			// ReloadData makes the grid show rows added or removed outside it.
			this.ultraGridDataEntry.Rows.Refresh(RefreshRow.ReloadData);
			this.IsDirty = true;
		}

		private void SchemaChanged(object select)
		{
			this.FillTree(select);
			// Rebinding makes the grid's columns and bands match the changed schema.
			this.ultraGridDataEntry.SetDataBinding(this.dataSource, null);
			this.IsDirty = true;
		}

		private void FillTree(object select)
		{
			// Painting is held off while the whole tree is cleared and rebuilt.
			this.treeSchema.BeginUpdate();
			this.treeSchema.Nodes.Clear();
			this.treeSchema.Nodes.Add(this.BandNode(this.dataSource.Band));
			this.treeSchema.ExpandAll();
			this.treeSchema.EndUpdate();
			// Found by reference, since the rebuilt nodes carry the same band and column objects;
			// an object no longer in the tree leaves no node selected.
			this.treeSchema.SelectedNode = Find(this.treeSchema.Nodes, select ?? this.dataSource.Band);
		}

		private TreeNode BandNode(UltraDataBand band)
		{
			// Columns come before child bands, and child bands recurse to any depth.
			TreeNode node = new TreeNode(band.Key) { Tag = band };
			foreach (UltraDataColumn column in band.Columns)
				node.Nodes.Add(new TreeNode(column.Key) { Tag = column });
			foreach (UltraDataBand child in band.ChildBands)
				node.Nodes.Add(this.BandNode(child));
			return node;
		}

		private static TreeNode Find(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				// Depth-first search in node order; the first node whose tag is the object wins.
				TreeNode found = node.Tag == tag ? node : Find(node.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		private static string NewKey(string prefix, Predicate<string> exists)
		{
			// Counting starts at 1 and goes up until the predicate reports the key free.
			int i = 1;
			while (exists(prefix + i))
				i++;
			return prefix + i;
		}

		private Button Button(string textKey, Action click)
		{
			Button button = new Button { Text = SR.GetString(textKey), AutoSize = true, Name = textKey };
			button.Click += (sender, e) => click();
			return button;
		}

		private static FlowLayoutPanel Buttons(params Button[] buttons)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
			panel.Controls.AddRange(buttons);
			return panel;
		}

		private UltraDataSourceDesignerControlMode LoadMode()
		{
			// A missing key gives Schema and a missing value gives 0; the stored number is
			// converted back to the mode.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_KEY))
				return key == null ? UltraDataSourceDesignerControlMode.Schema : (UltraDataSourceDesignerControlMode)Convert.ToInt32(key.GetValue("Mode", 0));
		}

		public void SaveSettingsToRegistry()
		{
			// CreateSubKey opens the key or creates it; the stored mode is the selected page
			// index.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REG_KEY))
				key.SetValue("Mode", this.tabs.SelectedIndex);
		}
	}
}
