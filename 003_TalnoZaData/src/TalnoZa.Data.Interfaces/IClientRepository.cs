using System.Collections.Generic;

using TalnoZa.Biz.Data;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{
    /// <summary>
    /// Repository interface for Client entity.
    /// </summary>
    public interface IClientRepository : IRepository<Client>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="clientID">The client id.</param>
        /// <returns>Client object.</returns>
        Client FindByPK(int clientID);

        /// <summary>
        /// The two flags and both name bounds are passed together. Null handling for fromName and
        /// toName is left to the implementation.
        /// </summary>
        IList<Client> FindQBClients(bool showInactive, bool isUnLinked, string fromName, string toName);
    }
}
