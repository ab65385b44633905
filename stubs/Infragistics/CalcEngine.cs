// Stands in for the Infragistics.Win.CalcEngine interfaces and helper types that the formula dialogs use:
// formula providers, references, the reference tree nodes, functions with their argument lists, values and the reference parser.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Win.CalcEngine
{
	public interface IFormulaProvider
	{
		IUltraCalcManager CalcManager { get; }
		string Formula { get; set; }
		IUltraCalcParticipant Participant { get; }
		IUltraCalcReference Reference { get; }
	}

	public interface IFormulaProviderEx : IFormulaProvider
	{
		ReferenceNode FormulaDialogReferenceNode { get; }
		IUltraCalcReference GetReferenceFromContext(object context);
	}

	public interface IUltraCalcParticipant
	{
	}

	public interface IUltraCalcManager
	{
		IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula);
		IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula, bool suppressSyntaxErrorEvent);
	}

	public interface IUltraCalcFormula
	{
		bool HasSyntaxError { get; }
		string SyntaxError { get; }
	}

	public interface IUltraCalcReference
	{
		string AbsoluteName { get; }
		string ElementName { get; }
		object Context { get; }
		IUltraCalcReference Parent { get; }
	}

	public enum ReferenceNodeType
	{
		None,
		GroupByRow,
		GroupBy,
		BaseColumn,
		SummaryColumn,
		DataSourceRelation,
		GroupByColumn
	}

	// A node of the reference tree: a reference (or none, for a grouping node) and the nodes under it.
	public class ReferenceNode
	{
		private IUltraCalcReference reference;
		private ReferenceNode[] childReferences;
		private bool isDataReference;

		public ReferenceNode(IUltraCalcReference reference, ReferenceNode[] childReferences, bool isDataReference)
		{
			this.reference = reference;
			this.childReferences = childReferences ?? new ReferenceNode[0];
			this.isDataReference = isDataReference;
		}

		public IUltraCalcReference Reference { get { return this.reference; } }
		public ReferenceNode[] ChildReferences { get { return this.childReferences; } }
		public bool IsDataReference { get { return this.isDataReference; } }
		public ReferenceNodeType ReferenceNodeType { get; set; }
		public string DisplayNameResolved { get { return this.reference == null ? string.Empty : this.reference.ElementName; } }
	}

	// A function the formulas may call; MaxArgs is int.MaxValue for a variable number of arguments.
	// ArgList and ArgDescriptors name and describe each argument; the last of a variable list may hold {0}.
	public abstract class UltraCalcFunction
	{
		protected UltraCalcFunction(string name, string description, string category, int minArgs, int maxArgs, string[] argList, string[] argDescriptors)
		{
			this.Name = name;
			this.Description = description;
			this.Category = category;
			this.MinArgs = minArgs;
			this.MaxArgs = maxArgs;
			this.ArgList = argList;
			this.ArgDescriptors = argDescriptors;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public string Category { get; private set; }
		public int MinArgs { get; private set; }
		public int MaxArgs { get; private set; }
		public string[] ArgList { get; private set; }
		public string[] ArgDescriptors { get; private set; }
		public string HelpURL { get; protected set; }
	}

	public class UltraCalcValue
	{
		private object value;

		public UltraCalcValue(object value)
		{
			this.value = value;
		}

		public bool ToDouble(out double result)
		{
			return double.TryParse(Convert.ToString(this.value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		}
	}

	// Splits a reference name such as //grid/band/column into its tuples.
	public class RefParser
	{
		private List<Tuple> tuples = new List<Tuple>();

		public RefParser(string reference)
		{
			foreach (string part in reference.Split('/'))
				if (part.Length > 0)
					this.tuples.Add(new Tuple(part));
		}

		public int TupleCount { get { return this.tuples.Count; } }

		public Tuple this[int index] { get { return this.tuples[index]; } }

		// Escapes the backslash and, when asked, the double quote, so the text can stand inside "...".
		public static string EscapeString(string text, bool escapeQuotes)
		{
			text = text.Replace("\\", "\\\\");
			return escapeQuotes ? text.Replace("\"", "\\\"") : text;
		}

		public class Tuple
		{
			public Tuple(string name)
			{
				this.Name = name;
			}

			public string Name { get; private set; }

			public override string ToString()
			{
				return this.Name;
			}
		}
	}
}
