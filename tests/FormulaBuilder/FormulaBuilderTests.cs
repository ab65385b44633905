/*
 * Drives the formula builder and function builder dialogs modally on the Total column from Sample.
 * Build attaches the steps to Shown, so they run inside ShowDialog's message loop; it then checks
 * the dialog result and returns Formula. A nested function builder is answered by a WhenShown
 * timer registered before the key press that opens it. Operands and functions are picked by
 * selecting their tree node and calling the dialog's private KeyDown handler with Enter, and
 * formulas are compared exactly, spacing included.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalcDialogs;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinCalcManager;
using Infragistics.Win.UltraWinCalcManager.FormulaBuilder;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.FormulaBuilder
{
	public class FormulaBuilderTests
	{
		/// <summary>
		/// Each test instance calls Sample.TotalColumn afresh when it is built.
		/// </summary>
		readonly UltraGridColumn column = Sample.TotalColumn();

		/// <summary>Opens the formula builder on the Total column, runs the steps once it is shown, and returns the formula of its result.</summary>
		string Build(Action<FormulaBuilderDialog> steps, DialogResult expected = DialogResult.OK)
		{
			using (FormulaBuilderDialog dialog = new FormulaBuilderDialog(column))
			{
				// The steps run inside ShowDialog, so they must end by closing the dialog, or
				// ShowDialog never returns.
				dialog.Shown += (sender, e) => steps(dialog);
				Assert.Equal(expected, dialog.ShowDialog());
				return dialog.Formula;
			}
		}

		static void Function(FormulaBuilderDialog dialog, string name, Action<FunctionBuilderDialog> steps)
		{
			// Registered before the pick, because the pick opens the function builder modally and
			// returns only once it closes.
			WhenShown(steps);
			Pick(dialog, "functionsTree", "functionsTree_KeyDown", name);
		}

		static UltraGrid Arguments(FunctionBuilderDialog builder)
		{
			return Get<UltraGrid>(builder, "functionArgsGrid");
		}

		[Fact]
		public void F1_OperandAndOperatorButtonBuildAFormulaThatCompiles()
		{
			string status = null;
			string formula = Build(dialog =>
			{
				Pick(dialog, "operandsTree", "operandsTree_KeyDown", "Amount");
				Click(dialog, "OperatorButtonMultiply");
				Type(dialog, "3");
				// Read before OK, while the dialog is still open.
				status = dialog.HasSyntaxError + " " + Get<TextBox>(dialog, "formulaStatusTextBox").Text;
				Click(dialog, "OKButton");
			});
			Assert.Equal("[Amount] * 3", formula);
			Assert.Equal("False The formula has no syntax errors.", status);
		}

		[Fact]
		public void F2_FunctionBuilderFillsTheArgumentsOfAVariableFunction()
		{
			string formula = Build(dialog =>
			{
				Function(dialog, "sum", builder =>
				{
					Pick(builder, "operandsTree", "operandsTree_KeyDown", "Amount");
					// The picked operand fills the first argument, and the second is typed into
					// the template add row offered for extra arguments.
					UltraGridRow next = Arguments(builder).Rows.TemplateAddRow;
					next.Activate();
					next.Cells["Value"].Value = "2";
					Click(builder, "OKButton");
				});
				Click(dialog, "OperatorButtonMultiply");
				Type(dialog, "3");
				Click(dialog, "OKButton");
			});
			Assert.Equal("sum( [Amount] , 2 ) * 3", formula);
		}

		[Fact]
		public void F3_CancelledOperandsAndFunctionsAreLeftOut()
		{
			UltraTree operands = null, functions = null;
			using (FormulaBuilderDialog dialog = new FormulaBuilderDialog(column))
			{
				// Cancelling these initializing events keeps Quantity and the if function out of
				// the trees.
				dialog.OperandInitializing += (sender, e) => e.Cancel = e.OperandName == "Quantity";
				dialog.FunctionInitializing += (sender, e) => e.Cancel = e.Function.Name == "if";
				dialog.Shown += (sender, e) =>
				{
					operands = Get<UltraTree>(dialog, "operandsTree");
					functions = Get<UltraTree>(dialog, "functionsTree");
					// The trees are kept so they can be checked after ShowDialog returns but
					// before the using disposes the dialog.
					Click(dialog, "CancelBtn");
				};
				Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
				Assert.NotNull(Node(operands.Nodes, "Amount"));
				Assert.Null(Node(operands.Nodes, "Quantity"));
				Assert.NotNull(Node(functions.Nodes, "sum"));
				Assert.Null(Node(functions.Nodes, "if"));
			}
		}

		[Fact]
		public void F4_FormulaEditorOfAPropertyGridReturnsTheNewFormula()
		{
			WhenShown<FormulaBuilderDialog>(dialog =>
			{
				Pick(dialog, "operandsTree", "operandsTree_KeyDown", "TaxRate");
				Click(dialog, "OKButton");
			});
			// The property grid's '...' button opens the editor; the callback picks TaxRate and
			// presses OK, and the result must reach the column as a named-reference path.
			EditInPropertyGrid(column, "Formula");
			Assert.Equal("[//NamedReferences/TaxRate]", column.Formula);
		}

		[Fact]
		public void F5_CustomizedStringReplacesTheDialogText()
		{
			string title = null;
			// Set through the static Customizer, so finally resets it to null even if Build fails,
			// leaving later dialogs with the default title.
			Resources.Customizer.SetCustomizedString("FormulaBuilderDialog_Title", "Total formula");
			try
			{
				Build(dialog => { title = dialog.Text; Click(dialog, "CancelBtn"); }, DialogResult.Cancel);
			}
			finally
			{
				Resources.Customizer.SetCustomizedString("FormulaBuilderDialog_Title", null);
			}
			Assert.Equal("Total formula", title);
		}

		[Fact]
		public void OperandOfAnotherBandClimbsOnePerTupleLeftOfTheCommonPart()
		{
			// Price is added in a new band, Band 1, under the column's grandparent reference; the
			// expected reference climbs with two '..' steps and is written in lower case.
			Reference band = new Reference(column.Reference.Parent.Parent, "Band 1");
			((UltraCalcManager)column.CalcManager).AddReference(new ReferenceNode(band, new[] { new ReferenceNode(new Reference(band, "Price"), null, true) }, false));
			Assert.Equal("[../../band 1/price]", Build(dialog =>
			{
				Pick(dialog, "operandsTree", "operandsTree_KeyDown", "Price");
				Click(dialog, "OKButton");
			}));
		}

		[Fact]
		public void LessThanThenEqualsGivesLessOrEqual()
		{
			Assert.Equal("[Amount] <= 3", Build(dialog =>
			{
				Pick(dialog, "operandsTree", "operandsTree_KeyDown", "Amount");
				// Equals pressed right after LessThan must end as the single operator '<='.
				Click(dialog, "OperatorButtonLessThan");
				Click(dialog, "OperatorButtonEquals");
				Type(dialog, "3");
				Click(dialog, "OKButton");
			}));
		}

		[Fact]
		public void FunctionBuilderQuotesAnArgumentThatIsNoFormula()
		{
			Assert.Equal("if( [Amount] > 1 , \"big\" , 2 )", Build(dialog =>
			{
				Function(dialog, "if", builder =>
				{
					// 'big' does not parse as a formula and comes out quoted, while '[Amount] > 1'
					// and '2' go in as typed.
					string[] values = { "[Amount] > 1", "big", "2" };
					for (int i = 0; i < values.Length; i++)
						Arguments(builder).Rows[i].Cells["Value"].Value = values[i];
					Click(builder, "OKButton");
				});
				Click(dialog, "OKButton");
			}));
		}

		[Fact]
		public void FunctionBuilderRefusesAMissingRequiredArgument()
		{
			string warning = null;
			bool refused = false;
			Assert.Equal("if( 1 , 2 , 3 )", Build(dialog =>
			{
				Function(dialog, "if", builder =>
				{
					UltraGrid arguments = Arguments(builder);
					arguments.Rows[0].Cells["Value"].Value = "1";
					arguments.Rows[1].Cells["Value"].Value = "2";
					// With repeat, the watcher answers every Confirm box until the using disposes
					// it; Cancel keeps the builder open, which refused records.
					using (WhenShown<Form>(box => { warning = Get<string>(box, "msgbox_text"); box.DialogResult = DialogResult.Cancel; }, "Confirm", true))
						Click(builder, "OKButton");
					refused = builder.Visible;
					arguments.Rows[2].Cells["Value"].Value = "3";
					Click(builder, "OKButton");
				});
				Click(dialog, "OKButton");
			}));
			Assert.True(refused);
			// StartsWith fixes only the box's opening sentence.
			Assert.StartsWith("The argument value_if_false is not filled in.", warning);
		}

		[Fact]
		public void FunctionBuilderNamesUnnamedArgumentsAndLeavesOutEmptyExtraOnes()
		{
			((UltraCalcManager)column.CalcManager).AddFunction(new Function("concat", "Joins its arguments.", "Text", 1, int.MaxValue, new string[] { null }, new string[] { null }));
			// concat is added with 1 to int.MaxValue arguments and a null name and description, so
			// the builder must supply both itself; the expected name and description are both
			// Arg1.
			string name = null, description = null, warning = null;
			Assert.Equal("concat( [Amount] )", Build(dialog =>
			{
				Function(dialog, "concat", builder =>
				{
					Pick(builder, "operandsTree", "operandsTree_KeyDown", "Amount");
					UltraGridRow extra = Arguments(builder).Rows.TemplateAddRow;
					extra.Activate();
					name = Get<Control>(builder, "ArgumentNameLabel").Text;
					description = Get<Control>(builder, "ArgumentDescriptionTextBox").Text;
					extra.Cells["Value"].Value = "x";
					extra.Update();
					// The extra argument is committed and then emptied; it must be left out of the
					// formula, and no Confirm box may appear.
					Arguments(builder).Rows[1].Cells["Value"].Value = "";
					using (WhenShown<Form>(box => { warning = Get<string>(box, "msgbox_text"); box.DialogResult = DialogResult.OK; }, "Confirm", true))
						Click(builder, "OKButton");
				});
				Click(dialog, "OKButton");
			}));
			Assert.Equal("Arg1 Arg1", name + " " + description);
			Assert.Null(warning);
		}

		[Fact]
		public void BadFormulaShowsItsSyntaxError()
		{
			string status = null;
			// A formula cut off after its comma, set before the dialog opens, so the dialog loads
			// it at once.
			column.Formula = "sum( [Amount] , ";
			Build(dialog =>
			{
				status = dialog.HasSyntaxError + " " + Get<TextBox>(dialog, "formulaStatusTextBox").Text;
				Click(dialog, "CancelBtn");
			}, DialogResult.Cancel);
			Assert.StartsWith("True ", status);
			// The status must carry some error text: neither the no-errors message nor empty.
			Assert.NotEqual("True The formula has no syntax errors.", status);
			Assert.NotEqual("True ", status);
		}
	}
}
