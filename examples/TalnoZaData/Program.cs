// Example host of TalnoZa.Data: creates the master and an agency database from the schema that ships
// with TalnoZa.Data, with a few rows, then runs the repositories and prints what they return.
using System;
using System.IO;
using System.Linq;
using digitalmesh.Framework.Configuration.Data;
using TalnoZa;
using TalnoZa.Biz.Data;
using TalnoZa.Data;
using TalnoZa.Data.Configuration.Data;
using TalnoZa.Data.Repositories;

static class Program
{
	static void Main()
	{
		// The schema scripts are read from a Schema folder beside the running executable, so they
		// must be copied to the output directory with it.
		string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
		// Both database files are deleted first so each run starts from new databases; File.Delete
		// does nothing for a file that is not there, but throws if its folder is missing.
		File.Delete(SqlServer.SqlServerConnection.DatabaseFile("Master"));
		File.Delete(SqlServer.SqlServerConnection.DatabaseFile("Agency1"));

		using (HomecareDataContext master = new HomecareDataContext("master"))
		{
			// The whole master script runs as one command before any row is inserted, so its
			// tables exist by the time the inserts below are submitted.
			master.ExecuteCommand(File.ReadAllText(Path.Combine(schema, "master.sql")));
			master.ExecuteCommand("INSERT INTO DB_Version (Version) VALUES (1), (7)");
			// The one agency row names the database that the agency block below creates, and its
			// password is stored as the output of ToRC4String rather than as typed.
			master.GetTable<AgencyDetail>().InsertOnSubmit(new AgencyDetail {
				AgencyDetailsID = Guid.NewGuid(), AgencyID = "Agency1", ServerNameIPAddress = "localhost",
				DatabaseName = "Agency1", UserAccount = "qbsync", UserPassword = "s3cret".ToRC4String("") });
			// Nothing reaches the database until SubmitChanges; the context is disposed at the end
			// of the block, so the rows must be submitted inside it.
			master.SubmitChanges();
		}

		// ToRC4String is applied twice with the same key, so the printed text shows whether the
		// second call gives back the input.
		Console.WriteLine("D2 RC4: \"s3cret\" encrypts to {0} chars, decrypts to \"{1}\"",
			"s3cret".ToRC4String("").Length, "s3cret".ToRC4String("").ToRC4String(""));

		CustomDataConfigurationProvider provider = new CustomDataConfigurationProvider();
		DataConfiguration.Provider = provider;
		Console.WriteLine("D1 connection strings:");
		foreach (string name in provider.ConnectionStrings.Names)
			Console.WriteLine("   {0} = {1}", name, provider.ConnectionStrings[name]);

		using (HomecareDataContext agency = new HomecareDataContext("agency1"))
		{
			// The agency schema runs against its own database, apart from master, and before any
			// of its rows are inserted.
			agency.ExecuteCommand(File.ReadAllText(Path.Combine(schema, "agency.sql")));
			agency.ExecuteCommand("INSERT INTO DB_Version (Version) VALUES (41), (42)");
			// The clients mix active and inactive status, empty and filled QuickBooks ids and a
			// lowercase last name, so the finder calls below, with their different flags and
			// letter ranges, give lists that can be told apart.
			agency.GetTable<Client>().InsertAllOnSubmit(new[] {
				new Client { ClientID = 1, LastName = "Adams", Status = 'A', QuickBooksID = "" },
				new Client { ClientID = 2, LastName = "baker", Status = 'A', QuickBooksID = "80000001-1234" },
				new Client { ClientID = 3, LastName = "Clark", Status = 'I', QuickBooksID = "" },
				new Client { ClientID = 4, LastName = "Young", Status = 'A', QuickBooksID = "12" } });
			// Only the third employee is marked as a vendor and one employee is inactive, so the
			// employee and vendor lists printed below can differ.
			agency.GetTable<Employee>().InsertAllOnSubmit(new[] {
				new Employee { SocialSecurityNum = "111-11-1111", LastName = "Evans", Status = 'A', QuickBooksID = "" },
				new Employee { SocialSecurityNum = "222-22-2222", LastName = "Foster", Status = 'I', QuickBooksID = "" },
				new Employee { SocialSecurityNum = "333-33-3333", LastName = "Grant", Status = 'A', QuickBooksID = "", IsVendor = true } });
			agency.GetTable<Class>().InsertAllOnSubmit(new[] { new Class { ClassName = "North" }, new Class { ClassName = "South" } });
			agency.GetTable<PayrollItem>().InsertAllOnSubmit(new[] {
				new PayrollItem { ItemName = "Hourly", status = 'A' }, new PayrollItem { ItemName = "Overtime", status = 'I' } });
			// Two services share item type 1, one active and one inactive, and a third has type 2,
			// so filtering first by type and then also by status narrows the list step by step.
			agency.GetTable<Service>().InsertAllOnSubmit(new[] {
				new Service { ServiceCode = 10, ItemTypeID = 1, Status = 'A', Description = "Personal care" },
				new Service { ServiceCode = 11, ItemTypeID = 1, Status = 'I', Description = "Companion" },
				new Service { ServiceCode = 20, ItemTypeID = 2, Status = 'A', Description = "Mileage" } });
			agency.GetTable<ClientType>().InsertAllOnSubmit(new[] {
				new ClientType { ClientTypeID = 1, Description = "Private pay" }, new ClientType { ClientTypeID = 2, Description = "Medicaid" } });
			// The single admin options row is looked up again at the end by its company name.
			agency.GetTable<Admin_Option>().InsertOnSubmit(new Admin_Option { CompanyName = "Sunrise Homecare", Address = "1 Main St", Phone = "555-0100", FederalTaxID = "12-3456789" });
			agency.SubmitChanges();
		}

		using (RepositoryManager master = new RepositoryManager("master"))
		{
			// Single throws unless exactly one agency row is returned; the master database holds
			// one here because its file was deleted and a single row inserted above.
			AgencyDetail agency = master.AgencyDetailses.GetAgencyDetails().Single();
			// The same row is found a second time through FindByPK with the key generated for it
			// at insert.
			Console.WriteLine("D3 agencies: {0} in {1}; by key: {2}; master version {3}", agency.AgencyID, agency.DatabaseName,
				master.AgencyDetailses.FindByPK(agency.AgencyDetailsID).AgencyID, master.AgencyDetailses.GetAgencyVersion());
		}

		using (RepositoryManager agency = new RepositoryManager("agency1"))
		{
			// The same version call as on master, now on the agency database, whose DB_Version got
			// different numbers.
			Console.WriteLine("D3 agency database version {0}", agency.AgencyDetailses.GetAgencyVersion());
			Console.WriteLine("D4 active unlinked clients A-Z: {0}", Names(agency.Clients.FindQBClients(false, true, "A", "Z").Select(c => c.LastName)));
			Console.WriteLine("D4 all clients: {0}; client 2: {1}", Names(agency.Clients.FindQBClients(true, false, "", "").Select(c => c.LastName)),
				agency.Clients.FindByPK(2).LastName);
			Console.WriteLine("D5 employees: {0}; vendors: {1}; 222-22-2222: {2}",
				Names(agency.Employees.FindQBEmployees(true, false, "", "").Select(e => e.LastName)),
				Names(agency.Employees.FindQBVendors(false, true, "", "").Select(e => e.LastName)),
				agency.Employees.FindByPK("222-22-2222").LastName);
			Console.WriteLine("D6 classes: {0}; South: {1}", Names(agency.Classes.FindQBClassList().Select(c => c.ClassName)), agency.Classes.FindByPK("South").ClassName);
			// The payroll finder gets 'A' and then null as its status, so the two printed lists
			// can be compared.
			Console.WriteLine("D6 active payroll items: {0}; all: {1}; by name: {2}; by key: {3}",
				Names(agency.PayrollItems.FindAllPayrollItems('A').Select(p => p.ItemName)),
				Names(agency.PayrollItems.FindAllPayrollItems(null).Select(p => p.ItemName)),
				agency.PayrollItems.FindPayrollByName("Overtime").ItemName, agency.PayrollItems.FindByPK("Hourly").ItemName);
			Console.WriteLine("D6 services of type 1: {0}; active: {1}; 20: {2}",
				Names(agency.Serviceses.FindAllServices(1, null).Select(s => s.Description)),
				Names(agency.Serviceses.FindAllServices(1, 'A').Select(s => s.Description)), agency.Serviceses.FindByPK(20).Description);
			Console.WriteLine("D6 client types: {0}; 2: {1}", Names(agency.ClientTypes.FindAllClientTypes().Select(t => t.Description)),
				agency.ClientTypes.FindByPK(2).Description);
			// FindByPK takes the company name, the value this row was inserted with.
			Admin_Option options = agency.AdminOptionses.FindByPK("Sunrise Homecare");
			Console.WriteLine("D7 admin options of {0}: {1}, {2}, tax id {3}", options.CompanyName, options.Address, options.Phone, options.FederalTaxID);
		}
	}

	static string Names(System.Collections.Generic.IEnumerable<string> names)
	{
		// An empty sequence gives an empty string.
		return string.Join(", ", names);
	}
}
