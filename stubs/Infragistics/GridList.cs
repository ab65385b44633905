// Stands in for the parts of Infragistics.Win.UltraWinGrid that the conditional-formatting dialogs use on a grid bound
// to a list of row objects: unbound columns added by key, column and cell styles (drop-down list of a value list,
// button, check box), hidden columns and cells, the cell events, deleting rows, refreshing rows from the list, and a
// column's formula and value-based appearance. A cell shows as the WinForms control of its style.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win
{
	// A cell's editor; the stand-in edits in WinForms controls that commit each change at once, so there is no edit mode to leave.
	public class EmbeddableEditorBase
	{
		public void ExitEditMode(bool forceExit, bool applyChanges)
		{
		}
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public enum ColumnStyle { Default, Edit, DropDownList, Button, CheckBox }
	public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnCellActivate }
	public enum CellClickAction { Default, Edit, RowSelect, CellSelect }
	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
	}

	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	public class SelectedRowsCollection : Collection<UltraGridRow>
	{
	}

	public class Selected
	{
		private SelectedRowsCollection rows = new SelectedRowsCollection();

		public SelectedRowsCollection Rows { get { return this.rows; } }
	}

	// A column is the formula provider of its formula and of the formula conditions of its value-based appearance.
	public partial class UltraGridColumn : IFormulaProvider
	{
		public Type DataType { get; set; }
		public bool Hidden { get; set; }
		public object DefaultCellValue { get; set; }
		public ColumnStyle Style { get; set; }
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		public IValueList ValueList { get; set; }
		public UltraGridLayout Layout { get; internal set; }
		[Browsable(false)]
		public IUltraCalcManager CalcManager { get; set; }
		[Browsable(false)]
		public IUltraCalcReference Reference { get; set; }
		[Browsable(false)]
		public IUltraCalcParticipant Participant { get; set; }

		[Editor("Infragistics.Win.UltraWinCalcManager.FormulaBuilder.FormulaUITypeEditor, Infragistics2.Win.UltraWinCalcManager.v7.3.FormulaBuilder", typeof(UITypeEditor))]
		public string Formula { get; set; }

		[Editor("Infragistics.Win.Design.Grid_Designer.ValueAppearanceUITypeEditor, Infragistics2.Win.v7.3.Design", typeof(UITypeEditor))]
		public IValueAppearance ValueBasedAppearance { get; set; }

		// The table of the stand-in grid sizes its columns itself.
		public void PerformAutoResize()
		{
		}

		public void PerformAutoResize(PerformAutoSizeType type)
		{
		}
	}

	public partial class ColumnsCollection
	{
		// The columns a grid shows: those not hidden, by visible position.
		internal UltraGridColumn[] Shown { get { return this.columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToArray(); } }

		internal IEnumerable<UltraGridColumn> Items { get { return this.columns; } }

		// An unbound column: each row keeps its own value of it.
		public UltraGridColumn Add(string key)
		{
			UltraGridColumn column = new UltraGridColumn(key);
			this.columns.Add(column);
			return column;
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}
	}

	public partial class UltraGridOverride
	{
		private Appearance selectedRowAppearance = new Appearance();

		public CellClickAction CellClickAction { get; set; }
		public Appearance SelectedRowAppearance { get { return this.selectedRowAppearance; } }
	}

	// Style, hiding and activation of a cell default to its column's until set.
	public partial class UltraGridCell
	{
		private Appearance appearance;
		private bool hidden;
		private ColumnStyle style;
		private Activation? activation;

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; }
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; this.row.Grid.ShowRows(); }
		}

		public ColumnStyle Style
		{
			get { return this.style == ColumnStyle.Default ? this.Column.Style : this.style; }
			set { this.style = value; this.row.Grid.ShowRows(); }
		}

		public Activation Activation
		{
			get { return this.activation ?? this.Column.CellActivation; }
			set { this.activation = value; this.row.Grid.ShowRows(); }
		}

		public EmbeddableEditorBase EditorResolved { get { return new EmbeddableEditorBase(); } }
	}

	public partial class UltraGridRow
	{
		private Appearance appearance = new Appearance();
		private Appearance cellAppearance = new Appearance();

		public Appearance Appearance { get { return this.appearance; } }
		public Appearance CellAppearance { get { return this.cellAppearance; } }

		// Removes the row and its item from the list.
		public void Delete(bool displayPrompt)
		{
			// displayPrompt is ignored, and the row goes without asking. Infragistics shows a
			// confirmation prompt first when it is true.
			this.Grid.DeleteRow(this);
		}
	}

	public partial class RowsCollection
	{
		public void Refresh(RefreshRow action)
		{
			this.Refresh(action, false);
		}

		// The rows follow the list's items and order; all but RefreshDisplay initialize every row again.
		public void Refresh(RefreshRow action, bool recursive)
		{
			if (action != RefreshRow.RefreshDisplay)
				foreach (UltraGridRow row in this.Rows)
					this.grid.OnInitializeRow(row, true);
			this.grid.ShowRows();
		}
	}

	public partial class UltraGrid
	{
		private Selected selected = new Selected();

		public event EventHandler AfterCellActivate;
		public event CellEventHandler AfterCellListCloseUp;
		public event CellEventHandler AfterCellUpdate;
		public event CellEventHandler ClickCellButton;
		public event AfterSelectChangeEventHandler AfterSelectChange;

		public IUIElementDrawFilter DrawFilter { get; set; }
		public Selected Selected { get { return this.selected; } }

		// With the RowSelect click action, a click on a cell selects its row alone.
		internal void OnCellClick(UltraGridCell cell)
		{
			if (this.layout.Override.CellClickAction != CellClickAction.RowSelect)
				return;
			this.selected.Rows.Clear();
			this.selected.Rows.Add(cell.Row);
			if (this.AfterSelectChange != null)
				this.AfterSelectChange(this, new AfterSelectChangeEventArgs());
		}

		internal void OnAfterCellUpdate(UltraGridCell cell)
		{
			if (this.AfterCellUpdate != null)
				this.AfterCellUpdate(this, new CellEventArgs(cell));
		}

		internal void DeleteRow(UltraGridRow row)
		{
			if (row == this.activeRow)
			{
				this.activeRow = null;
				this.activeCell = null;
			}
			this.selected.Rows.Remove(row);
			this.SourceList.Remove(row.ListObject);
			this.gridRows.Remove(row.ListObject);
			this.ShowRows();
			this.OnAfterRowsDeleted();
		}

		// The control a cell shows as: none when hidden, a button, a drop-down list of its column's value list, a check
		// box for a true/false value, else a text box whose text becomes a value of the column's data type.
		private Control Editor(UltraGridCell cell)
		{
			if (cell.Hidden)
				return new Label();
			ValueList list = cell.Column.ValueList as ValueList;
			Control editor;
			if (cell.Style == ColumnStyle.Button)
			{
				editor = new Button();
				editor.Click += (sender, e) =>
				{
					this.ActiveCell = cell;
					if (this.ClickCellButton != null)
						this.ClickCellButton(this, new CellEventArgs(cell));
				};
			}
			else if (cell.Style == ColumnStyle.DropDownList && list != null)
			{
				ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
				combo.Items.AddRange(list.SortedItems.ToArray());
				editor = combo;
			}
			else if (cell.Style == ColumnStyle.CheckBox || cell.Column.DataType == typeof(bool))
				editor = new CheckBox();
			else
				editor = new TextBox { ReadOnly = cell.Activation != Activation.AllowEdit, TabStop = cell.Column.TabStop };
			editor.Enabled = cell.Activation != Activation.Disabled;
			// Only the row's back colour reaches the control. Cell appearance and the row's
			// CellAppearance are held but never drawn, whereas Infragistics draws both.
			if (!cell.Row.Appearance.BackColor.IsEmpty)
				editor.BackColor = cell.Row.Appearance.BackColor;
			Display(editor, cell.Value);
			this.Commit(editor, cell);
			return editor;
		}

		private static void Display(Control editor, object value)
		{
			CheckBox check = editor as CheckBox;
			ComboBox combo = editor as ComboBox;
			if (check != null)
				check.Checked = value is bool && (bool)value;
			else if (combo != null)
				combo.SelectedItem = combo.Items.Cast<ValueListItem>().FirstOrDefault(i => Equals(i.DataValue, value));
			else if (!(editor is Label) && editor.Text != Convert.ToString(value))
				editor.Text = Convert.ToString(value);
		}

		// Writes the user's changes to the cell; a choice from the list also closes it up.
		private void Commit(Control editor, UltraGridCell cell)
		{
			CheckBox check = editor as CheckBox;
			ComboBox combo = editor as ComboBox;
			TextBox text = editor as TextBox;
			if (check != null)
				check.CheckedChanged += (sender, e) => cell.Value = check.Checked;
			else if (combo != null)
				combo.SelectionChangeCommitted += (sender, e) =>
				{
					cell.Value = ((ValueListItem)combo.SelectedItem).DataValue;
					if (this.AfterCellListCloseUp != null)
						this.AfterCellListCloseUp(this, new CellEventArgs(cell));
				};
			else if (text != null)
				text.TextChanged += (sender, e) =>
				{
					if (text.ReadOnly || Convert.ToString(cell.Value) == text.Text)
						return;
					Type type = cell.Column.DataType;
					try
					{
						cell.Value = type == null || type == typeof(object) ? text.Text : Convert.ChangeType(text.Text, Nullable.GetUnderlyingType(type) ?? type);
					}
					catch (FormatException)
					{
					}
				};
		}
	}
}
