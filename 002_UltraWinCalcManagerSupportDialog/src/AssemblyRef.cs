using System.Runtime.CompilerServices;
using System.Reflection;
using Infragistics.Win;
using System.Drawing.Design;
									  
[assembly: AssemblyTitle("Infragistics2.Win.SupportDialogs.v7.3")]

#if NOT_CLS_COMPLIANT || JSCRIPT
[assembly: System.CLSCompliant(false)]
#else
[assembly: System.CLSCompliant(true)]
#endif



internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Win.SupportDialogs.strings";

	internal const string AssemblyName							= "Infragistics2.Win.SupportDialogs.v7.3";
	internal const string AssemblyProduct						= "Infragistics2.Win.SupportDialogs";
	internal const string AssemblyDescriptionBase				= "Infragistics support dialogs library";
	internal const string Configuration							= "Release";			
	internal const string ProductTitleSuffix					= "Professional Edition";



}
