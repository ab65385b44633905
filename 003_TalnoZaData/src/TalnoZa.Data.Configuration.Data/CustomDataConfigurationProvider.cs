/*
 * Builds a map from names to connection strings when the provider is constructed. The last
 * connection string in the application configuration becomes the default and is added under its
 * own name. That name is then used to open a RepositoryManager, which reads the agency detail
 * rows. One connection string is added per agency, keyed by its lowercased agency ID, with the
 * stored password passed through Encryption.ToRC4String first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using TalnoZa.Biz.Data;
using TalnoZa.Data.Repositories;
using digitalmesh.Framework.Configuration.Data;

namespace TalnoZa.Data.Configuration.Data
{
    /// <summary>
    /// Custom Configuration Data
    /// </summary>
    public class CustomDataConfigurationProvider : IDataConfigurationProvider
    {
        #region field
        /// <summary>
        /// Starts empty and is filled by Init; the setter lets a caller replace the whole map after
        /// construction.
        /// </summary>
        private ConnectionStrings _connectionStrings = new ConnectionStrings();

        #endregion

        #region public constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDataConfigurationProvider"/> class.
        /// </summary>
        public CustomDataConfigurationProvider()
        {
            // Construction reads both the configuration and the agency table, so creating the
            // provider runs a database query.
            Init();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the connection strings.
        /// </summary>
        /// <value>The connection strings.</value>
        public ConnectionStrings ConnectionStrings
        {
            get { return this._connectionStrings; }
            set { this._connectionStrings = value; }
        }
        #endregion

        #region private method

        private void Init()
        {
            this.ReadConnectionStrings();
        }

        /// <summary>
        /// Reads the connection strings.
        /// </summary>
        private void ReadConnectionStrings()
        {
            ConnectionStringSettingsCollection settings = ConfigurationManager.ConnectionStrings;
            // With no configured connection strings, nothing is added here and RepositoryManager
            // still receives this empty name.
            string defaultName = "";
            if (settings.Count > 0)
            {
                // The last entry is taken as the default, e.g. with three entries index 2 is used.
                ConnectionStringSettings defaultSetting = settings[settings.Count - 1];
                defaultName = defaultSetting.Name;
                this.ConnectionStrings.Add(defaultName, defaultSetting.ConnectionString);
            }
             

            using (RepositoryManager repositoryManager =
                new RepositoryManager(defaultName))
            {
                List<AgencyDetail> agencyDetails = repositoryManager.AgencyDetailses.GetAgencyDetails();
                // A null result ends reading early, leaving only the default entry in the map.
                if (agencyDetails == null) return;
                foreach (AgencyDetail agency in agencyDetails)
                {
                    // Example: AgencyID "ABC" becomes key "abc" with value "Data
                    // Source=server;database=db;User=u;Password=p".
                    this.ConnectionStrings.Add(agency.AgencyID.ToLower(), 
                      string.Format("Data Source={0};database={1};User={2};Password={3}",
                      agency.ServerNameIPAddress,agency.DatabaseName, 
                      agency.UserAccount,Encryption.ToRC4String( agency.UserPassword,"")

                      ));
                }
            }
        }

        #endregion
    }
}
