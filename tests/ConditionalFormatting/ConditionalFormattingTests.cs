/*
 * Tests that drive the conditional-formatting dialogs the way a user would and compare what they
 * build against expected text. Edit opens the condition dialog on the Total column and runs a
 * test's steps from its Shown event, because ShowDialog does not return until the dialog closes.
 * Add, BackColor and Group act on whichever form they are given, so the same steps work in the
 * main dialog and in a nested group dialog. Group registers its steps before clicking the button
 * that opens the modal group dialog, which lets them run inside that dialog. Several tests save
 * values into locals from inside the steps and assert on them after the dialog has closed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalcDialogs;
using Infragistics.Win;
using Infragistics.Win.SupportDialogs.ConditionalFormatting;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.ConditionalFormatting
{
	public class ConditionalFormattingTests
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so every test gets its own Total
		/// column; C4 writes that column's ValueBasedAppearance.
		/// </summary>
		readonly UltraGridColumn column = Sample.TotalColumn();

		/// <summary>Opens the condition dialog on the Total column, runs the steps once it is shown, and describes its result.</summary>
		string[] Edit(Action<ConditionValueAppearanceForm> steps)
		{
			using (ConditionValueAppearanceForm form = new ConditionValueAppearanceForm(column))
			{
				// The steps must finish by clicking btnOK, since the next line expects the dialog
				// to close with DialogResult.OK.
				form.Shown += (sender, e) => steps(form);
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				// The result is read after the dialog has closed but before the using block
				// disposes it.
				return Sample.Describe(form.ConditionValueAppearance).ToArray();
			}
		}

		static UltraGrid Grid(Form form)
		{
			return Get<UltraGrid>(form, "grid");
		}

		/// <summary>Adds an operator condition to the form's grid, as the user picks the operator and types the value.</summary>
		static UltraGridRow Add(Form form, ConditionOperator op, object value)
		{
			Click(form, "btnAddCondition");
			// The row that btnAddCondition adds becomes the grid's active row. Its cells are then
			// set directly rather than through the cell editors.
			UltraGridRow row = Grid(form).ActiveRow;
			row.Cells["Operator"].Value = op;
			row.Cells["Value"].Value = value;
			return row;
		}

		static void BackColor(Form form, Color color)
		{
			((Infragistics.Win.Appearance)Get<PropertyGrid>(form, "propertyGrid1").SelectedObject).BackColor = color;
		}

		static void Group(Form form, LogicalOperator combine, Action<ConditionGroupForm> steps)
		{
			// The handler is registered before the click, because the click opens the group dialog
			// modally and returns only after btnOK has closed it. The conditions are added first,
			// then And or Or is chosen.
			WhenShown<ConditionGroupForm>(group =>
			{
				steps(group);
				Get<RadioButton>(group, combine == LogicalOperator.Or ? "rdoOrOperator" : "rdoAndOperator").Checked = true;
				Click(group, "btnOK");
			});
			Click(form, "btnAddConditionGroup");
		}

		[Fact]
		public void C1_OperatorAndTrueConditionsMovedAndDeletedComeBackInRowOrder()
		{
			// Starting at true means the final assertion fails unless the steps actually ran and
			// read false.
			bool applyAll = true;
			Assert.Equal(new[] { "true -> back color Green", "GreaterThan 100 -> back color Red" }, Edit(form =>
			{
				Add(form, ConditionOperator.GreaterThan, 100m);
				BackColor(form, Color.Red);
				Click(form, "btnTrueCondition");
				BackColor(form, Color.Green);
				// This moves the active true condition above GreaterThan, so it comes first in the
				// result.
				Click(form, "btnMoveUp");
				Add(form, ConditionOperator.EqualTo, 5m);
				// The active row is the EqualTo 5 row just added, so it is the one deleted and is
				// missing from the result.
				Click(form, "btnDeleteCondition");
				Get<CheckBox>(form, "chkApplyAllConditions").Checked = false;
				Click(form, "btnOK");
				applyAll = form.ConditionValueAppearance.ApplyAllMatchingConditions;
			}));
			Assert.False(applyAll);
		}

		[Fact]
		public void C2_GroupOfTwoConditionsOredBecomesOneCondition()
		{
			// The two grouped conditions come back as a single parenthesised condition. No back
			// color was ever set, so none is shown.
			Assert.Equal(new[] { "(LessThan 0 Or EqualTo 50) -> no back color" }, Edit(form =>
			{
				Group(form, LogicalOperator.Or, group =>
				{
					Add(group, ConditionOperator.LessThan, 0m);
					Add(group, ConditionOperator.EqualTo, 50m);
				});
				Click(form, "btnOK");
			}));
		}

		[Fact]
		public void C3_FormulaConditionIsBuiltInTheFormulaBuilder()
		{
			Assert.Equal(new[] { "formula [Amount] > 2 -> back color Blue" }, Edit(form =>
			{
				// Amount is picked as the operand, then >, then " 2" is typed, which builds
				// "[Amount] > 2".
				WhenShown<Infragistics.Win.UltraWinCalcManager.FormulaBuilder.FormulaBuilderDialog>(builder =>
				{
					Pick(builder, "operandsTree", "operandsTree_KeyDown", "Amount");
					Click(builder, "OperatorButtonGreaterThan");
					Type(builder, " 2");
					Click(builder, "OKButton");
				});
				Click(form, "btnAddFormulaCondition");
				BackColor(form, Color.Blue);
				Click(form, "btnOK");
			}));
		}

		[Fact]
		public void C4_ValueAppearanceEditorOfAPropertyGridSetsTheConditions()
		{
			// The property grid's editor opens this dialog, not Edit, so the steps are attached to
			// its Shown event here.
			WhenShown<ConditionValueAppearanceForm>(form =>
			{
				Add(form, ConditionOperator.GreaterThan, 100m);
				Click(form, "btnOK");
			});
			EditInPropertyGrid(column, "ValueBasedAppearance");
			Assert.Equal(new[] { "GreaterThan 100 -> no back color" }, Sample.Describe((ConditionValueAppearance)column.ValueBasedAppearance));
		}

		[Fact]
		public void ComplementRowWrapsItsOperatorConditionAndUnwrapsItAgain()
		{
			ConditionRow row = new ConditionRow { Operator = ConditionOperator.StartsWith, DataValue = "ab", IsComplement = true };
			// A complemented row describes as "not " followed by the wrapped condition. Clearing
			// IsComplement gives the plain condition back.
			Assert.Equal("not StartsWith ab", Sample.Describe(row.Condition));
			row.IsComplement = false;
			Assert.Equal("StartsWith ab", Sample.Describe(row.Condition));
		}

		[Fact]
		public void CaseSensitivityStaysWithTheConditionWhenComplemented()
		{
			// Operator is never set, yet the description reads EqualTo.
			ConditionRow row = new ConditionRow { DataValue = "Ab", IsCaseSensitive = true };
			row.IsComplement = true;
			Assert.Equal("not EqualTo Ab (case sensitive)", Sample.Describe(row.Condition));
		}

		[Fact]
		public void FormulaAndGroupRowsAreNeverCaseSensitive()
		{
			// A formula row and a group row, each built with false as its second argument. Setting
			// IsCaseSensitive on either of them leaves it false.
			foreach (ConditionRow row in new ConditionRow[] { new FormulaRow(new FormulaCondition(column), false), new ConditionGroupRow(new ConditionGroup(), false) })
			{
				row.IsCaseSensitive = true;
				Assert.False(row.IsCaseSensitive);
			}
		}

		[Fact]
		public void IsNullHidesTheValueCellOfTheDialogAndIsEmptyThatOfTheGroupDialog()
		{
			// Slot 0 records IsNull in the main dialog, slot 1 the same row after switching to
			// GreaterThan, and slot 2 IsEmpty inside a group dialog.
			bool[] hidden = new bool[3];
			Func<Form, UltraGridRow, bool> pick = (form, row) =>
			{
				// The Operator value is set directly, and then the grid's list close-up handler is
				// called by name.
				Call(form, "grid_AfterCellListCloseUp", Grid(form), new CellEventArgs(row.Cells["Operator"]));
				return row.Cells["Value"].Hidden && row.Cells["IsCaseSensitive"].Hidden;
			};
			Edit(form =>
			{
				UltraGridRow row = Add(form, ConditionOperator.IsNull, null);
				hidden[0] = pick(form, row);
				row.Cells["Operator"].Value = ConditionOperator.GreaterThan;
				hidden[1] = pick(form, row);
				Group(form, LogicalOperator.And, group => hidden[2] = pick(group, Add(group, ConditionOperator.IsEmpty, null)));
				Click(form, "btnOK");
			});
			Assert.Equal(new[] { true, false, true }, hidden);
		}

		[Fact]
		public void MovedRowStaysActiveAndKeepsItsNewPlace()
		{
			bool lastCanMoveDown = true;
			Assert.Equal(new[] { "EqualTo 2 -> no back color", "EqualTo 3 -> no back color", "EqualTo 1 -> no back color" }, Edit(form =>
			{
				for (int i = 1; i <= 3; i++)
					Add(form, ConditionOperator.EqualTo, (decimal)i);
				// With rows 1, 2, 3 and the first row active, two moves down give 2, 3, 1. The
				// second move works only because the moved row stays active. By then that row is
				// last, so btnMoveDown is expected to be disabled.
				Grid(form).Rows[0].Activate();
				Click(form, "btnMoveDown");
				Click(form, "btnMoveDown");
				lastCanMoveDown = Get<Button>(form, "btnMoveDown").Enabled;
				Click(form, "btnOK");
			}));
			Assert.False(lastCanMoveDown);
		}

		[Fact]
		public void GroupInsideAGroupKeepsItsOwnOperator()
		{
			// The inner And group is added before EqualTo 3, so it is listed first inside the
			// outer Or group.
			Assert.Equal(new[] { "((EqualTo 1 And EqualTo 2) Or EqualTo 3) -> no back color" }, Edit(form =>
			{
				Group(form, LogicalOperator.Or, outer =>
				{
					Group(outer, LogicalOperator.And, inner =>
					{
						Add(inner, ConditionOperator.EqualTo, 1m);
						Add(inner, ConditionOperator.EqualTo, 2m);
					});
					Add(outer, ConditionOperator.EqualTo, 3m);
				});
				Click(form, "btnOK");
			}));
		}
	}
}
