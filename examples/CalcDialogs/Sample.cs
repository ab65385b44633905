// The host's part of the formula builder and the condition dialogs: references of a grid (a band and three columns)
// and a named reference, the calc manager that holds them and three functions, and a grid column (the stand-in's
// Formula property is edited with FormulaUITypeEditor, its ValueBasedAppearance with ValueAppearanceUITypeEditor).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinCalcManager;

namespace CalcDialogs
{
	public class Reference : IUltraCalcReference
	{
		public Reference(IUltraCalcReference parent, string name)
		{
			this.Parent = parent;
			this.ElementName = name;
		}

		public string AbsoluteName { get { return (this.Parent == null ? "/" : this.Parent.AbsoluteName) + "/" + this.ElementName; } }
		public string ElementName { get; private set; }
		public object Context { get { return this; } }
		public IUltraCalcReference Parent { get; private set; }
	}

	public class Function : UltraCalcFunction
	{
		public Function(string name, string description, string category, int minArgs, int maxArgs, string[] argList, string[] argDescriptors)
			: base(name, description, category, minArgs, maxArgs, argList, argDescriptors)
		{
		}
	}

	public static class Sample
	{
		// The Total column of ultraGrid1's band, in a calc manager that also knows Amount, Quantity and the named reference TaxRate.
		public static UltraGridColumn TotalColumn()
		{
			UltraCalcManager calcManager = new UltraCalcManager();
			Reference grid = new Reference(null, "ultraGrid1");
			Reference band = new Reference(grid, "Band 0");
			Reference total = new Reference(band, "Total");
			calcManager.AddReference(new ReferenceNode(grid, new[] { new ReferenceNode(band, new[] {
				Column(new Reference(band, "Amount")), Column(new Reference(band, "Quantity")), Column(total) }, false) }, false));
			Reference named = new Reference(null, "NamedReferences");
			calcManager.AddReference(new ReferenceNode(named, new[] { new ReferenceNode(new Reference(named, "TaxRate"), null, true) }, false));

			calcManager.AddFunction(new Function("sum", "Adds its arguments.", "Math", 1, int.MaxValue,
				new[] { "number{0}" }, new[] { "A number to add." }));
			calcManager.AddFunction(new Function("if", "Returns one value if a condition is true and another if it is false.", "Logical", 3, 3,
				new[] { "condition", "value_if_true", "value_if_false" }, new[] { "The condition.", "The value when the condition is true.", "The value when it is false." }));
			calcManager.AddFunction(new Function("pi", "Returns the number pi.", "Math", 0, 0, new string[0], new string[0]));
			return new UltraGridColumn(total.ElementName) { CalcManager = calcManager, Reference = total, DataType = typeof(decimal) };
		}

		// One line per condition, in order: the condition and the appearance it gives.
		public static IEnumerable<string> Describe(ConditionValueAppearance appearance)
		{
			IEnumerator conditions = appearance.Conditions;
			while (conditions.MoveNext())
			{
				ICondition condition = (ICondition)conditions.Current;
				Appearance given = appearance[condition];
				yield return Describe(condition) + " -> " + (given == null || given.BackColor.IsEmpty ? "no back color" : "back color " + given.BackColor.Name);
			}
		}

		public static string Describe(ICondition condition)
		{
			OperatorCondition byOperator = condition as OperatorCondition;
			ComplementCondition complement = condition as ComplementCondition;
			FormulaCondition formula = condition as FormulaCondition;
			ConditionGroup group = condition as ConditionGroup;
			if (byOperator != null)
				return byOperator.ConditionOperator + " " + byOperator.CompareValue + (byOperator.IsCaseSensitive ? " (case sensitive)" : "");
			if (complement != null)
				return "not " + Describe(complement.Condition);
			if (formula != null)
				return "formula " + formula.Formula;
			if (group != null)
				return "(" + string.Join(" " + group.CombineOperator + " ", Enumerable.Range(0, group.Count).Select(i => Describe(group[i]))) + ")";
			return "true";
		}

		private static ReferenceNode Column(Reference column)
		{
			return new ReferenceNode(column, null, true) { ReferenceNodeType = ReferenceNodeType.BaseColumn };
		}
	}
}
