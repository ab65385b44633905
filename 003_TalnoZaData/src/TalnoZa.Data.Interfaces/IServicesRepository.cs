using System.Collections.Generic;
using System.Data.Linq;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{
    /// <summary>
    /// Repository interface for Service entity.
    /// </summary>
    public interface IServicesRepository : IRepository<Biz.Data.Service>
    {
        /// <summary>
        /// Get all the Service list
        /// </summary>
        /// <param name="itemTypeID">The item type id.</param>
        /// <param name="status">The status.</param>
        /// <returns>List of Service</returns>
        List<Biz.Data.Service> FindAllServices(int itemTypeID, char? status);

        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="servicecode">The service code.</param>
        /// <returns>Service object.</returns>
        Biz.Data.Service FindByPK(int servicecode);
    }
}
