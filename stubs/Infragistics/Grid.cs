// Stands in for Infragistics.Win.UltraWinGrid: a grid bound to an UltraDataSource or to a list of objects. Its rows
// mirror the data source's rows or the list's items, in their order, and its cells read and write through to them
// (to the item's property of the column's key, else to the row's own value of an unbound column); with
// AllowAddNew.FixedAddRowOnTop (or TemplateOnBottom) it has a template add row whose values become a new data row
// when updated. It raises the layout, row, cell and activation events. It shows its rows as a table with a WinForms
// control per cell (see GridList.cs), the template add row on top (or at the bottom); it draws no elements of its
// own, so its UI element only takes the creation filter's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum AllowAddNew { Default, No, Yes, FixedAddRowOnTop, TemplateOnBottom }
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

	public partial class UltraGridColumn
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

	public partial class ColumnsCollection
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

	public partial class UltraGridBand
	{
		private ColumnsCollection columns = new ColumnsCollection();

		public UltraGridBand(string key, int parentIndex)
		{
			this.Key = key;
			this.columns.Band = this;
		}

		public ColumnsCollection Columns { get { return this.columns; } }
	}

	public partial class BandsCollection
	{
		private List<UltraGridBand> bands = new List<UltraGridBand>();

		public int Count { get { return this.bands.Count; } }
		public UltraGridBand this[int index] { get { return this.bands[index]; } }

		public void Add(UltraGridBand band)
		{
			band.Layout = this.Layout;
			this.bands.Add(band);
		}
	}

	public partial class UltraGridOverride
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
	public partial class UltraGridLayout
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
		public UIElement UIElement { get { return this.Grid == null ? null : this.Grid.Element; } }
		public UltraGrid Grid { get; internal set; }
	}

	public partial class UltraGridCell
	{
		private UltraGridRow row;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.Column = column;
		}

		public UltraGridRow Row { get { return this.row; } }
		public UltraGridColumn Column { get; private set; }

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
				// Cells are made on first use and always take their column from band 0, where the
				// product uses the row's own band. A key with no column gives a cell whose Column
				// is null.
				if (!this.cells.ContainsKey(key))
					this.cells[key] = new UltraGridCell(this.row, this.row.Grid.DisplayLayout.Bands[0].Columns[key]);
				return this.cells[key];
			}
		}

		public UltraGridCell this[int index] { get { return this[this.row.Grid.DisplayLayout.Bands[0].Columns[index].Key]; } }
	}

	// A data row, a list item's row, or the template add row (no data row yet; it keeps its own values until it is updated).
	public partial class UltraGridRow
	{
		private object listObject;
		private UltraDataRow pending = new UltraDataRow();
		private Dictionary<string, object> unbound = new Dictionary<string, object>();
		private bool dataChanged;
		private CellsCollection cells;

		internal UltraGridRow(UltraGrid grid, object listObject)
		{
			this.Grid = grid;
			this.listObject = listObject;
			this.cells = new CellsCollection(this);
		}

		internal UltraGrid Grid { get; private set; }
		internal bool Initializing { get; set; }
		public object ListObject { get { return this.listObject; } }
		public CellsCollection Cells { get { return this.cells; } }
		public bool IsAddRow { get { return this.listObject == null; } }
		public int ListIndex { get { return this.IsAddRow ? this.Grid.SourceList.Count : this.Grid.SourceList.IndexOf(this.listObject); } }
		public int Index { get { return this.ListIndex; } }

		private UltraDataRow DataRow { get { return this.IsAddRow ? this.pending : this.listObject as UltraDataRow; } }

		// A property getter that fails reads as no value, as the product's grid shows an empty cell.
		internal object GetValue(string key)
		{
			if (this.DataRow != null)
				return this.DataRow[key];
			PropertyDescriptor property = TypeDescriptor.GetProperties(this.listObject)[key];
			object value;
			if (property == null)
				return this.unbound.TryGetValue(key, out value) ? value : this.Grid.DisplayLayout.Bands[0].Columns[key].DefaultCellValue;
			try
			{
				return property.GetValue(this.listObject);
			}
			catch (Exception)
			{
				return null;
			}
		}

		internal void SetValue(string key, object value)
		{
			PropertyDescriptor property = this.DataRow == null ? TypeDescriptor.GetProperties(this.listObject)[key] : null;
			if (this.DataRow != null)
				this.DataRow[key] = value;
			else if (property == null)
				this.unbound[key] = value;
			else if (!property.IsReadOnly)
				property.SetValue(this.listObject, value);
			this.dataChanged |= !this.Initializing;
			this.Grid.ShowValue(this.cells[key]);
			if (!this.Initializing)
				this.Grid.OnAfterCellUpdate(this.cells[key]);
		}

		public void Activate()
		{
			this.Grid.ActiveRow = this;
		}

		// Adds the template add row's values to the data source as a new row.
		public void Update()
		{
			// Only a changed template add row is committed here, because SetValue already wrote
			// every other row's edits to its list object or data row. The product may hold edits
			// until the row is updated, depending on UpdateMode.
			if (!this.IsAddRow || !this.dataChanged)
				return;
			this.listObject = this.Grid.AddDataRow(this, this.pending);
			this.Grid.OnAfterRowUpdate();
			this.dataChanged = false;
		}

		public void CancelUpdate()
		{
			// Only the template add row is reset here. On other rows nothing is undone, unlike the
			// product, which restores the row's original values.
			if (!this.IsAddRow)
				return;
			this.pending = new UltraDataRow();
			this.dataChanged = false;
			this.Grid.InitializeAddRow(this);
			this.Grid.ShowRows();
		}

		public void Refresh(RefreshRow action)
		{
			// Only FireInitializeRow has an effect here. ReloadData and RefreshDisplay are
			// ignored, while the product re-reads the row's data or repaints it.
			if (action == RefreshRow.FireInitializeRow)
				this.Grid.OnInitializeRow(this, true);
		}
	}

	public partial class RowsCollection
	{
		private UltraGrid grid;

		internal RowsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		internal List<UltraGridRow> Rows { get { return Enumerable.Range(0, this.Count).Select(i => this[i]).ToList(); } }

		public int Count { get { return this.grid.SourceList.Count; } }
		public UltraGridRow this[int index] { get { return this.grid.GetRow(this.grid.SourceList[index]); } }
		public UltraGridRow TemplateAddRow { get { return this.grid.TemplateAddRow; } }

		// Rows in the order shown: the template add row on top, then the data rows.
		public UltraGridRow GetRowAtVisibleIndexOffset(UltraGridRow row, int offset)
		{
			List<UltraGridRow> visible = this.Rows;
			if (this.TemplateAddRow != null)
				visible.Insert(this.grid.TemplateOnTop ? 0 : visible.Count, this.TemplateAddRow);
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
	public partial class UltraGrid : UltraGridBase, ISupportInitialize
	{
		private RowsCollection rows;
		private Dictionary<object, UltraGridRow> gridRows = new Dictionary<object, UltraGridRow>();
		private UltraGridRow templateAddRow;
		private UltraGridRow activeRow;
		private UltraGridCell activeCell;
		private bool bound;
		private TableLayoutPanel table = new TableLayoutPanel();
		private Dictionary<UltraGridCell, Control> editors = new Dictionary<UltraGridCell, Control>();
		private object dataSource;
		private bool showing;

		public UltraGrid()
		{
			this.rows = new RowsCollection(this);
			this.layout.Grid = this;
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

		// A list binds at once (its first item gives the columns); an UltraDataSource when the grid is first used.
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				this.bound = false;
				this.gridRows.Clear();
				this.activeRow = null;
				this.activeCell = null;
				if (value is IList)
					this.Bind();
			}
		}

		/// <summary>
		/// Stored but never read. Commits here happen in SetValue and on row deactivation whatever
		/// its value, while the product uses it to choose when edits reach the data source.
		/// </summary>
		public UpdateMode UpdateMode { get; set; }

		public RowsCollection Rows
		{
			get
			{
				this.Bind();
				return this.rows;
			}
		}

		internal IList SourceList
		{
			get
			{
				UltraDataSource source = this.dataSource as UltraDataSource;
				// Anything other than an UltraDataSource or an IList gives no rows here. The
				// product also binds IListSource sources such as a DataTable or DataSet.
				return source != null ? source.Rows.List : this.dataSource as IList ?? new object[0];
			}
		}

		internal UltraGridRow TemplateAddRow
		{
			get
			{
				if (this.templateAddRow == null && (this.TemplateOnTop || this.layout.Override.AllowAddNew == AllowAddNew.TemplateOnBottom))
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
				if (value != null && this.AfterCellActivate != null)
					this.AfterCellActivate(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Only EnterEditMode on an active cell that has an editor does anything, by focusing that
		/// cell's control. Every other action returns false, while the product carries out each
		/// UltraGridAction.
		/// </summary>
		public bool PerformAction(UltraGridAction action)
		{
			Control editor;
			if (action != UltraGridAction.EnterEditMode || this.activeCell == null || !this.editors.TryGetValue(this.activeCell, out editor))
				return false;
			return editor.Focus();
		}

		/// <summary>
		/// Commits only the active row's pending template add, while the product commits the
		/// pending changes of all rows.
		/// </summary>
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
			UltraDataSource source = this.dataSource as UltraDataSource;
			if (source != null)
				foreach (UltraDataColumn column in source.Band.Columns.Items)
					this.AddColumn(column.Key, null);
			else if (this.SourceList.Count > 0)
				foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this.SourceList[0]))
					this.AddColumn(property.Name, property.PropertyType);
			if (this.InitializeLayout != null)
				this.InitializeLayout(this, new InitializeLayoutEventArgs(this.layout));
			foreach (UltraGridColumn column in this.layout.Bands[0].Columns.Items)
				column.Layout = this.layout;
			this.ShowRows();
		}

		private void AddColumn(string key, Type dataType)
		{
			if (this.layout.Bands[0].Columns[key] == null)
				this.layout.Bands[0].Columns.AddRange(new object[] { new UltraGridColumn(key) { DataType = dataType, IsBound = true } });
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
			if (!this.bound || this.ShowFilteredText())
				return;
			List<UltraGridRow> rows = this.rows.Rows;
			if (this.TemplateAddRow != null)
				rows.Insert(this.TemplateOnTop ? 0 : rows.Count, this.TemplateAddRow);
			UltraGridColumn[] columns = this.layout.Bands[0].Columns.Shown;
			this.table.SuspendLayout();
			this.table.Controls.Clear();
			this.editors.Clear();
			this.table.ColumnCount = columns.Length;
			this.table.ColumnStyles.Clear();
			foreach (UltraGridColumn column in columns)
			{
				this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100f / columns.Length));
				this.table.Controls.Add(new Label { Text = column.Header.Caption, Dock = DockStyle.Fill });
			}
			foreach (UltraGridRow row in rows)
				foreach (UltraGridColumn column in columns)
				{
					UltraGridCell cell = row.Cells[column.Key];
					Control editor = this.Editor(cell);
					editor.Dock = DockStyle.Fill;
					editor.Enter += (sender, e) => this.ActiveCell = cell;
					editor.MouseDown += (sender, e) => this.OnCellClick(cell);
					this.editors[cell] = editor;
					this.table.Controls.Add(editor);
				}
			this.table.RowCount = rows.Count + 2;
			this.table.RowStyles.Clear();
			for (int i = 0; i <= rows.Count; i++)
				this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.table.ResumeLayout();
			this.showing = false;
			this.PerformAction(UltraGridAction.EnterEditMode);
		}

		internal void ShowValue(UltraGridCell cell)
		{
			Control editor;
			if (this.editors.TryGetValue(cell, out editor))
				Display(editor, cell.Value);
		}

		internal UltraGridRow GetRow(object listObject)
		{
			UltraGridRow row;
			if (!this.gridRows.TryGetValue(listObject, out row))
			{
				row = this.gridRows[listObject] = new UltraGridRow(this, listObject);
				this.OnInitializeRow(row, false);
			}
			return row;
		}

		internal UltraDataRow AddDataRow(UltraGridRow row, UltraDataRow values)
		{
			UltraDataSource source = (UltraDataSource)this.dataSource;
			UltraDataRow dataRow = source.Rows.Add();
			foreach (string key in values.Keys)
				dataRow[key] = values[key];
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
			bool initializing = row.Initializing;
			row.Initializing = true;
			if (this.InitializeRow != null)
				this.InitializeRow(this, new InitializeRowEventArgs(row, reInitialize));
			row.Initializing = initializing;
		}
	}
}
