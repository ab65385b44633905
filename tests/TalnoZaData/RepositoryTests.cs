/*
 * Checks the TalnoZa repositories against the rows the Databases fixture seeds. xUnit builds one
 * Databases for the whole class and passes it to the constructor, and each test opens a
 * RepositoryManager named "master" or "agency1" and disposes it when done. Name lists are sorted
 * before comparing, so they don't depend on query order.
 */
using System;
using System.Linq;
using digitalmesh.Framework.Data;
using TalnoZa;
using TalnoZa.Data.Repositories;
using Xunit;

namespace Tests.TalnoZaData
{
	public class RepositoryTests : IClassFixture<Databases>
	{
		readonly Databases databases;

		public RepositoryTests(Databases databases)
		{
			this.databases = databases;
		}

		/// <summary>
		/// Sorts with the default culture-aware string order, so "baker" falls between "Adams" and
		/// "Clark" instead of after every capitalised name.
		/// </summary>
		static string[] Names<T>(System.Collections.Generic.IEnumerable<T> items, Func<T, string> name)
		{
			return items.Select(name).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void D1_ConnectionStringsNameTheMasterAndEachAgencyWithItsPasswordDecrypted()
		{
			Assert.Equal("Data Source=localhost;database=Master;User=sa;Password=", databases.Provider.ConnectionStrings["master"]);
			// The agency1 string is built from the AgencyDetail row Databases inserted, with its
			// stored password decrypted back to plain text.
			Assert.Equal("Data Source=localhost;database=AgencyOne;User=sync;Password=pa55word", databases.Provider.ConnectionStrings["agency1"]);
		}

		[Fact]
		public void D2_Rc4EncryptsAndTheSameCallDecrypts()
		{
			string encrypted = "Homecare 2009".ToRC4String("key");
			Assert.NotEqual("Homecare 2009", encrypted);
			// A different key must give a different result, and the next line shows that applying
			// the same key twice restores the text.
			Assert.NotEqual(encrypted, "Homecare 2009".ToRC4String("other key"));
			Assert.Equal("Homecare 2009", encrypted.ToRC4String("key"));
		}

		[Fact]
		public void D3_AgencyDetailsAndVersions()
		{
			using (RepositoryManager master = new RepositoryManager("master"))
			{
				Assert.Equal("Agency1", master.AgencyDetailses.GetAgencyDetails().Single().AgencyID);
				Assert.Equal("AgencyOne", master.AgencyDetailses.FindByPK(Databases.AgencyKey).DatabaseName);
				// An unknown key returns null instead of throwing.
				Assert.Null(master.AgencyDetailses.FindByPK(Guid.NewGuid()));
				Assert.Equal(3L, master.AgencyDetailses.GetAgencyVersion());
			}
			// The agency database reports its own version, seeded by agency-rows.sql, not the
			// master's.
			using (RepositoryManager agency = new RepositoryManager("agency1"))
				Assert.Equal(9L, agency.AgencyDetailses.GetAgencyVersion());
		}

		[Fact]
		public void D4_ClientsForQuickBooks()
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
			{
				// With inactive and linked clients both hidden, Clark (inactive) and baker
				// (linked) drop out, leaving Adams, Dunn and Young.
				Assert.Equal(new[] { "Adams", "Dunn", "Young" }, Names(agency.Clients.FindQBClients(false, true, "A", "Z"), c => c.LastName));
				Assert.Equal("baker", agency.Clients.FindByPK(2).LastName);
			}
		}

		[Theory]
		[InlineData(true, false, "", "", "Adams,baker,Clark,Dunn,Young")]   // both ends empty: every name
		[InlineData(false, false, "", "", "Adams,baker,Dunn,Young")]        // inactive left out
		[InlineData(true, true, "", "", "Adams,Clark,Dunn,Young")]          // linked (8 or more) left out, no id is unlinked
		[InlineData(true, false, "B", "c", "baker")]                        // range ends compare without case
		[InlineData(true, false, "A", "", "")]                              // one end only: nothing
		public void D4_FindQBClientsFilters(bool showInactive, bool isUnLinked, string fromName, string toName, string expected)
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
				Assert.Equal(expected, string.Join(",", Names(agency.Clients.FindQBClients(showInactive, isUnLinked, fromName, toName), c => c.LastName)));
		}

