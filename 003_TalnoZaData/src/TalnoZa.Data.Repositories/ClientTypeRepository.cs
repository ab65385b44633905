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
	/// Repository for ClientType rows keyed by an Int32 ID. FindByPK uses the cached compiled query
	/// only when the context has no LoadOptions, because a compiled query cannot run under load
	/// options different from those it first ran with. The compiled and ad-hoc queries must keep
	/// the same predicate.
	/// </summary>
	internal class ClientTypeRepository : AppRepositoryBase<ClientType>, IClientTypeRepository
	{
		#region Public Class Functions

		/// <summary>
		/// Finds all client types.
		/// </summary>
		/// <returns></returns>
		public IList<ClientType> FindAllClientTypes( )
		{
			// Reads the whole table unfiltered and unsorted, so the order is whatever the database
			// returns. An empty table gives an empty list, never null.
			IList<ClientType> clientTypes = DataContext.GetTable<ClientType>( ).ToList( );
			return clientTypes;
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ClientTypeRepository"/> class.
		/// </summary>
		/// <param name="dataContext">The data context.</param>
		public ClientTypeRepository( HomecareDataContext dataContext )
			: base( dataContext )
		{
		}
		#endregion
		#region Protected Member Functions

		/// <summary>
		/// Creates PK using the specified value
		/// </summary>
		/// <param name="clienttypeID">The Client Type ID.</param>
		/// <returns></returns>
		private IPrimaryKey<Int32> CreatePK( Int32 clienttypeID )
		{
			return new PrimaryKey<Int32>( clienttypeID );
		}
		#endregion

		#region Public Member Functions

		/// <summary>
		/// Finds by PK using the specified primary key
		/// </summary>
		/// <param name="clienttypeID">The Client Type ID.</param>
		/// <returns></returns>
		public ClientType FindByPK( Int32 clienttypeID )
		{
			// Routes through the IPrimaryKey overload. Returns null when no client type has this
			// ID.
			return this.FindByPK( CreatePK( clienttypeID ) );
		}

		/// <summary>
		/// Finds the by PK.
		/// </summary>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns></returns>
		public override ClientType FindByPK( IPrimaryKey primaryKey )
		{
			// Check PK
			if ( !(primaryKey is IPrimaryKey<Int32>) )
			{
				// Rejects null and any key that is not IPrimaryKey<Int32>, such as a string key
				// from another repository.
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
				return DataContext.GetTable<ClientType>( ).Where( c => c.ClientTypeID == pk.Key1Value ).FirstOrDefault( );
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
			public static readonly Func<HomecareDataContext, IPrimaryKey<Int32>, ClientType> FindByPK =
			CompiledQuery.Compile( ( HomecareDataContext context, IPrimaryKey<Int32> pk ) =>
				context.GetTable<ClientType>( ).Where( c => c.ClientTypeID == pk.Key1Value ).FirstOrDefault( )
			);
			#endregion
		}
		#endregion
	}
}
