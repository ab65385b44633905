// Own code missing from the first commit: 005's assembly constants, as 001's, with 005's strings table.
internal class AssemblyRef
{
	/// <summary>
	/// Manifest name of the embedded string resources. It must match the embedded file's name, or
	/// the string lookups find nothing.
	/// </summary>
	public const string BaseResourceName = @"Infragistics.Win.Design.strings";

	internal const string AssemblyName = "Infragistics2.Win.v7.3.Design";
}
