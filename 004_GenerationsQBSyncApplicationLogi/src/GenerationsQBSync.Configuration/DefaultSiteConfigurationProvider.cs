using System.Configuration;

namespace GenerationsQBSync.Configuration
{
    /// <summary>
    /// The site settings of the program's config file.
    /// </summary>
    public class DefaultSiteConfigurationProvider
    {
        public static readonly DefaultSiteConfigurationProvider Instance = new DefaultSiteConfigurationProvider();

        /// <summary>Identifies this client to the authentication service.</summary>
        public string ClientTag
        {
            // Read anew on each access. It is null when the appSettings key is missing.
            get { return ConfigurationManager.AppSettings["ClientTag"]; }
        }
    }
}
