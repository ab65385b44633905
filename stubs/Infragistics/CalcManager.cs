// Stands in for Infragistics.Win.UltraWinCalcManager.UltraCalcManager and the design-time information the formula
// builder reads from it (IFormulaBuilderInfo): the reference tree of the references added to it, its functions by
// category, and a compiler that parses a formula and reports its first syntax error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager
{
	public interface IFormulaBuilderInfo
	{
		ReferenceNode[] GetReferenceTree();
		UltraCalcFunction[] GetAllFunctions();
		UltraCalcFunction[] GetUnassignedFunctions();
		string[] GetUniqueFunctionCategories();
		UltraCalcFunction[] GetFunctions(string category);
	}

	public class NamedReference
	{
	}

	public class CalcSettings
	{
	}

	public class UltraCalcManager : Component, IUltraCalcManager, IFormulaBuilderInfo
	{
		private List<ReferenceNode> references = new List<ReferenceNode>();
		private List<UltraCalcFunction> functions = new List<UltraCalcFunction>();

		public void AddReference(ReferenceNode node)
		{
			this.references.Add(node);
		}

		public void AddFunction(UltraCalcFunction function)
		{
			this.functions.Add(function);
		}

		#region IFormulaBuilderInfo

		public ReferenceNode[] GetReferenceTree()
		{
			return this.references.ToArray();
		}

		public UltraCalcFunction[] GetAllFunctions()
		{
			return this.functions.ToArray();
		}

		public UltraCalcFunction[] GetUnassignedFunctions()
		{
			return this.functions.Where(f => string.IsNullOrEmpty(f.Category)).ToArray();
		}

		public string[] GetUniqueFunctionCategories()
		{
			return this.functions.Where(f => !string.IsNullOrEmpty(f.Category)).Select(f => f.Category).Distinct().OrderBy(c => c).ToArray();
		}

		public UltraCalcFunction[] GetFunctions(string category)
		{
			return this.functions.Where(f => f.Category == category).ToArray();
		}

		#endregion

		#region IUltraCalcManager

		public IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula)
		{
			return this.CompileFormula(baseReference, formula, false);
		}

		/// <summary>
		/// suppressSyntaxErrorEvent is ignored and no event is raised; a syntax error only comes
		/// back in the result's SyntaxError. Infragistics' manager raises its FormulaSyntaxError
		/// event for it unless asked not to.
		/// </summary>
		public IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula, bool suppressSyntaxErrorEvent)
		{
			// This stub only checks the syntax, that each [reference] exists among the added
			// nodes, and the argument counts of known functions. The returned formula holds only
			// HasSyntaxError and SyntaxError, and nothing is evaluated, unlike the library's
			// compiled formula, which it calculates.
			return new Parser(this, baseReference, formula).Parse();
		}

		#endregion

		// The absolute name a reference written in a formula stands for, seen from the formula's own reference:
		// //a/b is absolute; a plain name is a sibling of the formula's reference, and each ../ after the first climbs one more level.
		private bool ReferenceExists(IUltraCalcReference baseReference, string name)
		{
			string absoluteName = name;
			if (!name.StartsWith("//"))
			{
				List<string> path = baseReference.AbsoluteName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
				int up = 0;
				for (; name.StartsWith("../"); name = name.Substring(3))
					up++;
				up = Math.Max(up, 1);
				if (up > path.Count)
					return false;
				path.RemoveRange(path.Count - up, up);
				path.Add(name);
				absoluteName = "//" + string.Join("/", path);
			}
			return Find(this.references, absoluteName);
		}

		private static bool Find(IEnumerable<ReferenceNode> nodes, string absoluteName)
		{
			foreach (ReferenceNode node in nodes)
			{
				if (node.Reference != null && string.Equals(node.Reference.AbsoluteName, absoluteName, StringComparison.OrdinalIgnoreCase))
					return true;
				if (Find(node.ChildReferences, absoluteName))
					return true;
			}
			return false;
		}

		private class Formula : IUltraCalcFormula
		{
			public Formula(string syntaxError)
			{
				this.SyntaxError = syntaxError;
			}

			public bool HasSyntaxError { get { return this.SyntaxError != null; } }
			public string SyntaxError { get; private set; }
		}

		// Recursive descent over: comparison (= <> < > <= >=), concatenation (&), + -, * /, ^, unary + -, postfix %,
		// and operands: numbers, "strings", [references], function(arguments) and (parentheses).
		private class Parser
		{
			private static readonly string[][] Levels =
			{
				new[] { "<>", "<=", ">=", "=", "<", ">" },
				new[] { "&" },
				new[] { "+", "-" },
				new[] { "*", "/" },
				new[] { "^" },
			};

			private UltraCalcManager manager;
			private IUltraCalcReference baseReference;
			private string text;
			private int pos;

			public Parser(UltraCalcManager manager, IUltraCalcReference baseReference, string text)
			{
				this.manager = manager;
				this.baseReference = baseReference;
				this.text = text ?? string.Empty;
			}

			public IUltraCalcFormula Parse()
			{
				try
				{
					this.Expression(0);
					this.SkipSpace();
					if (this.pos < this.text.Length)
						throw this.Error("Unexpected '" + this.text[this.pos] + "'");
					return new Formula(null);
				}
				catch (FormatException e)
				{
					return new Formula(e.Message);
				}
			}

			private FormatException Error(string message)
			{
				return new FormatException(string.Format("Syntax error at position {0}: {1}.", this.pos + 1, message));
			}

			private void SkipSpace()
			{
				while (this.pos < this.text.Length && char.IsWhiteSpace(this.text[this.pos]))
					this.pos++;
			}

			private string Operator(string[] operators)
			{
				this.SkipSpace();
				foreach (string op in operators)
					if (string.CompareOrdinal(this.text, this.pos, op, 0, op.Length) == 0)
					{
						this.pos += op.Length;
						return op;
					}
				return null;
			}

			private void Expression(int level)
			{
				if (level == Levels.Length)
				{
					this.Unary();
					return;
				}
				this.Expression(level + 1);
				while (this.Operator(Levels[level]) != null)
					this.Expression(level + 1);
			}

			private void Unary()
			{
				if (this.Operator(new[] { "-", "+" }) != null)
				{
					this.Unary();
					return;
				}
				this.Operand();
				while (this.Operator(new[] { "%" }) != null)
				{
				}
			}

			private void Operand()
			{
				this.SkipSpace();
				if (this.pos == this.text.Length)
					throw this.Error("an operand is missing at the end");
				char c = this.text[this.pos];
				int start = this.pos;
				if (char.IsDigit(c) || c == '.')
				{
					while (this.pos < this.text.Length && (char.IsLetterOrDigit(this.text[this.pos]) || this.text[this.pos] == '.'))
						this.pos++;
					double number;
					if (!double.TryParse(this.text.Substring(start, this.pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						throw this.Error("'" + this.text.Substring(start, this.pos - start) + "' is not a number");
				}
				else if (c == '"')
				{
					for (this.pos++; this.pos < this.text.Length && this.text[this.pos] != '"'; this.pos++)
						if (this.text[this.pos] == '\\')
							this.pos++;
					if (this.pos >= this.text.Length)
						throw this.Error("the string has no closing quote");
					this.pos++;
				}
				else if (c == '[')
				{
					int end = this.text.IndexOf(']', this.pos);
					if (end < 0)
						throw this.Error("the reference has no closing ]");
					string name = this.text.Substring(this.pos + 1, end - this.pos - 1).Trim();
					if (!this.manager.ReferenceExists(this.baseReference, name))
						throw this.Error("the reference [" + name + "] does not exist");
					this.pos = end + 1;
				}
				else if (c == '(')
				{
					this.pos++;
					this.Expression(0);
					if (this.Operator(new[] { ")" }) == null)
						throw this.Error("')' expected");
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (this.pos < this.text.Length && (char.IsLetterOrDigit(this.text[this.pos]) || this.text[this.pos] == '_'))
						this.pos++;
					this.Call(this.text.Substring(start, this.pos - start));
				}
				else
					throw this.Error("Unexpected '" + c + "'");
			}

			private void Call(string name)
			{
				UltraCalcFunction function = this.manager.functions.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
				if (this.Operator(new[] { "(" }) == null)
					throw this.Error("'" + name + "' is neither a reference nor a function call");
				if (function == null)
					throw this.Error("unknown function '" + name + "'");
				int count = 0;
				if (this.Operator(new[] { ")" }) == null)
				{
					do
					{
						this.Expression(0);
						count++;
					}
					while (this.Operator(new[] { "," }) != null);
					if (this.Operator(new[] { ")" }) == null)
						throw this.Error("')' expected after the arguments of " + name);
				}
				if (count < function.MinArgs || count > function.MaxArgs)
					throw this.Error(string.Format("{0} takes {1} argument(s), not {2}", name, function.MinArgs == function.MaxArgs ? function.MinArgs.ToString()
						: function.MaxArgs == int.MaxValue ? "at least " + function.MinArgs : function.MinArgs + " to " + function.MaxArgs, count));
			}
		}
	}
}
