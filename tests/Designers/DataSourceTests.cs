/*
 * Exercises the data source designer against a fresh Surface in each test. One test drives the
 * modal designer form from a timer callback registered before ShowDialog. One makes every cell
 * update throw, to check that Apply and OK keep the dialog open and that Cancel still ends the
 * host's transaction. One edits the schema directly through the designer control's private
 * methods. Controls and handlers are reached by their private field and method names, so renaming
 * them inside the designer breaks these tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DesignHost;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDataSource.Design;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.Designers
{
	public class DataSourceTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own Surface and its own
		/// data source.
		/// </summary>
		readonly Surface surface = new Surface();

		UltraDataSource Source { get { return this.surface.DataSource; } }

		/// <summary>
		/// Searches every nested control, not only direct children, and clicks the first button
		/// whose Name matches; First throws if none does.
		/// </summary>
		static void Press(Control control, string button)
		{
			Descendants(control).OfType<Button>().First(b => b.Name == button).PerformClick();
		}

		static TreeView Schema(UltraDataSourceDesignerControl control)
		{
			return Get<TreeView>(control, "treeSchema");
		}

		[Fact]
		public void DS1_DesignerAddsAColumnAndARowAndOKCommits()
		{
			// Registered before ShowDialog because ShowDialog blocks; the callback runs from the
			// timer inside the dialog's message loop once the form is visible, and must end by
			// pressing OK.
			WhenShown<UltraDataSourceDesignerForm>(form =>
			{
				UltraDataSourceDesignerControl control = Get<UltraDataSourceDesignerControl>(form, "ultraDataSourceDesigner1");
				// The column is added on tab 0 and the row on tab 1; the new column's key Column1
				// is what both the cell edit and the final asserts expect.
				Get<TabControl>(control, "tabs").SelectedIndex = 0;
				Press(control, "UltraDataSourceDesigner_AddColumn");
				Get<TabControl>(control, "tabs").SelectedIndex = 1;
				Press(control, "UltraDataSourceDesigner_AddRow");
				UltraGrid grid = control.ultraGridDataEntry;
				grid.Rows[0].Cells["Column1"].Value = "Ann";
				Assert.True(Get<Button>(form, "ultraButtonApply").Enabled);
				Get<Button>(form, "ultraButtonOK").PerformClick();
			});
			using (UltraDataSourceDesignerForm dialog = new UltraDataSourceDesignerForm(this.Source))
				dialog.ShowDialog();
			// Name, City and Age are the columns the source starts with; the added column is
			// expected after them.
			Assert.Equal(new[] { "Name", "City", "Age", "Column1" }, this.Source.Band.Columns.Select(c => c.Key));
			Assert.Equal("Ann", this.Source.Rows.First()["Column1"]);
		}

		[Fact]
		public void FailedUpdateOnApplyAndOKKeepsTheDialogAndItsOneTransactionForCancel()
		{
			// Every cell update now throws, so committing the pending new row fails on both Apply
			// and OK.
			this.Source.CellDataUpdating += (sender, e) => { throw new InvalidOperationException(); };
			using (UltraDataSourceDesignerForm form = new UltraDataSourceDesignerForm(this.Source))
			{
				form.Show();
				UltraDataSourceDesignerControl control = Get<UltraDataSourceDesignerControl>(form, "ultraDataSourceDesigner1");
				Get<TabControl>(control, "tabs").SelectedIndex = 1;
				// The template add row is turned on and made active, so setting Name leaves a
				// pending new row for Apply and OK to commit.
				control.ultraGridDataEntry.DisplayLayout.Override.AllowAddNew = AllowAddNew.TemplateOnBottom;
				control.ultraGridDataEntry.ActiveRow = control.ultraGridDataEntry.Rows.TemplateAddRow;
				control.ultraGridDataEntry.ActiveRow.Cells["Name"].Value = "Ann";
				foreach (string button in new[] { "ultraButtonApply", "ultraButtonOK" })
				{
					// Each pass registers its own one-shot watcher for the Update Failed box and
					// presses its only button; the click on the next line raises that box from
					// inside its handler.
					WhenShown<Form>(box => Descendants(box).OfType<Button>().Single().PerformClick(), "Update Failed");
					Get<Button>(form, button).PerformClick();
				}
				// DialogResult.None after the failed OK means the form stayed open.
				Assert.Equal(DialogResult.None, form.DialogResult);
				Get<Button>(form, "ultraButtonCancel").PerformClick();
			}
			// Even after two failed commits, Cancel must leave the host with no transaction open.
			Assert.False(this.surface.Host.InTransaction);
		}

		[Fact]
		public void SchemaEditAddsChildBandsAndColumnsAndRemovesThem()
		{
			// Built without a form, so its private handlers are called directly instead of through
			// buttons.
			UltraDataSourceDesignerControl control = new UltraDataSourceDesignerControl(this.Source);
			bool dirty = false;
			control.DirtyStateChanged += (sender, e) => dirty = e.DirtyState;
			Call(control, "AddBand");
			Call(control, "AddColumn");
			Call(control, "AddColumn");
			Assert.Equal(new[] { "Column1", "Column2" }, this.Source.Band.ChildBands["Band1"].Columns.Select(c => c.Key));
			// The first Remove drops Column2, the node left selected. The second removes the
			// root's first child, Name, which the grid's band 0 must also lose.
			Call(control, "Remove");
			Schema(control).SelectedNode = Schema(control).Nodes[0].Nodes[0];
			Call(control, "Remove");
			Assert.Equal(new[] { "Column1" }, this.Source.Band.ChildBands["Band1"].Columns.Select(c => c.Key));
			Assert.Equal(new[] { "City", "Age" }, this.Source.Band.Columns.Select(c => c.Key));
			Assert.DoesNotContain("Name", control.ultraGridDataEntry.DisplayLayout.Bands[0].Columns.Select(c => c.Key));
			// The handler keeps only the last reported state, so this checks that the control
			// ended dirty.
			Assert.True(dirty);
		}
	}
}
