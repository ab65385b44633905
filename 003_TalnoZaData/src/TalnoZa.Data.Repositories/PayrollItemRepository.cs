/*
 * Reads payroll item rows by item name, by optional status, or by primary key. The key lookup
 * follows the same pattern as the other repositories: a string key is wrapped, then either a
 * dynamic query or a compiled one runs, depending on whether the context has load options.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Collections.Generic;
using TalnoZa.Biz.Data;
using TalnoZa.Data.Repositories;
using digitalmesh.Framework;
using digitalmesh.Framework.Data;

using TalnoZa.Data.Interfaces;



namespace TalnoZa.Data.Repositories
{
	internal class PayrollItemRepository : AppRepositoryBase<PayrollItem>, IPayrollItemRepository
	{
		public PayrollItem FindPayrollByName(string itemName)
		{
			// This lookup skips the primary-key path entirely and returns null when no item has
			// that name.
			return DataContext.GetTable<PayrollItem>().FirstOrDefault(s => s.ItemName == itemName);
		}

        public IList<PayrollItem> FindAllPayrollItems(char? status)
	    
		{
            // A null status matches every row. A value such as 'X' keeps only the rows whose
            // status equals 'X'.
            return DataContext.GetTable<PayrollItem>().Where(s => (status == null || s.status == status)).ToList();
	    }

		public PayrollItemRepository(HomecareDataContext dataContext) : base(dataContext) {
		}
		
		
		private IPrimaryKey<string> CreatePK(String itemname) {
			return new PrimaryKey<String>(itemname);
		}
		
		public PayrollItem FindByPK(String itemname) {
			return FindByPK(this.CreatePK(itemname));
		}
		
		public override PayrollItem FindByPK(IPrimaryKey primaryKey) {
			var pk = primaryKey as IPrimaryKey<String>;
			
			// Rejects keys that are not string-typed and null keys.
			if(pk == null)
				throw new ArgumentOutOfRangeException();
			
			// Are we using a Compiled Query or Dynamic Query?
			if(DataContext.LoadOptions != null)
				return DataContext
					.GetTable<PayrollItem>()
					.Where(p => p.ItemName == pk.Key1Value)
					.FirstOrDefault();
			
			return PreparedQuery.FindByPK(DataContext, pk);
		}
		
		private static class PreparedQuery {
			internal static readonly Func<HomecareDataContext, IPrimaryKey<String>, PayrollItem> FindByPK =
				CompiledQuery.Compile((HomecareDataContext context, IPrimaryKey<String> pk) =>
					context.GetTable<PayrollItem>().FirstOrDefault(p => p.ItemName == pk.Key1Value));
		}
	}
}
