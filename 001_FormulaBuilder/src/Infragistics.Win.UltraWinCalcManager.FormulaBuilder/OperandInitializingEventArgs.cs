using System.ComponentModel;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	#region Operand Editing
	/// <summary>
	/// OperandInitializingEventArgs event arguments class for <see cref="FormulaBuilderDialog.OperandInitializing"/> event.
	/// </summary>
	public class OperandInitializingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// These fields are written only in the constructor and exposed through getters alone.
		/// Handlers therefore read them and can respond only by setting the inherited Cancel flag.
		/// </summary>
		private string							operandName;
		private object							operandContext;
		private Infragistics.Win.CalcEngine.IFormulaProvider	formulaProvider;



		/// <summary>
		/// Initializes a new OperandInitializingEventArgs instance.
		/// </summary>
		/// <param name="operandName"><see cref="OperandName"/></param>
		/// <param name="operandContext"><see cref="OperandContext"/></param>
		/// <param name="formulaProvider"><see cref="FormulaProvider"/></param>
		public OperandInitializingEventArgs( string operandName, object operandContext, IFormulaProvider formulaProvider)
		{

			// Nothing here is validated. A null name, context or provider is stored and later
			// returned unchanged by the matching property.
			this.operandName = operandName;
			this.operandContext = operandContext;
			this.formulaProvider = formulaProvider;
		}


		/// <summary>
		/// The name of the operand being initialized
		/// </summary>
		public string OperandName { get { return this.operandName; } }

		/// <summary>
		/// The context for the operand being initialized.
		/// </summary>
		public object OperandContext { get { return this.operandContext; } }

		/// <summary>
		/// The formula provider for the formula.
		/// </summary>
		public IFormulaProvider FormulaProvider { get { return this.formulaProvider; } }




	}
	#endregion //Operand Editing
}
