using Infragistics.Shared;

// The customizer of this assembly's strings, read by the SR it shares with the formula builder.
internal class ResourceCustomizerLocator
{
	/// <summary>
	/// Static and readonly, so there is one customizer for the whole process and it is never
	/// replaced.
	/// </summary>
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
