/*
 * Holds compile-time constants describing the formula builder assembly: the base name of its
 * string resources, its assembly name, product name, description, build configuration and title
 * suffix.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.ComponentModel.Design;

internal class AssemblyRef
{
	public  const string BaseResourceName = @"Infragistics.Win.UltraWinCalcManager.FormulaBuilder.strings";

    private const string AssemblyPrefix							= "Infragistics2";

    /// <summary>
    /// Built at compile time from the private prefix, so changing AssemblyPrefix changes this name
    /// too.
    /// </summary>
    internal const string AssemblyName							= AssemblyPrefix + ".Win.UltraWinCalcManager.v7.3.FormulaBuilder"; 

	internal const string AssemblyProduct = @"Infragistics2.Win.UltraWinCalcManager";
	internal const string AssemblyDescriptionBase = @"Infragistics UltraCalcManager component designer library";
	internal const string Configuration = @"Release";
	internal const string ProductTitleSuffix = @"";
}