		[Fact]
		public void D5_EmployeesAndVendorsForQuickBooks()
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
			{
				// The active-only query returns just Evans. Allowing inactive employees adds
				// Foster and Gray, and the lowercase "h" end still takes in Gray, so the range
				// ignores case.
				Assert.Equal(new[] { "Evans" }, Names(agency.Employees.FindQBEmployees(false, false, "", ""), e => e.LastName));
				Assert.Equal(new[] { "Evans", "Foster", "Gray" }, Names(agency.Employees.FindQBEmployees(true, true, "A", "h"), e => e.LastName));
				// Grant comes back only as a vendor, not from either employee query.
				Assert.Equal(new[] { "Grant" }, Names(agency.Employees.FindQBVendors(false, true, "", ""), e => e.LastName));
				// Employees are keyed by a string.
				Assert.Equal("Foster", agency.Employees.FindByPK("222-22-2222").LastName);
			}
		}

		[Fact]
		public void D6_Lists()
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
			{
				Assert.Equal(new[] { "North", "South" }, Names(agency.Classes.FindQBClassList(), c => c.ClassName));
				Assert.Equal("South", agency.Classes.FindByPK("South").ClassName);
				// A status character filters by that status, while null returns every item;
				// Overtime's status is 'I'.
				Assert.Equal(new[] { "Hourly" }, Names(agency.PayrollItems.FindAllPayrollItems('A'), p => p.ItemName));
				Assert.Equal(new[] { "Hourly", "Overtime" }, Names(agency.PayrollItems.FindAllPayrollItems(null), p => p.ItemName));
				Assert.Equal('I', agency.PayrollItems.FindPayrollByName("Overtime").status);
				Assert.Equal("Hourly", agency.PayrollItems.FindByPK("Hourly").ItemName);
				// This result is not passed through Names, so the assertion also fixes the order
				// FindAllServices returns.
				Assert.Equal(new[] { "Companion", "Personal care" }, agency.Serviceses.FindAllServices(1, null).Select(s => s.Description));
				Assert.Equal(new[] { "Personal care" }, agency.Serviceses.FindAllServices(1, 'A').Select(s => s.Description));
				Assert.Equal("Mileage", agency.Serviceses.FindByPK(20).Description);
				Assert.Equal(new[] { "Medicaid", "Private pay" }, Names(agency.ClientTypes.FindAllClientTypes(), t => t.Description));
				Assert.Equal("Medicaid", agency.ClientTypes.FindByPK(2).Description);
			}
		}

		[Fact]
		public void D7_AdminOptionsByCompanyName()
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
			{
				// Admin options are keyed by company name, and an unknown name gives null.
				Assert.Equal("Sunrise Homecare", agency.AdminOptionses.FindByPK("Sunrise Homecare").CompanyName);
				Assert.Null(agency.AdminOptionses.FindByPK("Nobody"));
			}
		}

		[Fact]
		public void FindByPKOfTheWrongKeyTypeThrows()
		{
			using (RepositoryManager agency = new RepositoryManager("agency1"))
			{
				// Clients and services are found by int keys and employees by string keys, as
				// above; a PrimaryKey of any other type is rejected with
				// ArgumentOutOfRangeException.
				Assert.Throws<ArgumentOutOfRangeException>(() => agency.Clients.FindByPK(new PrimaryKey<string>("1")));
				Assert.Throws<ArgumentOutOfRangeException>(() => agency.Employees.FindByPK(new PrimaryKey<int>(1)));
				Assert.Throws<ArgumentOutOfRangeException>(() => agency.Serviceses.FindByPK(new PrimaryKey<Guid>(Guid.Empty)));
			}
		}
	}
}
