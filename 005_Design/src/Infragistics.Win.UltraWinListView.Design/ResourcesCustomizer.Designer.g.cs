using Infragistics.Shared;


internal class ResourceCustomizerLocator
{
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}

namespace Infragistics.Win.UltraWinListView.Design

{
	///	<summary>
	///	This class provides core functionality related to localization of user-facing strings.
	///	</summary>
	///	<remarks>
	///	<para class="body">
	///	This class is used for localization of user-facing strings.
	///	The syntax provided by this class should be used to retrieve localized strings.
	///	This will avoid having to modify the source in case a change is made to the localization mechanism.
	///	</para>
	///	</remarks>
	///
	public class Resources
	{
		private Resources(){}


		///	<summary>
		///	Custom Settings
		///	</summary>
		public static ResourceCustomizer Customizer
		{
			get
			{
				return global::ResourceCustomizerLocator.Customizer;
			}
		}//Customizer

		/// <summary>
		/// Returns the localized string with the specified name, formatted with the arguments.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <param name="args">The formatting arguments</param>
		/// <returns>Localized string</returns>
		public static string GetString(string name, params object[] args )
		{
			return SR.GetString( name, args );
		} //GetString


		/// <summary>
		/// Returns the localized string with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <returns>Localized string</returns>
		public static string GetString(string name )
		{
			return SR.GetString( name );
		} //GetString


		/// <summary>
		/// Returns the localized object with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <returns>Localized object</returns>
		public static object GetObject( string name )
		{
			return SR.GetObject( name );
		} //GetObject


	}
}
