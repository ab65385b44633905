using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{
    /// <summary>
    /// Repository interface for Admin_Option entity.
    /// </summary>
    public interface IAdminOptionsRepository : IRepository<Biz.Data.Admin_Option>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="companyname">The company name.</param>
        /// <returns>Admin Option object.</returns>
        Biz.Data.Admin_Option FindByPK(string companyname);
    }
}
