using System.Collections.Generic;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{

    /// <summary>
    /// Repository interface for Client_Types entity.
    /// </summary>
    public interface IClientTypeRepository : IRepository<Biz.Data.ClientType>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="clienttypeID">The Clienttype id.</param>
        /// <returns>Client Type object.</returns>
        Biz.Data.ClientType FindByPK(int clienttypeID);
        /// <summary>
        /// Parameterless, so any status filter or ordering lives in the implementation, not with
        /// the caller.
        /// </summary>
        IList<Biz.Data.ClientType> FindAllClientTypes();

    }


}
