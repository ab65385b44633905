using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinCalcManager;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Class that encapsulates a value, apperance and condition.
	/// </summary>
	public class ConditionRow
	{
		#region Private Members

		private ICondition condition;

		private bool isComplement;
		/// <summary>
		/// Starts true so the first read of Condition builds the stored condition. This also
		/// applies when the constructor supplied one, which then gets wrapped according to
		/// isComplement.
		/// </summary>
		private bool needRecreateCondition = true;

		#endregion // Private Members

		#region Private Properties

		/// <summary>
		/// Returns the OperatorCondition inside the row's condition, unwrapping a
		/// ComplementCondition first. Yields null when the condition is of another kind, such as a
		/// group, formula or true condition.
		/// </summary>
		private OperatorCondition OperatorCondition
		{
			get
			{
				if (condition != null)
				{
					return condition is ComplementCondition ? (((ComplementCondition)condition).Condition as OperatorCondition) : condition as OperatorCondition;

				}
				else
				{
					// Only reached before anything is stored. Reading Condition creates a default
					// EqualTo condition, so a plain ConditionRow always has an operator condition
					// to edit. No recursion happens because Condition reads this property only
					// once the field is set. Derived rows that override Condition get null here
					// unless the override yields an operator condition.
					return ((Condition is ComplementCondition) ? (((ComplementCondition)Condition).Condition as OperatorCondition) : Condition as OperatorCondition);
				}
			}
		}

		#endregion // Private Properties

		#region Public Properties

		/// <summary>
		/// Returns the <see cref="ICondition"/>
		/// </summary>
		public virtual ICondition Condition
		{
			get
			{
				if(this.condition == null || needRecreateCondition)
				{
					// Reuses the existing inner operator condition, so operator, value and
					// case-sensitivity edits survive toggling IsComplement. Only the
					// ComplementCondition wrapper is added or dropped.
					OperatorCondition opCond = this.condition != null ? this.OperatorCondition : new OperatorCondition(ConditionOperator.EqualTo, null);
					if (isComplement)
					{
						condition = new ComplementCondition(opCond);
					}
					else
					{
						condition = opCond;
					}
					// Until IsComplement changes again, later reads return this same instance.
					needRecreateCondition = false;
				}
				return this.condition;
			}
		}

		/// <summary>
		/// Returns/sets the condition comparison value
		/// </summary>
		public object DataValue
		{
			get 
			{ 
				OperatorCondition cond = this.OperatorCondition;
				if (cond == null)
					return null;
				return cond.CompareValue;
			}
			set 
			{
				OperatorCondition cond = this.OperatorCondition;
				// Writes are ignored when the row holds no operator condition. object != compares
				// references, so an equal but separately boxed value is still assigned.
				if (cond != null && cond.CompareValue != value)
				{
					cond.CompareValue = value;
				}
			
			}
		}

		/// <summary>
		/// Returns/sets whether string comparisons used in the condition are case sensitive.
		/// </summary>
		public bool IsCaseSensitive
		{
			// Reports false when there is no operator condition.
			get { return this.OperatorCondition != null && this.OperatorCondition.IsCaseSensitive; }
			set
			{
				if (this.OperatorCondition != null && this.OperatorCondition.IsCaseSensitive != value)
				{
					this.OperatorCondition.IsCaseSensitive = value;
				}
			}
		}

		/// <summary>
		/// Returns/sets whether the condition should be evaluated "as-is" or as the complement of the current condition.
		/// </summary>
		public bool IsComplement
		{
			get { return this.isComplement; }
			set
			{
				// Only a real change marks the condition for rebuilding, so repeated assignments
				// of the same value keep the current instance.
				if (this.isComplement != value)
				{
					this.isComplement = value;
					this.needRecreateCondition = true;
				}
			}
		}

		/// <summary>
		/// Returns/sets the condition operator for the cell operator condition.
		/// </summary>
		public ConditionOperator Operator
		{
			get
			{
				// Rows without an operator condition report EqualTo.
				return this.OperatorCondition == null ?
					ConditionOperator.EqualTo : this.OperatorCondition.ConditionOperator;
			}
			set
			{
				if (this.OperatorCondition != null && this.OperatorCondition.ConditionOperator != value)
				{
					this.OperatorCondition.ConditionOperator = value;
				}
			}
		}

		#endregion // Public Properties

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="ConditionRow"/>
		/// </summary>
		public ConditionRow()
		{}

		/// <summary>
		/// Initializes a new <see cref="ConditionRow"/>
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public ConditionRow(ICondition condition, bool isComplement)
			: this()
		{
			// Stored as given, possibly unwrapped. Because needRecreateCondition starts true, the
			// first Condition read wraps it in a ComplementCondition when isComplement is true.
			this.condition = condition;
			this.isComplement = isComplement;
		}
		#endregion // Constructors
	}

	/// <summary>
	/// Class that represents a row in the conditionalFormatTable.
	/// </summary>
	public class ConditionAppearanceRow : ConditionRow
	{
		#region Public Properties

		/// <summary>
		/// Returns the appearance defined by this condition. The appearance data values will not be applied unless matching properties are set on the appearance itself.
		/// </summary>
		public Appearance Appearance
		{
			// Created on first access, so callers never get null, even when the row was built with
			// a null appearance.
			get
			{
				if(this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		#endregion // Public Properties

		#region Private Members

		private Appearance appearance;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="ConditionAppearanceRow"/>
		/// </summary>
		public ConditionAppearanceRow()
			: base()
		{}

		/// <summary>
		/// Initializes a new <see cref="ConditionAppearanceRow"/>
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="appearance">The appearance that corresponds to the condition.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public ConditionAppearanceRow(ICondition condition, Appearance appearance, bool isComplement)
			: base(condition, isComplement)
		{
			this.appearance = appearance;
		}

		#endregion // Constructors
	}

	/// <summary>
	/// Object that represents a row in a formula conditional format dialog.
	/// </summary>
	public class FormulaRow : ConditionRow
	{
		#region Private Members

		private FormulaCondition formulaCondition;

		#endregion // Private Members

		#region Base Overrides

		/// <summary>
		/// Returns the condition created from the given formula.
		/// </summary>
		public override ICondition Condition
		{
			get 
			{				
				// A new ComplementCondition is built on every read while complemented, so two
				// reads do not return the same instance. A null formula condition gives null
				// whatever IsComplement is.
				return this.IsComplement && this.formulaCondition != null ? new ComplementCondition(this.formulaCondition) : this.formulaCondition; 
			}
		}

		#endregion // Base Overrides

		#region Public Properties

		/// <summary>
		/// Returns/sets the conditions formula.
		/// </summary>
		public string Formula
		{
			get
			{
				return this.formulaCondition == null ? null : formulaCondition.Formula;
			}
			set
			{
				// Ignored when the row has no formula condition.
				if (this.formulaCondition != null && this.formulaCondition.Formula != value)
				{
					formulaCondition.Formula = value;
				}
			}
		}

		/// <summary>
		/// Returns the <see cref="FormulaCondition"/>
		/// </summary>
		public FormulaCondition FormulaCondition
		{
			get { return formulaCondition; }
		}

		#endregion // Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FormulaRow"/>
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public FormulaRow(FormulaCondition condition, bool isComplement)
		{
			this.formulaCondition = condition;
			// Assigned through the property rather than the field, so the base also marks its
			// condition for rebuilding.
			this.IsComplement = isComplement;
		}

		#endregion // Constructor
	}

	/// <summary>
	/// Class that represents a <see cref="FormulaRow"/> with an apperance.
	/// </summary>
	public class FormulaAppearanceRow : FormulaRow
	{
		#region Private Members

		private Appearance appearance;

		#endregion // Private Members

		#region Public Properties

		/// <summary>
		/// Returns the appearance defined by this condition.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if(this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		#endregion // Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FormulaAppearanceRow"/>
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="appearance">The appearance that corresponds to the condition.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public FormulaAppearanceRow(FormulaCondition condition, Appearance appearance, bool isComplement)
			: this(condition, isComplement)
		{
			this.appearance = appearance;
		}

		/// <summary>
		/// Initializes a new <see cref="FormulaAppearanceRow"/>
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public FormulaAppearanceRow(FormulaCondition condition, bool isComplement)
			: base(condition, isComplement)
		{}

		#endregion // Constructor
	}

	/// <summary>
	/// Object that represents a row based on a <see cref="ConditionGroup"/>.
	/// </summary>
	public class ConditionGroupRow : ConditionRow
	{
		#region Private Members

		private ConditionGroup conditionGroup;

		#endregion // Private Members

		#region Base Overrides

		/// <summary>
		/// Returns the condition created from the condition group.
		/// </summary>
		public override ICondition Condition
		{
			get 
			{
				// Created lazily so Condition never returns null. As with formula rows, a
				// complemented group gets a new wrapper on each read.
				if (this.conditionGroup == null)
				{
					this.conditionGroup = new ConditionGroup();
				}

				return this.IsComplement ? new ComplementCondition(this.conditionGroup) : this.conditionGroup;
			}
		}

		#endregion // Base Overrides

		#region Internal Properties

		internal ConditionGroup ConditionGroup
		{
			get { return conditionGroup; }
			set { conditionGroup = value; }
		}

		#endregion // Internal Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ConditionGroupRow"/>
		/// </summary>
		/// <param name="group">The condition group for this row.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public ConditionGroupRow(ConditionGroup group, bool isComplement)
			: base(group, isComplement)
		{
			this.conditionGroup = group;
		}

		#endregion // Constructor
	}

	/// <summary>
	/// Object that represents a row based on a <see cref="ConditionGroup"/> with an apperance.
	/// </summary>
	public class ConditionGroupAppearanceRow : ConditionGroupRow
	{
		#region Private Members

		private Appearance appearance;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ConditionGroupAppearanceRow"/>
		/// </summary>
		/// <param name="group">The group used for the row.</param>
		/// <param name="appearance">The corrisponding condition row's apearnce.</param>
		/// <param name="isComplement">Whether the condition is the compliment of the given condition.</param>
		public ConditionGroupAppearanceRow(ConditionGroup group, Appearance appearance, bool isComplement)
			: base(group, isComplement)
		{
			this.appearance = appearance;
		}
		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the appearance defined by this condition.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if(this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		#endregion // Public Properties
	}

	/// <summary>
	/// Object that represents a row based on a <see cref="TrueCondition"/>.
	/// </summary>
	public class TrueConditionRow : ConditionRow
	{
		#region Private Members

		/// <summary>
		/// Separate from the private base field; this row's Condition reads only this one.
		/// </summary>
		private TrueCondition condition;

		#endregion // Private Members

		#region Base Overrides

		/// <summary>
		/// Returns the true condition.
		/// </summary>
		public override ICondition Condition
		{
			get
			{
				// IsComplement is not consulted here, so this row always yields the bare
				// TrueCondition.
				if (this.condition == null)
				{
					this.condition = new TrueCondition();
				}

				return this.condition;
			}
		}
		#endregion // Base Overrides

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TrueConditionRow"/>
		/// </summary>
		public TrueConditionRow()
			:base()
		{}

		#endregion // Constructor
	}

	/// <summary>
	/// Object that represents a row based on a <see cref="TrueCondition"/> with an apperance.
	/// </summary>
	public class TrueConditionAppearanceRow : TrueConditionRow
	{
		#region Private Members

		private Appearance appearance;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TrueConditionAppearanceRow"/>
		/// </summary>
		public TrueConditionAppearanceRow()
		{}

		/// <summary>
		/// Initializes a new <see cref="TrueConditionAppearanceRow"/>
		/// </summary>
		/// <param name="appearance">The appearance that corresponds to the condition.</param>
		public TrueConditionAppearanceRow(Appearance appearance)
		{
			this.appearance = appearance;
		}
		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the appearance defined by this condition.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if(this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		#endregion // Public Properties
	}
}
