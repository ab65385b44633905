/*
 * Binds the framework repository base to HomecareDataContext and makes every entity repository
 * supply its own primary-key lookup.
 */
using digitalmesh.Framework;
using digitalmesh.Framework.Data;

namespace TalnoZa.Data.Repositories {
	public abstract class AppRepositoryBase<TEntity> : RepositoryBase<HomecareDataContext, TEntity> where TEntity : class {
		
		public abstract override TEntity FindByPK(IPrimaryKey primaryKey);
		
		public AppRepositoryBase(HomecareDataContext dataContext) : base(dataContext) {
		}
	}
}
