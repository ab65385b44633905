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
    /// Repository class for Employee entity.
    /// </summary>
    internal class EmployeeRepository : AppRepositoryBase<Employee>, IEmployeeRepository
    {
        /// <summary>
        /// Compiled queries for time critical queries
        /// </summary>
        static private class PreparedQuery
        {
            /// <summary>
            /// Compiled once per process and shared by every context. The key is the social
            /// security number.
            /// </summary>
            internal static readonly Func<HomecareDataContext, IPrimaryKey<string>, Employee> FindByPK =
                CompiledQuery.Compile((HomecareDataContext context, IPrimaryKey<string> pk) =>
                    context.GetTable<Employee>().Where(e => e.SocialSecurityNum == pk.Key1Value).FirstOrDefault()
                );
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeRepository"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public EmployeeRepository(TalnoZa.Data.HomecareDataContext dataContext)
            : base(dataContext)
        {
        }

        /// <summary>
        /// Creates the PK.
        /// </summary>
        /// <param name="socialsecuritynum">The social security number.</param>
        /// <returns>Primary Key</returns>
        private IPrimaryKey<string> CreatePK(string socialsecuritynum)
        {
            return new PrimaryKey<string>(socialsecuritynum);
        }

        /// <summary>
        /// Finds by PK.
        /// </summary>
        /// <param name="socialsecuritynum">The social security number.</param>
        /// <returns>Employee object.</returns>
        public Employee FindByPK(string socialsecuritynum)
        {
            return FindByPK(CreatePK(socialsecuritynum));
        }

        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns>Employee object.</returns>
        public override Employee FindByPK(IPrimaryKey primaryKey)
        {
            // Only string keys are accepted, and any other key type throws
            // ArgumentOutOfRangeException.
            if (primaryKey is IPrimaryKey<string>)
            {
                IPrimaryKey<string> pk = (IPrimaryKey<string>)primaryKey;

                //Call Compiled Query
                if (this.DataContext.LoadOptions == null)
                {
                    // LINQ to SQL rejects a compiled query on a context with different
                    // LoadOptions, so the dynamic query below handles that case.
                    return PreparedQuery.FindByPK(this.DataContext, pk);
                }
                else
                {
                    return (from e in this.DataContext.GetTable<Employee>()
                            where e.SocialSecurityNum == pk.Key1Value
                            select e).FirstOrDefault();
                }
            }
            else
                throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Finds the employees for QuickBooks.
        /// </summary>
        /// <param name="showInactive">Whether inactive employees are included.</param>
        /// <param name="isUnLinked">Whether only unlinked employees are returned.</param>
        /// <param name="fromName">The start of the last name range.</param>
        /// <param name="toName">The end of the last name range.</param>
        /// <returns>List of employees.</returns>
        public IList<Employee> FindQBEmployees(bool showInactive, bool isUnLinked, string fromName, string toName)
        {
            // Employees and vendors share one table and are told apart only by IsVendor.
            return FindQB(false, showInactive, isUnLinked, fromName, toName);
        }

        /// <summary>
        /// Finds the vendors for QuickBooks.
        /// </summary>
        /// <param name="showInactive">Whether inactive vendors are included.</param>
        /// <param name="isUnLinked">Whether only unlinked vendors are returned.</param>
        /// <param name="fromName">The start of the last name range.</param>
        /// <param name="toName">The end of the last name range.</param>
        /// <returns>List of vendors.</returns>
        public IList<Employee> FindQBVendors(bool showInactive, bool isUnLinked, string fromName, string toName)
        {
            return FindQB(true, showInactive, isUnLinked, fromName, toName);
        }

        /// <summary>
        /// Shared filter for employees and vendors. It returns only rows whose IsVendor equals
        /// isVendor.
        /// </summary>
        private IList<Employee> FindQB(bool isVendor, bool showInactive, bool isUnLinked, string fromName, string toName)
        {
            // Without showInactive, only rows with Status 65 are kept. With isUnLinked, only rows
            // whose QuickBooksID is null or shorter than 8 characters are kept. The last-name
            // range is inclusive and ignores case, and it applies only when both bounds are
            // non-empty. Both empty means no name filter; only one given matches no row. For
            // example, "Smith" to "Smith" keeps "SMITH" and "smith" but not "Smithers".
            IList<Employee> lEmployeeList = (from t in this.DataContext.GetTable<Employee>()
                                             where t.IsVendor == isVendor &&
                                                   (((t.Status == 65) && showInactive != true || showInactive == true) &&
                                                   ((isUnLinked == true && (t.QuickBooksID == null || t.QuickBooksID.Length < 8)) || isUnLinked == false) &&
                                                   (((fromName.Length > 0 && toName.Length > 0 &&
                                                   String.Compare(t.LastName, fromName, true) >= 0 && String.Compare(t.LastName, toName, true) <= 0) ||
                                                   (fromName.Length == 0 && toName.Length == 0))
                                                   ))
                                             select t).ToList<Employee>();
            return lEmployeeList;
        }
    }
}
