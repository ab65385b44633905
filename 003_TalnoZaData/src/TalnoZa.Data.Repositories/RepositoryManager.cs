using System;
using TalnoZa.Data.Interfaces;

namespace TalnoZa.Data.Repositories
{
	/// <summary>
	/// The repositories of one database, sharing one data context.
	/// </summary>
	public class RepositoryManager : IDisposable
	{
		/// <summary>
		/// Every repository handed out wraps this one context. They share its tracked entities, and
		/// one SubmitChanges writes all their changes.
		/// </summary>
		private readonly HomecareDataContext dataContext;
		
		/// <param name="appName">The name of the connection string: the master's, or a lower-cased agency id.</param>
		public RepositoryManager(string appName) {
			dataContext = new HomecareDataContext(appName);
		}
		
		/// <summary>
		/// Each access builds a new repository. All state lives in the shared context.
		/// </summary>
		public IAgencyDetailsRepository AgencyDetailses {
			get { return new AgencyDetailsRepository(dataContext); }
		}
		
		public IClientRepository Clients {
			get { return new ClientRepository(dataContext); }
		}
		
		public IEmployeeRepository Employees {
			get { return new EmployeeRepository(dataContext); }
		}
		
		public IClassRepository Classes {
			get { return new ClassRepository(dataContext); }
		}
		
		public IPayrollItemRepository PayrollItems {
			get { return new PayrollItemRepository(dataContext); }
		}
		
		public IServicesRepository Serviceses {
			get { return new ServicesRepository(dataContext); }
		}
		
		public IClientTypeRepository ClientTypes {
			get { return new ClientTypeRepository(dataContext); }
		}
		
		public IAdminOptionsRepository AdminOptionses {
			get { return new AdminOptionsRepository(dataContext); }
		}
		
		/// <summary>Writes the changes made to the entities the repositories returned.</summary>
		public void SubmitChanges() {
			// Writes pending changes from every repository of this manager at once.
			dataContext.SubmitChanges();
		}
		
		public void Dispose() {
			// After this, the context is disposed, and repositories obtained earlier can no longer
			// query.
			dataContext.Dispose();
		}
	}
}
