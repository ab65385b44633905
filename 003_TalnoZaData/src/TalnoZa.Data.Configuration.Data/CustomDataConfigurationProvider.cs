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
        private ConnectionStrings _connectionStrings = new ConnectionStrings();

        #endregion

        #region public constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDataConfigurationProvider"/> class.
        /// </summary>
        public CustomDataConfigurationProvider()
        {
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
            ConnectionStringSettingsCollection col;

            col = ConfigurationManager.ConnectionStrings;
            string defaultName = "";
            if (col.Count > 0)
            {
                ConnectionStringSettings obj = col[col.Count - 1];
                defaultName = obj.Name;
                this.ConnectionStrings.Add(defaultName, obj.ConnectionString);
            }
             

            using (RepositoryManager repositoryManager =
                new RepositoryManager(defaultName))
            {
                List<AgencyDetail> agencyDetail = repositoryManager.AgencyDetailses.GetAgencyDetails();
                if (agencyDetail == null) return;
                foreach (AgencyDetail a in agencyDetail)
                {
                    this.ConnectionStrings.Add(a.AgencyID.ToLower(), 
                      string.Format("Data Source={0};database={1};User={2};Password={3}",
                      a.ServerNameIPAddress,a.DatabaseName, 
                      a.UserAccount,Encryption.ToRC4String( a.UserPassword,"")

                      ));
                }
            }
        }

        #endregion
    }
}
