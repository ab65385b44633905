namespace TalnoZa.Data.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Linq;
	using digitalmesh.Framework.Data;
	using TalnoZa.Biz.Data;
	using TalnoZa.Data.Interfaces;
	using TalnoZa.Data.Repositories;

	/// <summary>
	/// Repository for Service rows keyed by ServiceCode. FindByPK uses the static compiled query
	/// only when the context has no LoadOptions, because a compiled query is bound to the load
	/// options it first ran with. Otherwise it runs the same predicate as a normal query, so both
	/// branches must change together.
	/// </summary>
	internal class ServicesRepository : AppRepositoryBase<Service>, IServicesRepository
	{	
		#region Public Class Functions

		/// <summary>
		/// Finds all services.
		/// </summary>
		/// <param name="itemTypeID">The item type ID.</param>
		/// <param name="status">The status.</param>
		/// <returns></returns>
		public List<Service> FindAllServices( int itemTypeID, char? status )
		{
			// ItemTypeID is always matched, while a null status matches every status. The list is
			// ordered by Description and is empty, not null, when nothing matches.
			List<Service> services = DataContext.GetTable<Service>().Where( s => s.ItemTypeID == itemTypeID && (status == null || s.Status == status) ).OrderBy( p => p.Description ).ToList( );
			return services;
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ServicesRepository"/> class.
		/// </summary>
		/// <param name="dataContext">The data context.</param>
		public ServicesRepository( HomecareDataContext dataContext )
			: base( dataContext )
		{
		}
		#endregion
		#region Protected Member Functions

		/// <summary>
		/// Creates PK using the specified value
		/// </summary>
		/// <param name="servicecode">The Service code.</param>
		/// <returns></returns>
		private IPrimaryKey<Int32> CreatePK( Int32 servicecode )
		{
			return new PrimaryKey<Int32>( servicecode );
		}
		#endregion

		#region Public Member Functions

		/// <summary>
		/// Finds by PK using the specified primary key
		/// </summary>
		/// <param name="servicecode">The Service code.</param>
		/// <returns></returns>
		public Service FindByPK( Int32 servicecode )
		{
			// Goes through the IPrimaryKey overload. Returns null when no service has this code.
			return this.FindByPK( CreatePK( servicecode ) );
		}

		/// <summary>
		/// Finds the by PK.
		/// </summary>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns></returns>
		public override Service FindByPK( IPrimaryKey primaryKey )
		{
			// Check PK
			if ( !(primaryKey is IPrimaryKey<Int32>) )
			{
				// Thrown for null or a non-Int32 key, because "is" is false in both cases.
				throw new ArgumentOutOfRangeException( );
			}
			// Get Pk strong type
			IPrimaryKey<Int32> pk = ( IPrimaryKey<Int32> )primaryKey;
			// Making the use of precompiled queries
			if ( DataContext.LoadOptions == null )
			{
				// Use prepared query
				return PreparedQuery.FindByPK( DataContext, pk );
			}
			else
			{
				// Usual query here
				return DataContext.GetTable<Service>( ).Where( s => s.ServiceCode == pk.Key1Value ).FirstOrDefault( );
			}
		}
		#endregion

		#region Private Class :: PreparedQuery

		/// <summary>
		/// Precompiled Queries.
		/// </summary>
		static class PreparedQuery
		{

			#region Data Members
			/// <summary>
			/// Find By PK
			/// </summary>
			public static readonly Func<HomecareDataContext, IPrimaryKey<Int32>, Service> FindByPK =
			CompiledQuery.Compile( ( HomecareDataContext context, IPrimaryKey<Int32> pk ) =>
				context.GetTable<Service>( ).Where( s => s.ServiceCode == pk.Key1Value ).FirstOrDefault( )
			);
			#endregion
		}
		#endregion
	}
}
