#region SR
namespace Infragistics.Shared 
{
	using System;
	using System.Reflection;
    using System.Resources;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;
	using Infragistics.Shared;

	/// <summary>
	/// This class Provides access to the controls resource strings.
	/// </summary>
	sealed class SR
	{
        static SR loader;
        private ResourceManager[] resources;
	
		private SR () 
		{
			string resourcePaths = AssemblyRef.BaseResourceName;
			// BaseResourceName can list several base names separated by ';'. Empty segments, such
			// as one left by a trailing ';', are skipped. That is why this first pass counts the
			// valid names before the array is sized.
			string[] paths = resourcePaths.Split( new char[] {';'} );
            
			int numValid = 0;
			for( int i = 0 ; i < paths.Length ; ++ i )
			{
				if( paths[i] != null && paths[i].Length > 0 )
					numValid ++;
			}
			resources = new ResourceManager[numValid];
            
			// Every ResourceManager reads from the assembly that declares SR.
			Assembly a = this.GetType().Assembly;
    
			{
				int next = 0;
				for( int i = 0 ; i < paths.Length ; ++ i )
				{
					if( paths[i] != null && paths[i].Length > 0 )
						resources[next++] = new ResourceManager( paths[i], a );
				}
			}
		}

		// To raise performance a bit, indicating that we don't need to obtain the lock if
		// the loader is created.
        //
        private static SR GetLoader()
        {
            // Double-checked locking. The unlocked test avoids taking the lock once the loader
            // exists. The second test inside the lock stops two threads that both saw null from
            // each constructing a loader.
            if( loader == null )
            {
                lock( typeof( SR ) )
                {
                    if( loader == null )
                        loader = new SR();
                }
            }
            return loader;
        }

		/// <summary>
		/// Returns a string from the Infragistics string Resources.
		/// </summary>
		/// <param name="tag">The resource tag.</param>
		/// <returns>A string.</returns>
		public static string GetString(string tag)
		{
			// A null culture is passed down to ResourceManager, which then uses the current UI
			// culture.
			return GetString( null, tag );
		}
    

		/// <summary>
		/// Returns a formatted string from the Infragistics string Resources.
		/// </summary>
		/// <param name="tag">The resource tag</param>
		/// <param name="args">Formatting arguments</param>
		/// <returns>A formatted string</returns>
		public static string GetString(string tag, params object[] args)
		{
			return GetString( null, tag, args );
		}
    

		/// <summary>
		/// Returns a string from the Infragistics string Resources.
		/// </summary>
		/// <param name="culture">Culture</param>
		/// <param name="tag">The resource tag</param>
		/// <returns>A string</returns>
		public static string GetString(CultureInfo culture, string tag)
		{
			return GetString( culture, tag, (object[])null );
		}
    

		/// <summary>
		/// Returns a formatted string from the Infragistics string Resources.
		/// </summary>
		/// <param name="culture">Culture</param>
		/// <param name="tag">The resource tag</param>
		/// <param name="args">Formatting arguments</param>
        /// <returns>A formatted string</returns>
		public static string GetString(CultureInfo culture, string tag, params object[] args)
		{
			return GetStringHelper( true, culture, tag, args );
		}

		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string tag, params object[] args)
		{
			string s = null;

			// A customized string takes precedence, and the resource files are read only when the
			// customizer returns null. The GetUncustomizedString overloads pass false to bypass
			// the customizer.
			if ( allowCustomizedStrings )
				s = ResourceCustomizerLocator.Customizer.GetCustomizedString( tag );

			if ( s == null )
			{
                SR loader = GetLoader();
                if( loader == null )
                    return String.Empty;

                s = loader.GetString( tag, culture );
				
				// A tag found in no resource file yields an empty string, so callers never get
				// null from the string lookups.
				if ( s == null )
					s = String.Empty;
			}

			// Formatting is skipped when there are no args or the text is shorter than 3
			// characters, the length of the smallest placeholder "{0}". If string.Format throws,
			// the unformatted text is returned.
			if( args != null && args.Length > 0 && s.Length > 2 )
			{
				try
				{
					s = string.Format(null, s, args);
				}
				catch
				{
					// ignore errors.
				}
			}
            return s;
		}
        
        private string GetString(string tag, CultureInfo culture)
        {
            // Managers are searched in the order their names appear in BaseResourceName, and the
            // first non-null result wins. An earlier base name therefore shadows a later one that
            // defines the same tag.
            for( int i = 0 ; i < resources.Length ; ++ i )
            {
                string s = resources[i].GetString( tag, culture );
                if( s != null )
                    return s;
            }
            return null;
        }


		/// <summary>
		/// Returns a string from the Infragistics string Resources.
		/// </summary>
		/// <param name="tag">The resource tag.</param>
		/// <returns>A string.</returns>
		public static string GetUncustomizedString(string tag)
		{
			return GetUncustomizedString( null, tag );
		}
    

		/// <summary>
		/// Returns a formatted string from the Infragistics string Resources.
		/// </summary>
		/// <param name="tag">The resource tag</param>
		/// <param name="args">Formatting arguments</param>
		/// <returns>A formatted string</returns>
		public static string GetUncustomizedString(string tag, params object[] args)
		{
			return GetUncustomizedString( null, tag, args );
		}
    

		/// <summary>
		/// Returns a string from the Infragistics string Resources.
		/// </summary>
		/// <param name="culture">Culture</param>
		/// <param name="tag">The resource tag</param>
		/// <returns>A string</returns>
		public static string GetUncustomizedString(CultureInfo culture, string tag)
		{
			return GetUncustomizedString( culture, tag, (object[])null );
		}
    

		/// <summary>
		/// Returns a formatted string from the Infragistics string Resources.
		/// </summary>
		/// <param name="culture">Culture</param>
		/// <param name="tag">The resource tag</param>
		/// <param name="args">Formatting arguments</param>
		/// <returns>A formatted string</returns>
		public static string GetUncustomizedString(CultureInfo culture, string tag, params object[] args)
		{
			return GetStringHelper( false, culture, tag, args );
		}

		
		/// <summary>
		/// Returns an object from the Infragistics Resources
		/// </summary>
		/// <param name="tag">The resource tag</param>
		/// <returns>An object</returns>
		public static object GetObject(string tag)
		{
			return GetObject( null, tag );
		}


		/// <summary>
		/// Returns an object from the Infragistics Resources
		/// </summary>
		/// <param name="culture">Culture</param>
		/// <param name="tag">The resource tag</param>
		/// <returns>An object</returns>
		public static object GetObject(CultureInfo culture, string tag)
		{
            SR loader = GetLoader();
            if( loader == null )
                return null;
            return loader.GetObject( tag, culture ); 
		}
        
        private object GetObject(string tag, CultureInfo culture)
        {
            // Same search order as the string lookup. Returns null when no manager has the tag.
            for( int i = 0 ; i < resources.Length ; ++ i )
            {
                object o = resources[i].GetObject( tag, culture );
                if( o != null )
                    return o;
            }
            return null;
        }
    }
}
#endregion //SR
