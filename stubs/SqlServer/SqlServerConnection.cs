// Stand-in for a SQL Server database: an ADO.NET connection that LINQ to SQL takes for SQL Server 2008.
// It rewrites the T-SQL that LINQ to SQL emits into SQLite's dialect and hands it on to Mono.Data.Sqlite.
// "Data Source=<server>;database=<name>" opens the SQLite file <name>.db in the folder the AppDomain's
// "DataDirectory" names (the application's folder when unset).
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
	public class SqlServerConnection : DbConnection
	{
		readonly SqliteConnection inner;
		string connectionString;

		public SqlServerConnection(string connectionString)
		{
			inner = new SqliteConnection();
			ConnectionString = connectionString;
		}

		internal SqliteConnection Inner
		{
			get { return inner; }
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				connectionString = value;
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = value };
				object database;
				if (!builder.TryGetValue("database", out database) && !builder.TryGetValue("Initial Catalog", out database))
					throw new ArgumentException("The connection string names no database.");
				inner.ConnectionString = "Data Source=" + DatabaseFile((string)database) + ";BinaryGUID=False";
			}
		}

		/// <summary>The SQLite file that holds the named database.</summary>
		public static string DatabaseFile(string database)
		{
			string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
			return Path.Combine(folder, database + ".db");
		}

		public override string Database
		{
			get { return inner.Database; }
		}

		public override string DataSource
		{
			get { return inner.DataSource; }
		}

		// SQL Server 2008: LINQ to SQL picks its T-SQL dialect from this.
		public override string ServerVersion
		{
			get { return "10.00.0000"; }
		}

		public override ConnectionState State
		{
			get { return inner.State; }
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public override void Open()
		{
			inner.Open();
		}

		public override void Close()
		{
			inner.Close();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new Transaction(this, inner.BeginTransaction());
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SqlServerCommand { Connection = this };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}

		// LINQ to SQL checks that a command's transaction belongs to its connection.
		internal class Transaction : DbTransaction
		{
			readonly SqlServerConnection connection;

			public Transaction(SqlServerConnection connection, SqliteTransaction inner)
			{
				this.connection = connection;
				Inner = inner;
			}

			internal SqliteTransaction Inner { get; private set; }

			protected override DbConnection DbConnection
			{
				get { return connection; }
			}

			public override IsolationLevel IsolationLevel
			{
				get { return Inner.IsolationLevel; }
			}

			public override void Commit()
			{
				Inner.Commit();
			}

			public override void Rollback()
			{
				Inner.Rollback();
			}
		}
	}
}
