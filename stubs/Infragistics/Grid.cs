// Stands in for Infragistics.Win.UltraWinGrid: a grid bound to an UltraDataSource. Its rows mirror the data source's
// rows and its cells read and write through to them; with AllowAddNew.FixedAddRowOnTop it has a template add row
// whose values become a new data row when updated. It raises the layout, row and activation events. It shows its rows
// as a table of text boxes, one per cell (read-only unless the column allows editing), the template add row on top;
// it draws no elements of its own, so it has no UI element to hit-test.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum AllowAddNew { Default, No, Yes, FixedAddRowOnTop }
	public enum AllowColMoving { Default, NotAllowed, WithinBand }
	public enum SelectType { Default, None, Single, Extended }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ScrollStyle { Default, Immediate, Deferred }
	public enum UpdateMode { OnCellChangeOrLostFocus, OnCellChange, OnUpdate }
	public enum RefreshRow { FireInitializeRow, ReloadData, RefreshDisplay }
	public enum UltraGridAction { EnterEditMode, ExitEditMode }

	public abstract class HeaderUIElementBase : UIElement
	{
		protected HeaderUIElementBase(UIElement parent, object context) : base(parent, context, null)
		{
		}
	}

	public class ColumnHeader
	{
		public bool Fixed { get; set; }
		public int VisiblePosition { get; set; }
		public string Caption { get; set; }
	}

	public class UltraGridColumn
	{
		private ColumnHeader header = new ColumnHeader();

		public UltraGridColumn(string key)
		{
			this.Key = key;
			this.header.Caption = key;
			this.TabStop = true;
		}

		public string Key { get; private set; }
		public ColumnHeader Header { get { return this.header; } }
		public Activation CellActivation { get; set; }
		public Appearance CellAppearance { get; set; }
		public int Width { get; set; }
		public bool TabStop { get; set; }
	}

	public class ColumnsCollection
	{
		private List<UltraGridColumn> columns = new List<UltraGridColumn>();

		public UltraGridColumn this[string key] { get { return this.columns.Find(c => c.Key == key); } }
		public UltraGridColumn this[int index] { get { return this.columns[index]; } }

		public void AddRange(object[] columns)
		{
			foreach (UltraGridColumn column in columns)
				this.columns.Add(column);
		}
	}

	public class UltraGridBand
	{
		private ColumnsCollection columns = new ColumnsCollection();

		public UltraGridBand(string key, int parentIndex)
		{
		}

		public ColumnsCollection Columns { get { return this.columns; } }
	}

	public class BandsCollection
	{
		private List<UltraGridBand> bands = new List<UltraGridBand>();

		internal int Count { get { return this.bands.Count; } }
		public UltraGridBand this[int index] { get { return this.bands[index]; } }

		public void Add(UltraGridBand band)
		{
			this.bands.Add(band);
		}
	}

	public class UltraGridOverride
	{
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
	}

	// The bands the designer serialized are the bands of the layout; binding adds a column for each data column it lacks.
	public class UltraGridLayout
	{
		private BandsCollection bands = new BandsCollection();
		private UltraGridOverride layoutOverride = new UltraGridOverride();
		private AppearancesCollection appearances = new AppearancesCollection();

		public BandsCollection BandsSerializer { get { return this.bands; } }
		public BandsCollection Bands { get { return this.bands; } }
		public UltraGridOverride Override { get { return this.layoutOverride; } }
		public AppearancesCollection Appearances { get { return this.appearances; } }
		public AutoFitStyle AutoFitStyle { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public UIElement UIElement { get { return null; } }
	}

	public class UltraGridCell
	{
		private UltraGridRow row;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.Column = column;
		}

		internal UltraGridRow Row { get { return this.row; } }

		public UltraGridColumn Column { get; private set; }
		public Appearance Appearance { get; set; }

		public object Value
		{
			get { return this.row.GetValue(this.Column.Key); }
			set { this.row.SetValue(this.Column.Key, value); }
		}
	}

	public class CellsCollection
	{
		private UltraGridRow row;
		private Dictionary<string, UltraGridCell> cells = new Dictionary<string, UltraGridCell>();

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[string key]
		{
			get
			{
				if (!this.cells.ContainsKey(key))
					this.cells[key] = new UltraGridCell(this.row, this.row.Grid.DisplayLayout.Bands[0].Columns[key]);
				return this.cells[key];
			}
		}

		public UltraGridCell this[int index] { get { return this[this.row.Grid.DisplayLayout.Bands[0].Columns[index].Key]; } }
	}

	// A data row, or the template add row (no data row yet; it keeps its own values until it is updated).
	public class UltraGridRow
	{
		private UltraDataRow dataRow;
		private UltraDataRow pending = new UltraDataRow();
		private bool dataChanged;
		private CellsCollection cells;

		internal UltraGridRow(UltraGrid grid, UltraDataRow dataRow)
		{
			this.Grid = grid;
			this.dataRow = dataRow;
			this.cells = new CellsCollection(this);
		}

		internal UltraGrid Grid { get; private set; }
		internal UltraDataRow DataRow { get { return this.dataRow; } }
		internal bool Initializing { get; set; }
		public CellsCollection Cells { get { return this.cells; } }
		public bool IsAddRow { get { return this.dataRow == null; } }
		public int ListIndex { get { return this.IsAddRow ? this.Grid.DataRows.Count : this.Grid.DataRows.IndexOf(this.dataRow); } }
		public int Index { get { return this.ListIndex; } }

		internal object GetValue(string key)
		{
			return (this.dataRow ?? this.pending)[key];
		}

		internal void SetValue(string key, object value)
		{
			(this.dataRow ?? this.pending)[key] = value;
			this.dataChanged |= !this.Initializing;
			this.Grid.ShowValue(this.cells[key]);
		}

		public void Activate()
		{
			this.Grid.ActiveRow = this;
		}

		// Adds the template add row's values to the data source as a new row.
		public void Update()
		{
			if (!this.IsAddRow || !this.dataChanged)
				return;
			this.dataRow = this.Grid.AddDataRow(this, this.pending);
			this.dataChanged = false;
		}

		public void CancelUpdate()
		{
			if (!this.IsAddRow)
				return;
			this.pending = new UltraDataRow();
			this.dataChanged = false;
			this.Grid.InitializeAddRow(this);
			this.Grid.ShowRows();
		}

		public void Refresh(RefreshRow action)
		{
			if (action == RefreshRow.FireInitializeRow)
				this.Grid.OnInitializeRow(this, true);
		}
	}

	public class RowsCollection
	{
		private UltraGrid grid;

		internal RowsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		internal List<UltraGridRow> Rows { get { return Enumerable.Range(0, this.Count).Select(i => this[i]).ToList(); } }

		public int Count { get { return this.grid.DataRows.Count; } }
		public UltraGridRow this[int index] { get { return this.grid.GetRow(this.grid.DataRows[index]); } }
		public UltraGridRow TemplateAddRow { get { return this.grid.TemplateAddRow; } }

		// Rows in the order shown: the template add row on top, then the data rows.
		public UltraGridRow GetRowAtVisibleIndexOffset(UltraGridRow row, int offset)
		{
			List<UltraGridRow> visible = this.Rows;
			if (this.TemplateAddRow != null)
				visible.Insert(0, this.TemplateAddRow);
			int index = visible.IndexOf(row) + offset;
			return index >= 0 && index < visible.Count ? visible[index] : null;
		}
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			this.Layout = layout;
		}

		public UltraGridLayout Layout { get; private set; }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
		{
			this.Row = row;
			this.ReInitialize = reInitialize;
		}

		public UltraGridRow Row { get; private set; }
		public bool ReInitialize { get; private set; }
	}

	public class InitializeTemplateAddRowEventArgs : EventArgs
	{
		public InitializeTemplateAddRowEventArgs(UltraGridRow templateAddRow)
		{
			this.TemplateAddRow = templateAddRow;
		}

		public UltraGridRow TemplateAddRow { get; private set; }
	}

	public class CancelableCellEventArgs : CancelEventArgs
	{
		public CancelableCellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void InitializeTemplateAddRowEventHandler(object sender, InitializeTemplateAddRowEventArgs e);
	public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

	// Binds when its rows are first asked for or its window is created, whichever comes first.
	public class UltraGrid : Control, ISupportInitialize
	{
		private UltraGridLayout layout = new UltraGridLayout();
		private RowsCollection rows;
		private Dictionary<UltraDataRow, UltraGridRow> gridRows = new Dictionary<UltraDataRow, UltraGridRow>();
		private UltraGridRow templateAddRow;
		private UltraGridRow activeRow;
		private UltraGridCell activeCell;
		private bool bound;
		private TableLayoutPanel table = new TableLayoutPanel();
		private Dictionary<UltraGridCell, TextBox> editors = new Dictionary<UltraGridCell, TextBox>();
		private bool showing;

		public UltraGrid()
		{
			this.rows = new RowsCollection(this);
			this.table.Dock = DockStyle.Fill;
			this.table.AutoScroll = true;
			this.Controls.Add(this.table);
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event InitializeTemplateAddRowEventHandler InitializeTemplateAddRow;
		public event CancelableCellEventHandler BeforeCellActivate;
		public event CancelEventHandler BeforeRowDeactivate;
		public event EventHandler AfterRowActivate;

		public UltraDataSource DataSource { get; set; }
		public UltraGridLayout DisplayLayout { get { return this.layout; } }
		public UpdateMode UpdateMode { get; set; }

		public RowsCollection Rows
		{
			get
			{
				this.Bind();
				return this.rows;
			}
		}

		internal UltraDataRowsCollection DataRows { get { return this.DataSource.Rows; } }

		internal UltraGridRow TemplateAddRow
		{
			get
			{
				if (this.templateAddRow == null && this.layout.Override.AllowAddNew == AllowAddNew.FixedAddRowOnTop)
				{
					this.templateAddRow = new UltraGridRow(this, null);
					this.InitializeAddRow(this.templateAddRow);
					this.ShowRows();
				}
				return this.templateAddRow;
			}
		}

		public UltraGridRow ActiveRow
		{
			get { return this.activeRow; }
			set
			{
				if (value == this.activeRow)
					return;
				if (this.activeRow != null)
				{
					CancelEventArgs e = new CancelEventArgs();
					if (this.BeforeRowDeactivate != null)
						this.BeforeRowDeactivate(this, e);
					if (e.Cancel)
						return;
					this.activeRow.Update();
				}
				this.activeRow = value;
				this.activeCell = null;
				if (value != null && this.AfterRowActivate != null)
					this.AfterRowActivate(this, EventArgs.Empty);
			}
		}

		public UltraGridCell ActiveCell
		{
			get { return this.activeCell; }
			set
			{
				CancelableCellEventArgs e = new CancelableCellEventArgs(value);
				if (value != null && this.BeforeCellActivate != null)
					this.BeforeCellActivate(this, e);
				if (e.Cancel)
					return;
				if (value != null)
					this.ActiveRow = value.Row;
				this.activeCell = value;
			}
		}

		public bool PerformAction(UltraGridAction action)
		{
			TextBox editor;
			if (action != UltraGridAction.EnterEditMode || this.activeCell == null || !this.editors.TryGetValue(this.activeCell, out editor))
				return false;
			return editor.Focus();
		}

		public void UpdateData()
		{
			if (this.activeRow != null)
				this.activeRow.Update();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnCreateControl()
		{
			this.Bind();
			base.OnCreateControl();
			this.Show(null);
		}

		private void Bind()
		{
			if (this.bound || this.DataSource == null)
				return;
			this.bound = true;
			if (this.layout.Bands.Count == 0)
				this.layout.Bands.Add(new UltraGridBand("Band 0", -1));
			foreach (UltraDataColumn column in this.DataSource.Band.Columns.Items)
				if (this.layout.Bands[0].Columns[column.Key] == null)
					this.layout.Bands[0].Columns.AddRange(new object[] { new UltraGridColumn(column.Key) });
			if (this.InitializeLayout != null)
				this.InitializeLayout(this, new InitializeLayoutEventArgs(this.layout));
			this.ShowRows();
		}

		// Rebuilds the table once the current event is handled (rows come and go while the dialog's handlers run).
		internal void ShowRows()
		{
			if (this.IsHandleCreated && !this.showing)
			{
				this.showing = true;
				this.BeginInvoke(new Action<object>(this.Show), new object[] { null });
			}
		}

		private void Show(object state)
		{
			if (!this.bound)
				return;
			List<UltraGridRow> rows = this.rows.Rows;
			if (this.TemplateAddRow != null)
				rows.Insert(0, this.TemplateAddRow);
			UltraGridColumn[] columns = this.DataSource.Band.Columns.Items.Select(c => this.layout.Bands[0].Columns[c.Key]).ToArray();
			this.table.SuspendLayout();
			this.table.Controls.Clear();
			this.editors.Clear();
			this.table.ColumnCount = columns.Length;
			this.table.ColumnStyles.Clear();
			foreach (UltraGridColumn column in columns)
			{
				this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns.Length));
				this.table.Controls.Add(new Label { Text = column.Header.Caption, Dock = DockStyle.Fill });
			}
			foreach (UltraGridRow row in rows)
				foreach (UltraGridColumn column in columns)
				{
					UltraGridCell cell = row.Cells[column.Key];
					TextBox editor = new TextBox { Dock = DockStyle.Fill, ReadOnly = column.CellActivation != Activation.AllowEdit, TabStop = column.TabStop };
					editor.Text = Convert.ToString(cell.Value);
					editor.Enter += (sender, e) => this.ActiveCell = cell;
					editor.TextChanged += (sender, e) =>
					{
						if (!editor.ReadOnly && Convert.ToString(cell.Value) != editor.Text)
							cell.Value = editor.Text;
					};
					this.editors[cell] = editor;
					this.table.Controls.Add(editor);
				}
			this.table.ResumeLayout();
			this.showing = false;
			this.PerformAction(UltraGridAction.EnterEditMode);
		}

		internal void ShowValue(UltraGridCell cell)
		{
			TextBox editor;
			if (this.editors.TryGetValue(cell, out editor) && editor.Text != Convert.ToString(cell.Value))
				editor.Text = Convert.ToString(cell.Value);
		}

		internal UltraGridRow GetRow(UltraDataRow dataRow)
		{
			UltraGridRow row;
			if (!this.gridRows.TryGetValue(dataRow, out row))
			{
				row = this.gridRows[dataRow] = new UltraGridRow(this, dataRow);
				this.OnInitializeRow(row, false);
			}
			return row;
		}

		internal UltraDataRow AddDataRow(UltraGridRow row, UltraDataRow values)
		{
			UltraDataRow dataRow = this.DataRows.Add();
			foreach (UltraDataColumn column in this.DataSource.Band.Columns.Items)
				dataRow[column.Key] = values[column.Key];
			this.gridRows[dataRow] = row;
			this.templateAddRow = null;
			this.ShowRows();
			return dataRow;
		}

		internal void InitializeAddRow(UltraGridRow row)
		{
			row.Initializing = true;
			if (this.InitializeTemplateAddRow != null)
				this.InitializeTemplateAddRow(this, new InitializeTemplateAddRowEventArgs(row));
			this.OnInitializeRow(row, false);
			row.Initializing = false;
		}

		internal void OnInitializeRow(UltraGridRow row, bool reInitialize)
		{
			if (this.InitializeRow != null)
				this.InitializeRow(this, new InitializeRowEventArgs(row, reInitialize));
		}
	}
}
