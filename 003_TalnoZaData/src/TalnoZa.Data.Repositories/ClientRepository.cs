using System;
using System.Collections.Generic;
using System.Linq;
using TalnoZa.Biz.Data;
using digitalmesh.Framework.Data;

using TalnoZa.Data.Interfaces;
using System.Data.Linq;

namespace TalnoZa.Data.Repositories
{
    /// <summary>
    /// Repository class for Client entity.
    /// </summary>
    internal class ClientRepository : AppRepositoryBase<Client>, IClientRepository
    {
        /// <summary>
        /// Compiled queries for time critical queries
        /// </summary>
        static private class PreparedQuery
        {
            /// <summary>
            /// Static and readonly, so it is compiled once per process and used by every context.
            /// </summary>
            internal static readonly Func<HomecareDataContext, IPrimaryKey<int>, Client> FindByPK =
                CompiledQuery.Compile((HomecareDataContext context, IPrimaryKey<int> pk) =>
                    context.GetTable<Client>().Where(c => c.ClientID == pk.Key1Value).FirstOrDefault()
                );
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ClientRepository"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public ClientRepository(TalnoZa.Data.HomecareDataContext dataContext)
            : base(dataContext)
        {
        }

        /// <summary>
        /// Creates the PK.
        /// </summary>
        /// <param name="clientID">The client id.</param>
        /// <returns>Primary Key</returns>
        private IPrimaryKey<int> CreatePK(int clientID)
        {
            return new PrimaryKey<int>(clientID);
        }

        /// <summary>
        /// Finds by PK.
        /// </summary>
        /// <param name="clientID">The client id.</param>
        /// <returns>Client object.</returns>
        public Client FindByPK(int clientID)
        {
            return FindByPK(CreatePK(clientID));
        }

        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns>Client object.</returns>
        public override Client FindByPK(IPrimaryKey primaryKey)
        {
            // Only int keys are accepted, and any other key type throws
            // ArgumentOutOfRangeException.
            if (primaryKey is IPrimaryKey<int>)
            {
                IPrimaryKey<int> pk = (IPrimaryKey<int>)primaryKey;

                //Call Compiled Query
                if (this.DataContext.LoadOptions == null)
                {
                    // LINQ to SQL rejects a compiled query on a context with different
                    // LoadOptions, so the dynamic query below handles that case.
                    return PreparedQuery.FindByPK(this.DataContext, pk);
                }
                else
                {
                    return (from c in this.DataContext.GetTable<Client>()
                            where c.ClientID == pk.Key1Value
                            select c).FirstOrDefault();
                }
            }
            else
                throw new ArgumentOutOfRangeException();
        }


        /// <summary>
        /// Finds the clients for QuickBooks.
        /// </summary>
        /// <param name="showInactive">Whether inactive clients are included.</param>
        /// <param name="isUnLinked">Whether only unlinked clients are returned.</param>
        /// <param name="fromName">The start of the last name range.</param>
        /// <param name="toName">The end of the last name range.</param>
        /// <returns>List of clients.</returns>
        public IList<Client> FindQBClients(bool showInactive, bool isUnLinked, string fromName, string toName)
        {
            // Without showInactive, only rows with Status 65 are kept. With isUnLinked, only
            // clients whose QuickBooksID is null or shorter than 8 characters are kept. The
            // last-name range is inclusive and ignores case, and it applies only when both bounds
            // are given. Both empty means no name filter; just one given matches nothing. For
            // example, "A" to "C" keeps "Brown" but drops "Carter", since "Carter" sorts after
            // "C".
            IList<Client> lClientList = (from t in this.DataContext.GetTable<Client>()
                                         where (((t.Status == 65) && showInactive != true || showInactive == true) &&
                                               ((isUnLinked == true && (t.QuickBooksID == null || t.QuickBooksID.Length < 8)) || isUnLinked == false) &&
                                               (((fromName.Length > 0 && toName.Length > 0 &&
                                               String.Compare(t.LastName, fromName, true) >= 0 && String.Compare(t.LastName, toName, true) <= 0) ||
                                               (fromName.Length == 0 && toName.Length == 0))
                                               ))
                                         select t).ToList<Client>();
            return lClientList;

        }
    }
}
