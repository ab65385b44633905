// Own code missing from the first commit: the tree the column set layout designer edits a copy of the column set
// in. It keeps the selected columns (raising SelectedColumnsChanged) and, while the mouse is captured in a drag,
// asks InitializeDragCursor for the cursor to show.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree.Design
{
	internal class InitializeDragCursorEventArgs : EventArgs
	{
		public InitializeDragCursorEventArgs(bool isOverTree, Point screenLocation, Cursor cursor)
		{
			this.IsOverTree = isOverTree;
			this.ScreenLocation = screenLocation;
			this.Cursor = cursor;
		}

		public bool IsOverTree { get; private set; }
		public Point ScreenLocation { get; private set; }
		public Cursor Cursor { get; set; }
	}

	internal delegate void InitializeDragCursorEventHandler(object sender, InitializeDragCursorEventArgs e);

	internal class ColumnSetLayoutTree : UltraTree
	{
		private List<UltraTreeNodeColumn> selectedColumns = new List<UltraTreeNodeColumn>();

		public event EventHandler SelectedColumnsChanged;
		public event InitializeDragCursorEventHandler InitializeDragCursor;

		public bool IsDragStarting { get; private set; }

		public UltraTreeNodeLayoutInfo[] SelectedColumnLayouts
		{
			get { return this.selectedColumns.Count == 0 ? null : this.selectedColumns.ConvertAll(c => c.LayoutInfo).ToArray(); }
		}

		public bool IsColumnSelected(UltraTreeNodeColumn column)
		{
			return this.selectedColumns.Contains(column);
		}

		// Selects the column, alone when clearExisting is set, else with the ones selected.
		public void SelectColumn(UltraTreeNodeColumn column, bool clearExisting)
		{
			if (clearExisting)
				this.selectedColumns.Clear();
			if (!this.selectedColumns.Contains(column))
				this.selectedColumns.Add(column);
			this.OnSelectedColumnsChanged();
		}

		public void ClearSelectedColumns()
		{
			this.selectedColumns.Clear();
			this.OnSelectedColumnsChanged();
		}

		private void OnSelectedColumnsChanged()
		{
			if (this.SelectedColumnsChanged != null)
				this.SelectedColumnsChanged(this, EventArgs.Empty);
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.IsDragStarting = e.Button == MouseButtons.Left && this.selectedColumns.Count > 0;
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!this.IsDragStarting || !this.Capture || this.InitializeDragCursor == null)
				return;
			InitializeDragCursorEventArgs args = new InitializeDragCursorEventArgs(this.ClientRectangle.Contains(e.Location), this.PointToScreen(e.Location), Cursors.Default);
			this.InitializeDragCursor(this, args);
			this.Cursor = args.Cursor;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.IsDragStarting = false;
			this.Cursor = Cursors.Default;
			base.OnMouseUp(e);
		}
	}
}
