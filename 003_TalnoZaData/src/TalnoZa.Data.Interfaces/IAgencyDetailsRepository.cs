using System.Collections.Generic;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{

    /// <summary>
    /// Repository interface for Agency_Details entity.
    /// </summary>
    public interface IAgencyDetailsRepository : IRepository<Biz.Data.AgencyDetail>
    {
        /// <summary>
        /// Returns a concrete List, so callers get a mutable list type. Element order is set by the
        /// implementation.
        /// </summary>
        List<Biz.Data.AgencyDetail> GetAgencyDetails();
        /// <summary>
        /// Nullable result: callers must handle null rather than assume a version exists.
        /// </summary>
        long? GetAgencyVersion();

        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="agencydetailsID">The agency details id.</param>
        /// <returns>Agency Detail object.</returns>
        Biz.Data.AgencyDetail FindByPK(System.Guid agencydetailsID);

    }
}
