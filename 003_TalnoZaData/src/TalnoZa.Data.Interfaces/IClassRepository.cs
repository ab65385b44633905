using System.Collections.Generic;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{

    /// <summary>
    /// Repository interface for Class entity.
    /// </summary>
    public interface IClassRepository : IRepository<Biz.Data.Class>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="classname">The class name.</param>
        /// <returns>Class object.</returns>
        Biz.Data.Class FindByPK(string classname);
        /// <summary>
        /// Takes no key, unlike FindByPK, so any filtering rests with the implementation.
        /// </summary>
        IList<Biz.Data.Class> FindQBClassList();
    }
}
