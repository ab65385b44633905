// Stand-in for a SQL Server command: takes T-SQL as LINQ to SQL writes it, runs it on SQLite.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
	public class SqlServerCommand : DbCommand
	{
		readonly SqlParameterCollection parameters = new SqlCommand().Parameters;

		public override string CommandText { get; set; }

		/// <summary>
		/// The timeout is stored but never passed to SQLite, and it starts at 0, unlike SqlCommand,
		/// which defaults to 30 seconds and stops a command that runs longer.
		/// </summary>
		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection { get; set; }

		protected override DbTransaction DbTransaction { get; set; }

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		protected override DbParameter CreateDbParameter()
		{
			return new SqlParameter();
		}

		/// <summary>
		/// Cancel does nothing here, unlike SqlCommand, which asks the server to stop the running
		/// command.
		/// </summary>
		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		public override int ExecuteNonQuery()
		{
			if (Exec.IsMatch(CommandText))
				return ExecuteProcedure();
			using (SqliteCommand command = ToSqlite(CommandText))
				return command.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand command = ToSqlite(CommandText))
				return command.ExecuteScalar();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ToSqlite(CommandText).ExecuteReader(behavior);
		}

		#region T-SQL to SQLite

		static readonly Regex Exec = new Regex(@"^\s*EXEC\s+(?:@RETURN_VALUE\s*=\s*)?(?<name>[\[\]\w.]+)(?<args>.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		static readonly Regex ExecArgument = new Regex(@"@(?<name>\w+)\s*=\s*(?<value>@\w+)(?<output>\s+OUTPUT)?", RegexOptions.IgnoreCase);
		static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s*\((?<n>[^)]+)\)\s*", RegexOptions.IgnoreCase);
		static readonly Regex Convert = new Regex(@"\bCONVERT\s*\(\s*(?<type>\w+)(?:\s*\([^)]*\))?\s*,", RegexOptions.IgnoreCase);

		// A stored procedure is served by a view of the same name: each OUTPUT parameter takes the value of
		// the view's column named like it, and the procedure returns 0.
		int ExecuteProcedure()
		{
			Match exec = Exec.Match(CommandText);
			using (SqliteCommand command = ToSqlite("SELECT * FROM " + exec.Groups["name"].Value))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				bool hasRow = reader.Read();
				foreach (Match argument in ExecArgument.Matches(exec.Groups["args"].Value))
				{
					if (!argument.Groups["output"].Success)
						continue;
					int column = reader.GetOrdinal(argument.Groups["name"].Value);
					parameters[argument.Groups["value"].Value].Value = hasRow ? reader.GetValue(column) : DBNull.Value;
				}
			}
			if (parameters.Contains("@RETURN_VALUE"))
				parameters["@RETURN_VALUE"].Value = 0;
			return -1;
		}

		SqliteCommand ToSqlite(string sql)
		{
			SqlServerConnection connection = (SqlServerConnection)Connection;
			SqliteCommand command = connection.Inner.CreateCommand();
			command.CommandText = Rewrite(sql);
			if (Transaction != null)
				command.Transaction = ((SqlServerConnection.Transaction)Transaction).Inner;
			foreach (SqlParameter parameter in parameters)
			{
				if (parameter.Direction != ParameterDirection.Input && parameter.Direction != ParameterDirection.InputOutput)
					continue;
				object value = parameter.Value;
				if (value is char)
					value = value.ToString();
				command.Parameters.Add(new SqliteParameter(parameter.ParameterName, value ?? DBNull.Value));
			}
			return command;
		}

		/// <summary>Rewrites the T-SQL that LINQ to SQL writes into SQLite's dialect.</summary>
		public static string Rewrite(string sql)
		{
			sql = sql.Replace("[dbo].", "");
			Match top = Top.Match(sql);
			if (top.Success)
				sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups["n"].Value;
			sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
			for (Match convert = Convert.Match(sql); convert.Success; convert = Convert.Match(sql))
			{
				// CONVERT(type, expr) → CAST(expr AS affinity), expr running to the parenthesis that closes CONVERT.
				int depth = 1, end = convert.Index + convert.Length;
				for (; depth > 0; end++)
				{
					if (sql[end] == '(')
						depth++;
					else if (sql[end] == ')')
						depth--;
				}
				string expression = sql.Substring(convert.Index + convert.Length, end - 1 - convert.Index - convert.Length);
				sql = sql.Substring(0, convert.Index) + "CAST(" + expression + " AS " + Affinity(convert.Groups["type"].Value) + ")" + sql.Substring(end);
			}
			return sql;
		}

		static string Affinity(string sqlServerType)
		{
			switch (sqlServerType.ToLowerInvariant())
			{
				case "int":
				case "bigint":
				case "smallint":
				case "tinyint":
				case "bit":
					return "INTEGER";
				case "float":
				case "real":
				case "decimal":
				case "numeric":
				case "money":
					return "REAL";
				default:
					return "TEXT";
			}
		}

		#endregion
	}
}
