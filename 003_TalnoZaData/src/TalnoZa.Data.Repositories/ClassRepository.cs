/*
 * Reads class rows keyed by class name, either as a full list or as a single row by key. The
 * string overload builds a primary key and defers to the override, which uses a dynamic query when
 * load options are set and a precompiled query otherwise.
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
	internal class ClassRepository : AppRepositoryBase<Class>, IClassRepository
	{
		/// <summary>
		/// Loads the whole table into memory with no filter or ordering.
		/// </summary>
		public IList<Class> FindQBClassList()
		{
			return DataContext.GetTable<Class>().ToList<Class>();
		}

		public ClassRepository(HomecareDataContext dataContext) : base(dataContext) {
		}
		
		
		private IPrimaryKey<string> CreatePK(String classname) {
			return new PrimaryKey<String>(classname);
		}
		
		public Class FindByPK(String classname) {
			return FindByPK(this.CreatePK(classname));
		}
		
		public override Class FindByPK(IPrimaryKey primaryKey) {
			var pk = primaryKey as IPrimaryKey<String>;
			
			// Keys whose type is not string, as well as a null key, end up here.
			if(pk == null)
				throw new ArgumentOutOfRangeException();
			
			// Are we using a Compiled Query or Dynamic Query?
			if(DataContext.LoadOptions != null)
				return DataContext
					.GetTable<Class>()
					.Where(c => c.ClassName == pk.Key1Value)
					.FirstOrDefault();
			
			// Returns null when no class name matches, because FirstOrDefault is used.
			return PreparedQuery.FindByPK(DataContext, pk);
		}
		
		private static class PreparedQuery {
			internal static readonly Func<HomecareDataContext, IPrimaryKey<String>, Class> FindByPK =
				CompiledQuery.Compile((HomecareDataContext context, IPrimaryKey<String> pk) =>
					context.GetTable<Class>().FirstOrDefault(c => c.ClassName == pk.Key1Value));
		}
	}
}
