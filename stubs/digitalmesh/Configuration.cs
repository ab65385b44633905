// Stand-in for digitalmesh.Framework.Configuration.Data (connection-string configuration of the
// digitalmesh framework): only the members TalnoZa.Data and its hosts call.
using System;
using System.Collections.Generic;

namespace digitalmesh.Framework.Configuration.Data
{
	public interface IDataConfigurationProvider
	{
		ConnectionStrings ConnectionStrings { get; set; }
	}

	/// <summary>Connection strings by name; names compare without case.</summary>
	public class ConnectionStrings
	{
		readonly Dictionary<string, string> items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public void Add(string name, string connectionString)
		{
			items.Add(name, connectionString);
		}

		/// <summary>The connection string of that name, or null.</summary>
		public string this[string name]
		{
			get
			{
				string connectionString;
				return items.TryGetValue(name, out connectionString) ? connectionString : null;
			}
		}

		public ICollection<string> Names
		{
			get { return items.Keys; }
		}
	}

	/// <summary>Where the application registers its configuration provider.</summary>
	public static class DataConfiguration
	{
		public static IDataConfigurationProvider Provider { get; set; }
	}
}
