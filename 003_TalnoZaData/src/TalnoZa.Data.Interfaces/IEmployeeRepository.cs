using System.Collections.Generic;

using TalnoZa.Biz.Data;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{
    /// <summary>
    /// Repository interface for Employee entity.
    /// </summary>
    public interface IEmployeeRepository : IRepository<Employee>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="socialsecuritynum">The social security number.</param>
        /// <returns>Employee object.</returns>
        Employee FindByPK(string socialsecuritynum);

        /// <summary>
        /// Same parameter shape as FindQBVendors. Keep the two in step so callers can switch
        /// between them.
        /// </summary>
        IList<Employee> FindQBEmployees(bool showInactive, bool isUnLinked, string fromName, string toName);

        /// <summary>
        /// Vendors come back as Employee, so they share its social-security-number key.
        /// </summary>
        IList<Employee> FindQBVendors(bool showInactive, bool isUnLinked, string fromName, string toName);
    }
}
