namespace TalnoZa.Data.Repositories
{
	using System;
	using System.Data.Linq;
	using System.Linq;
	using digitalmesh.Framework.Data;
	using TalnoZa.Biz.Data;
	using TalnoZa.Data.Interfaces;

	/// <summary>
	/// Loads Admin_Option rows keyed by company name. FindByPK returns null when no row matches. A
	/// LINQ to SQL compiled query is tied to the load options it first ran with, so the cached
	/// query is used only while the context has no LoadOptions.
	/// </summary>
	internal class AdminOptionsRepository : AppRepositoryBase<Admin_Option>, IAdminOptionsRepository
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="AdminOptionsRepository"/> class.
		/// </summary>
		/// <param name="dataContext">The data context.</param>
		public AdminOptionsRepository( HomecareDataContext dataContext )
			: base( dataContext )
		{
		}
		#endregion
		#region Protected Member Functions

		/// <summary>
		/// Creates PK using the specified value
		/// </summary>
		/// <param name="companyname">The company Name.</param>
		/// <returns></returns>
		private IPrimaryKey<String> CreatePK( String companyname )
		{
			// Wraps the name as a single string key, the only key type the override accepts.
			return new PrimaryKey<String>( companyname );
		}
		#endregion

		#region Public Member Functions

		/// <summary>
		/// Finds by PK using the specified primary key
		/// </summary>
		/// <param name="companyname">The company Name.</param>
		/// <returns></returns>
		public Admin_Option FindByPK( String companyname )
		{
			// Goes through the IPrimaryKey overload so that both lookups share one query path.
			return this.FindByPK( CreatePK( companyname ) );
		}

		/// <summary>
		/// Finds the by PK.
		/// </summary>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns></returns>
		public override Admin_Option FindByPK( IPrimaryKey primaryKey )
		{
			// Check PK
			if ( !(primaryKey is IPrimaryKey<String>) )
			{
				// Any key that is not IPrimaryKey<String> is rejected here, including null, since
				// "is" is false for null.
				throw new ArgumentOutOfRangeException( );
			}
			// Get Pk strong type
			IPrimaryKey<String> pk = ( IPrimaryKey<String> )primaryKey;
			// Making the use of precompiled queries
			if ( DataContext.LoadOptions == null )
			{
				// Use prepared query
				return PreparedQuery.FindByPK( DataContext, pk );
			}
			else
			{
				// Usual query here
				return DataContext.GetTable<Admin_Option>( ).Where( a => a.CompanyName == pk.Key1Value ).FirstOrDefault( );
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
			public static readonly Func<HomecareDataContext, IPrimaryKey<String>, Admin_Option> FindByPK =
			CompiledQuery.Compile( ( HomecareDataContext context, IPrimaryKey<String> pk ) =>
				context.GetTable<Admin_Option>( ).Where( a => a.CompanyName == pk.Key1Value ).FirstOrDefault( )
			);
			#endregion
		}
		#endregion
	}
}
