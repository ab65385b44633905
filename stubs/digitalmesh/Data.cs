// Stand-in for digitalmesh.Framework.Data (the data-access base of the digitalmesh framework):
// only the members TalnoZa.Data calls. Contexts reach their database through the SQL Server stand-in.
using System;
using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using digitalmesh.Framework.Configuration.Data;
using SqlServer;

namespace digitalmesh.Framework.Max
{
	// HomecareDataContext.cs names this namespace in an alias and uses nothing of it.
	internal static class Namespace
	{
	}
}

namespace digitalmesh.Framework.Data
{
	/// <summary>A key value that identifies one entity.</summary>
	public interface IPrimaryKey
	{
	}

	/// <summary>A single-column key.</summary>
	public interface IPrimaryKey<T> : IPrimaryKey
	{
		T Key1Value { get; }
	}

	public class PrimaryKey<T> : IPrimaryKey<T>
	{
		public PrimaryKey(T key1Value)
		{
			Key1Value = key1Value;
		}

		public T Key1Value { get; private set; }
	}

	public interface IRepository<TEntity> where TEntity : class
	{
		TEntity FindByPK(IPrimaryKey primaryKey);
	}

	public abstract class RepositoryBase<TContext, TEntity> : IRepository<TEntity>
		where TContext : DataContext
		where TEntity : class
	{
		protected RepositoryBase(TContext dataContext)
		{
			DataContext = dataContext;
		}

		public TContext DataContext { get; private set; }

		public abstract TEntity FindByPK(IPrimaryKey primaryKey);
	}

	/// <summary>
	/// A LINQ to SQL context whose connection string is found by application name: first through the
	/// registered <see cref="DataConfiguration.Provider"/>, then in the application's config file.
	/// </summary>
	public abstract class DataContextBase : DataContext
	{
		// One mapping source for all contexts: compiled queries are bound to the mapping source they first ran on.
		static readonly MappingSource mappingSource = new AttributeMappingSource();

		protected DataContextBase(string appName)
			: base(new SqlServerConnection(FindConnectionString(appName)), mappingSource)
		{
		}

		static string FindConnectionString(string appName)
		{
			IDataConfigurationProvider provider = DataConfiguration.Provider;
			string connectionString = provider == null ? null : provider.ConnectionStrings[appName];
			if (connectionString != null)
				return connectionString;
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[appName];
			if (settings == null)
				throw new ConfigurationErrorsException("No connection string named '" + appName + "'.");
			return settings.ConnectionString;
		}
	}
}
