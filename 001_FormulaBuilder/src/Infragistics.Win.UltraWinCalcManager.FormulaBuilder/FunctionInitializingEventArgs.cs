using System.ComponentModel;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	/// <summary>
	/// FunctionIntializingEventArgs event arguments class for <see cref="FormulaBuilderDialog.FunctionInitializing"/> event.
	/// </summary>
	public class FunctionInitializingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// These fields are set only in the constructor and have no setters, so a handler can read
		/// them. Its only way to respond is the inherited Cancel flag.
		/// </summary>
		private Infragistics.Win.CalcEngine.UltraCalcFunction function;
		private Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider;


		/// <summary>
		/// Initializes a new FunctionInitializingEventArgs instance.
		/// </summary>
		/// <param name="function"><see cref="Function"/></param>
		/// <param name="formulaProvider"><see cref="FormulaProvider"/></param>
		public FunctionInitializingEventArgs(UltraCalcFunction function, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider)
		{
			// Arguments are stored as given, without null checks, and are returned unchanged by
			// Function and FormulaProvider.
			this.function = function;
			this.formulaProvider = formulaProvider;
		}

		/// <summary>
		/// Returns the function helper used to configure the formula.
		/// </summary>
		public UltraCalcFunction Function { get { return this.function; } }

		/// <summary>
		/// The formula provider for the formula.
		/// </summary>
		public IFormulaProvider FormulaProvider { get { return this.formulaProvider; } }
	}
}
