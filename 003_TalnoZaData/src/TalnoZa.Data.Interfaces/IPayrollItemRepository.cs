using System.Collections.Generic;

using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Interfaces
{

    /// <summary>
    /// Repository interface for Payroll_Item_Details entity.
    /// </summary>
    public interface IPayrollItemRepository : IRepository<Biz.Data.PayrollItem>
    {
        /// <summary>
        /// Finds the by PK.
        /// </summary>
        /// <param name="itemname">The payroll item name.</param>
        /// <returns>Payroll item object.</returns>
        Biz.Data.PayrollItem FindByPK(string itemname);
        /// <summary>
        /// Takes the same kind of string as FindByPK. Don't assume both apply the same matching
        /// rules.
        /// </summary>
        Biz.Data.PayrollItem FindPayrollByName(string itemName);
        /// <summary>
        /// status is nullable, so callers may pass null. What null selects is set by the
        /// implementation.
        /// </summary>
        IList<Biz.Data.PayrollItem> FindAllPayrollItems(char? status);
    }
}
