// Stands in for the conditions of Infragistics.Win used by value-based appearances: operator, complement, group, true
// and formula conditions, and ConditionValueAppearance, the ordered mapping of conditions to appearances.
// The conditions hold what they are built from; nothing here evaluates them.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win
{
	public enum ConditionOperator
	{
		EqualTo,
		NotEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		LessThan,
		LessThanOrEqualTo,
		StartsWith,
		EndsWith,
		Contains,
		IsNull,
		IsEmpty
	}

	public enum LogicalOperator
	{
		And,
		Or
	}

	public interface ICondition
	{
	}

	public interface IValueAppearance
	{
	}

	public class OperatorCondition : ICondition
	{
		public OperatorCondition(ConditionOperator conditionOperator, object compareValue)
		{
			this.ConditionOperator = conditionOperator;
			this.CompareValue = compareValue;
		}

		public ConditionOperator ConditionOperator { get; set; }
		public object CompareValue { get; set; }
		public bool IsCaseSensitive { get; set; }
	}

	// True where its condition is false.
	public class ComplementCondition : ICondition
	{
		public ComplementCondition(ICondition condition)
		{
			this.Condition = condition;
		}

		public ICondition Condition { get; private set; }
	}

	public class TrueCondition : ICondition
	{
	}

	// Conditions combined with And or Or, in the order added.
	public class ConditionGroup : ICondition
	{
		private List<ICondition> conditions = new List<ICondition>();

		public int Count { get { return this.conditions.Count; } }
		public ICondition this[int index] { get { return this.conditions[index]; } }
		public LogicalOperator CombineOperator { get; set; }

		public void Add(ICondition condition)
		{
			this.conditions.Add(condition);
		}

		public void Clear()
		{
			this.conditions.Clear();
		}
	}

	// A formula written against the references of its formula provider (a grid column).
	public class FormulaCondition : ICondition
	{
		public FormulaCondition(IFormulaProvider formulaProvider)
		{
			this.FormulaProvider = formulaProvider;
		}

		public string Formula { get; set; }
		public IFormulaProvider FormulaProvider { get; private set; }
		public IUltraCalcReference ReferenceProvider { get { return this.FormulaProvider.Reference; } }
	}

	// Conditions and the appearance each one gives, in the order added. A clone holds the same conditions and appearances.
	public class ConditionValueAppearance : IValueAppearance, ICloneable
	{
		private List<KeyValuePair<ICondition, Appearance>> mappings = new List<KeyValuePair<ICondition, Appearance>>();

		public int Count { get { return this.mappings.Count; } }
		public bool ApplyAllMatchingConditions { get; set; }
		public IEnumerator Conditions { get { return this.mappings.ConvertAll(m => m.Key).GetEnumerator(); } }
		public Appearance this[ICondition condition] { get { return this.mappings.Find(m => m.Key == condition).Value; } }

		public void Add(ICondition condition, Appearance appearance)
		{
			this.mappings.Add(new KeyValuePair<ICondition, Appearance>(condition, appearance));
		}

		public void Clear()
		{
			this.mappings.Clear();
		}

		object ICloneable.Clone()
		{
			ConditionValueAppearance clone = new ConditionValueAppearance();
			clone.mappings.AddRange(this.mappings);
			clone.ApplyAllMatchingConditions = this.ApplyAllMatchingConditions;
			return clone;
		}
	}
}
