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
		readonly UltraGridColumn column = Sample.TotalColumn();

		/// <summary>Opens the condition dialog on the Total column, runs the steps once it is shown, and describes its result.</summary>
		string[] Edit(Action<ConditionValueAppearanceForm> steps)
		{
			using (ConditionValueAppearanceForm form = new ConditionValueAppearanceForm(column))
			{
				form.Shown += (sender, e) => steps(form);
				Assert.Equal(DialogResult.OK, form.ShowDialog());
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
			Assert.Equal(new[] { "true -> back color Green", "GreaterThan 100 -> back color Red" }, Edit(form =>
			{
				Add(form, ConditionOperator.GreaterThan, 100m);
				BackColor(form, Color.Red);
				Click(form, "btnTrueCondition");
				BackColor(form, Color.Green);
				Click(form, "btnMoveUp");
				Add(form, ConditionOperator.EqualTo, 5m);
				Click(form, "btnDeleteCondition");
				Click(form, "btnOK");
			}));
		}

		[Fact]
		public void C2_GroupOfTwoConditionsOredBecomesOneCondition()
		{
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
			using (Form host = new Form())
			{
				PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = column };
				host.Controls.Add(grid);
				host.Show();
				grid.SelectedGridItem = grid.SelectedGridItem.Parent.GridItems["ValueBasedAppearance"];
				WhenShown<ConditionValueAppearanceForm>(form =>
				{
					Add(form, ConditionOperator.GreaterThan, 100m);
					Click(form, "btnOK");
				});
				Descendants(grid).OfType<Button>().Last(b => b.Visible).PerformClick();
				Assert.Equal(new[] { "GreaterThan 100 -> no back color" }, Sample.Describe((ConditionValueAppearance)column.ValueBasedAppearance));
			}
		}
	}
}
