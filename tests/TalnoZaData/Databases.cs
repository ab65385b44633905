/*
 * Builds fresh master and agency databases in a new temporary folder for each instance. The master
 * gets its schema, a version row and one AgencyDetail row, and only after that row is saved is a
 * CustomDataConfigurationProvider installed, so the agency1 database can then be reached and
 * filled from its schema and agency-rows.sql.
 */
using System;
using System.IO;
using digitalmesh.Framework.Configuration.Data;
using TalnoZa;
using TalnoZa.Biz.Data;
using TalnoZa.Data;
using TalnoZa.Data.Configuration.Data;

namespace Tests.TalnoZaData
{
	/// <summary>
	/// The master and one agency database, made from the schema that ships with TalnoZa.Data in a folder of
	/// their own, with the agency's connection string registered through CustomDataConfigurationProvider.
	/// </summary>
	public class Databases
	{
		/// <summary>
		/// Static, so one random key per process is shared by every instance and lets tests look
		/// the agency row up by primary key.
		/// </summary>
		public static readonly Guid AgencyKey = Guid.NewGuid();

		public Databases()
		{
			string folder = Path.Combine(Path.GetTempPath(), "talnoza-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			AppDomain.CurrentDomain.SetData("DataDirectory", folder);
			DataConfiguration.Provider = null;
			Run("master", "master.sql", "INSERT INTO DB_Version (Version) VALUES (3)");
			using (HomecareDataContext master = new HomecareDataContext("master"))
			{
				master.GetTable<AgencyDetail>().InsertOnSubmit(new AgencyDetail {
					AgencyDetailsID = AgencyKey, AgencyID = "Agency1", ServerNameIPAddress = "localhost",
					DatabaseName = "AgencyOne", UserAccount = "sync", UserPassword = "pa55word".ToRC4String("") });
				master.SubmitChanges();
			}
			// Built only after the master row is committed, since its agency1 connection string
			// carries the database, user and decrypted password of that row.
			Provider = new CustomDataConfigurationProvider();
			DataConfiguration.Provider = Provider;
			Run("agency1", "agency.sql", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TalnoZaData", "agency-rows.sql")));
		}

		public CustomDataConfigurationProvider Provider { get; private set; }

		/// <summary>
		/// Runs the named schema script from the Schema folder, then the rows, in one context
		/// opened by application name.
		/// </summary>
		static void Run(string appName, string schema, string rows)
		{
			using (HomecareDataContext context = new HomecareDataContext(appName))
			{
				context.ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", schema)));
				context.ExecuteCommand(rows);
			}
		}
	}
}
