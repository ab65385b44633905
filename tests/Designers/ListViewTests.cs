/*
 * Tests the list view's designer dialog and action list against a fresh Surface. The dialog is
 * either opened modally through the designer's first verb, with the steps run from a WhenShown
 * callback, or shown modelessly by Shown, so the test drives it and closes it itself. Columns are
 * added, moved and removed through the dialog's private handlers, and items are typed into its
 * data entry grid. Results are read back from the list view, with Order listing column keys in a
 * given view's order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using DesignHost;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinListView.Design;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.Designers
{
	public class ListViewTests
	{
		readonly Surface surface = new Surface();

		UltraListView ListView { get { return this.surface.ListView; } }
		UltraListViewDesigner Designer { get { return (UltraListViewDesigner)this.surface.Host.GetDesigner(this.ListView); } }

		/// <summary>The designer dialog on its Columns tab, shown, with the given number of columns added.</summary>
		UltraListViewDesignerForm Shown(int columns)
		{
			// Opens on the Columns tab; each AddColumn adds one sub-item column, keyed
			// SubItemColumn 0, SubItemColumn 1 and so on, as the tests' keys expect.
			UltraListViewDesignerForm dialog = new UltraListViewDesignerForm(this.Designer, this.ListView, DesignerDialogTab.Columns);
			dialog.Show();
			for (int i = 0; i < columns; i++)
				Call(dialog, "AddColumn");
			return dialog;
		}

		static string[] Order(UltraListView listView, UltraListViewStyle view)
		{
			// The main column has no key, so it is listed as 'main'.
			return ((IListViewDesignInfo)listView).GetColumns(view).Select(c => c.Key ?? "main").ToArray();
		}

		/// <summary>Selects the column's node in the dialog's column tree, alone, and moves it up or down.</summary>
		static void Move(UltraListViewDesignerForm dialog, string key, bool up)
		{
			UltraTree tree = Get<UltraTree>(dialog, "treeColumns");
			// Clearing first leaves the moved column as the only selected node when MoveColumns
			// runs.
			tree.SelectedNodes.Clear();
			tree.Nodes.First(n => n.Key == key).Selected = true;
			Call(dialog, "MoveColumns", up);
		}

		/// <summary>Types the values into the data entry grid's add row and updates it, as the user adds an item.</summary>
		static void Enter(UltraListViewDesignerForm dialog, params object[] values)
		{
			UltraGrid grid = Get<UltraGrid>(dialog, "ugData");
			// Values fill the template add row in the grid's visible column order; with fewer
			// values than columns, the remaining cells stay unset.
			UltraGridRow row = grid.Rows.TemplateAddRow;
			row.Activate();
			UltraGridColumn[] columns = grid.DisplayLayout.Bands[0].Columns.OrderBy(c => c.Header.VisiblePosition).ToArray();
			for (int i = 0; i < values.Length; i++)
				row.Cells[columns[i].Key].Value = values[i];
			// Commits the pending row, so the item exists before the next Enter reuses the
			// template row.
			grid.UpdateData();
		}

		/// <summary>Clicks the first cell the grid shows of the row, as the user selects an item.</summary>
		static void ClickCell(UltraGrid grid, int row)
		{
			// Takes the row-th TextBox among the grid's descendants, and throws if there are
			// fewer; Call binds non-public members, so the protected OnMouseDown can be invoked.
			Control cell = Descendants(grid).OfType<TextBox>().ElementAt(row);
			Call(cell, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
		}

		[Fact]
		public void L1_DesignerAddsColumnsReordersThemAndEntersItems()
		{
			WhenShown<UltraListViewDesignerForm>(dialog =>
			{
				Call(dialog, "AddColumn");
				Call(dialog, "AddColumn");
				Move(dialog, "SubItemColumn 1", true);
				// After the move, the visible order is main, SubItemColumn 1, SubItemColumn 0. So
				// '30' lands in SubItemColumn 1 and 'Paris' in SubItemColumn 0, which gives
				// a:Ann:Paris:30 below.
				Enter(dialog, "a", "Ann", "30", "Paris");
				Enter(dialog, "b", "Bob", "40", "Rome");
				UltraTabControl tabs = Get<UltraTabControl>(dialog, "tabMain");
				tabs.SelectedTab = tabs.Tabs["Items and SubItems"];
				// Selects Bob's row, so the property grid shows that item, whose Key is then
				// changed to z.
				ClickCell(Get<UltraGrid>(dialog, "ugItems"), 1);
				object item = Get<PropertyGrid>(dialog, "propertyGridItemsAndSubItems").SelectedObject;
				TypeDescriptor.GetProperties(item)["Key"].SetValue(item, "z");
				Get<Button>(dialog, "ultraButtonOK").PerformClick();
			});
			// The first verb opens the dialog modally; the callback above runs inside it and
			// presses OK before Invoke returns.
			this.Designer.Verbs[0].Invoke();
			Assert.Equal(new[] { "main", "SubItemColumn 1", "SubItemColumn 0" }, Order(this.ListView, UltraListViewStyle.Details));
			UltraListViewSubItemColumn[] columns = this.ListView.SubItemColumns.ToArray();
			// columns[0] is SubItemColumn 0 here even though the move changed the Details order,
			// so each item's values are read in creation order.
			Assert.Equal(new[] { "a:Ann:Paris:30", "z:Bob:Rome:40" }, this.ListView.Items.Select(i => i.Key + ":" + i.Value + ":" + i.SubItems[columns[0]].Value + ":" + i.SubItems[columns[1]].Value));
		}

		[Fact]
		public void L1_CancelLeavesTheListViewAsItWas()
		{
			UltraListViewSubItemColumn column = this.ListView.SubItemColumns.Add("city");
			UltraListViewItem item = this.ListView.Items.Add(new UltraListViewItem { Key = "a", Value = "Ann" });
			item.SubItems[column].Value = "Paris";
			WhenShown<UltraListViewDesignerForm>(dialog =>
			{
				Call(dialog, "AddColumn");
				Enter(dialog, "b", "Bob");
				Get<Button>(dialog, "ultraButtonCancel").PerformClick();
			});
			// After Cancel, the added column and item must be gone, and the existing column, item
			// and sub-item value must be kept.
			this.Designer.Verbs[0].Invoke();
			Assert.Equal(new[] { "city" }, this.ListView.SubItemColumns.Select(c => c.Key));
			Assert.Equal(new[] { "a:Ann:Paris" }, this.ListView.Items.Select(i => i.Key + ":" + i.Value + ":" + i.SubItems[column].Value));
		}

		[Fact]
		public void L2_ActionListSetsViewCheckBoxStyleAllowEditAndHotTracking()
		{
			DesignerActionList list = this.Designer.ActionLists[0];
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(list);
			properties["ViewSettingsDetails_CheckBoxStyle"].SetValue(list, CheckBoxStyle.CheckBox);
			properties["ItemSettings_AllowEdit"].SetValue(list, DefaultableBoolean.True);
			properties["ItemSettings_HotTracking"].SetValue(list, true);
			// View switches to List before the List check-box style is set, and the list must
			// still offer that style's item, as the last assert checks.
			properties["View"].SetValue(list, UltraListViewStyle.List);
			properties["ViewSettingsList_CheckBoxStyle"].SetValue(list, CheckBoxStyle.RadioButton);
			Assert.Equal(CheckBoxStyle.CheckBox, this.ListView.ViewSettingsDetails.CheckBoxStyle);
			Assert.Equal(CheckBoxStyle.RadioButton, this.ListView.ViewSettingsList.CheckBoxStyle);
			Assert.Equal(DefaultableBoolean.True, this.ListView.ItemSettings.AllowEdit);
			Assert.True(this.ListView.ItemSettings.HotTracking);
			Assert.Contains("ViewSettingsList_CheckBoxStyle", list.GetSortedActionItems().OfType<DesignerActionPropertyItem>().Select(i => i.MemberName));
		}

		[Fact]
		public void ColumnsReorderSeparatelyInDetailsAndTilesViews()
		{
			UltraListViewDesignerForm dialog = Shown(2);
			UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(dialog, "utbColumns");
			((StateButtonTool)toolbars.Tools["Sort Columns as Tiles View"]).Checked = true;
			Move(dialog, "SubItemColumn 1", true);
			Assert.Equal(new[] { "main", "SubItemColumn 1", "SubItemColumn 0" }, Order(this.ListView, UltraListViewStyle.Tiles));
			Assert.Equal(new[] { "main", "SubItemColumn 0", "SubItemColumn 1" }, Order(this.ListView, UltraListViewStyle.Details));
			((StateButtonTool)toolbars.Tools["Sort Columns as Details View"]).Checked = true;
			// Switching back to Details shows the tree in Details order, unmoved.
			Assert.Equal(new[] { "main", "SubItemColumn 0", "SubItemColumn 1" }, Get<UltraTree>(dialog, "treeColumns").Nodes.Select(n => n.Tag is UltraListViewMainColumn ? "main" : n.Key));
			dialog.Close();
		}

		[Fact]
		public void ColumnAddedAfterARemoveGetsAKeyOfItsOwn()
		{
			UltraListViewDesignerForm dialog = Shown(2);
			UltraTree tree = Get<UltraTree>(dialog, "treeColumns");
			tree.SelectedNodes.Clear();
			tree.Nodes.First(n => n.Key == "SubItemColumn 0").Selected = true;
			// Answers the Remove Columns confirmation with OK, matching the button text with
			// accelerator ampersands stripped.
			WhenShown<Form>(box => Descendants(box).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick(), "Remove Columns");
			Call(dialog, "RemoveColumns");
			Call(dialog, "AddColumn");
			// With SubItemColumn 0 removed, the new column gets SubItemColumn 2, neither reusing 0
			// nor clashing with 1.
			Assert.Equal(new[] { "SubItemColumn 1", "SubItemColumn 2" }, this.ListView.SubItemColumns.Select(c => c.Key));
			dialog.Close();
		}

		[Fact]
		public void DataEntryCellEditWritesTheSubItemValueOfAnExistingItem()
		{
			UltraListViewSubItemColumn column = this.ListView.SubItemColumns.Add("city");
			UltraListViewItem item = this.ListView.Items.Add(new UltraListViewItem { Key = "a", Value = "Ann" });
			UltraListViewDesignerForm dialog = Shown(0);
			// No OK is pressed; the assert expects the grid edit to reach the existing item's
			// sub-item at once.
			Get<UltraGrid>(dialog, "ugData").Rows[0].Cells[2].Value = "Rome";
			Assert.Equal("Rome", item.SubItems[column].Value);
			dialog.Close();
		}

	}
}
