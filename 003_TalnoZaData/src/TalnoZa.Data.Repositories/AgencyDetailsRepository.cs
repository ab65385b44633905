/*
 * Reads agency detail rows through HomecareDataContext: one row by Guid key, all rows, or a
 * version number from a stored procedure. The Guid overload wraps the id in a primary key and
 * hands it to the override, which runs a dynamic LINQ query when the context has load options set
 * and the compiled query otherwise.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Collections.Generic;
using TalnoZa.Biz.Data;
using TalnoZa.Data.Repositories;
using digitalmesh.Framework;
using digitalmesh.Framework.Data;

using TalnoZa.Data.Interfaces;



namespace TalnoZa.Data.Repositories
{
	internal class AgencyDetailsRepository : AppRepositoryBase<AgencyDetail>, IAgencyDetailsRepository
	{
		public AgencyDetailsRepository(HomecareDataContext dataContext) : base(dataContext) {
		}
		
		
		private IPrimaryKey<Guid> CreatePK(Guid agencydetailsID) {
			return new PrimaryKey<Guid>(agencydetailsID);
		}
		
		public AgencyDetail FindByPK(Guid agencydetailsID) {
			return FindByPK(this.CreatePK(agencydetailsID));
		}
		
		public override AgencyDetail FindByPK(IPrimaryKey primaryKey) {
			var pk = primaryKey as IPrimaryKey<Guid>;
			
			// Any key that is not Guid-typed, or a null key, fails the cast and is rejected here.
			if(pk == null)
				throw new ArgumentOutOfRangeException();
			
			// Are we using a Compiled Query or Dynamic Query?
			if(DataContext.LoadOptions != null)
				return DataContext
					.GetTable<AgencyDetail>()
					.Where(a => a.AgencyDetailsID == pk.Key1Value)
					.FirstOrDefault();
			
			// The compiled query is built once when PreparedQuery is first used and shared by
			// every context, so each call skips query translation.
			return PreparedQuery.FindByPK(DataContext, pk);
		}
		
		public List<AgencyDetail> GetAgencyDetails()
		{
			
			return DataContext.GetTable<AgencyDetail>().ToList<AgencyDetail>();
		}
		
		public Int64? GetAgencyVersion()
		{
			// Starts as null and is overwritten with whatever the procedure returns through its
			// output parameter.
			Int64? version = null;

			DataContext.GetAgencyVersion(ref version);
			return version;
		}
		
		private static class PreparedQuery {
			internal static readonly Func<HomecareDataContext, IPrimaryKey<Guid>, AgencyDetail> FindByPK =
				CompiledQuery.Compile((HomecareDataContext context, IPrimaryKey<Guid> pk) =>
					context.GetTable<AgencyDetail>().FirstOrDefault(a => a.AgencyDetailsID == pk.Key1Value));
		}
	}
}
