/*
 * Maps tables of the agency data for LINQ to SQL: each class names its table in its Table
 * attribute, and each [Column] property, given no Name, maps the column of the same name, with
 * IsPrimaryKey marking the key. AgencyDetail holds what is needed to reach an agency's own
 * database (server, database name, account and password), and the other classes map the tables
 * read from such a database. Nullable char properties let a NULL status column read as null.
 */
using System;
using System.Data.Linq.Mapping;

namespace TalnoZa.Biz.Data
{
	/// <summary>An agency and where its database is (master database).</summary>
	[Table(Name="dbo.Agency_Details")]
	public class AgencyDetail
	{
		/// <summary>
		/// The Guid is the row key; the agency's own identifier is the separate string AgencyID.
		/// </summary>
		[Column(IsPrimaryKey=true)]
		public Guid AgencyDetailsID { get; set; }

		[Column]
		public string AgencyID { get; set; }

		[Column]
		public string ServerNameIPAddress { get; set; }

		[Column]
		public string DatabaseName { get; set; }

		[Column]
		public string UserAccount { get; set; }

		/// <summary>RC4-encrypted.</summary>
		[Column]
		public string UserPassword { get; set; }
	}

	[Table(Name="dbo.Clients")]
	public class Client
	{
		[Column(IsPrimaryKey=true)]
		public int ClientID { get; set; }

		[Column]
		public string LastName { get; set; }

		/// <summary>'A' when active.</summary>
		[Column]
		public char? Status { get; set; }

		[Column]
		public string QuickBooksID { get; set; }
	}

	[Table(Name="dbo.Employees")]
	public class Employee
	{
		/// <summary>
		/// Employees are keyed by this string, not by a numeric identifier.
		/// </summary>
		[Column(IsPrimaryKey=true)]
		public string SocialSecurityNum { get; set; }

		[Column]
		public string LastName { get; set; }

		/// <summary>'A' when active.</summary>
		[Column]
		public char? Status { get; set; }

		[Column]
		public string QuickBooksID { get; set; }

		/// <summary>Paid as a vendor in QuickBooks rather than through payroll.</summary>
		[Column]
		public bool IsVendor { get; set; }
	}

	[Table(Name="dbo.Classes")]
	public class Class
	{
		[Column(IsPrimaryKey=true)]
		public string ClassName { get; set; }
	}

	[Table(Name="dbo.Payroll_Item_Details")]
	public class PayrollItem
	{
		[Column(IsPrimaryKey=true)]
		public string ItemName { get; set; }

		/// <summary>
		/// The lowercase property name is also the column name LINQ to SQL uses here.
		/// </summary>
		[Column]
		public char? status { get; set; }
	}

	[Table(Name="dbo.Services")]
	public class Service
	{
		[Column(IsPrimaryKey=true)]
		public int ServiceCode { get; set; }

		[Column]
		public int ItemTypeID { get; set; }

		[Column]
		public char? Status { get; set; }

		[Column]
		public string Description { get; set; }
	}

	[Table(Name="dbo.Client_Types")]
	public class ClientType
	{
		[Column(IsPrimaryKey=true)]
		public int ClientTypeID { get; set; }

		[Column]
		public string Description { get; set; }
	}

	/// <summary>The agency's company settings.</summary>
	[Table(Name="dbo.Admin_Options")]
	public class Admin_Option
	{
		/// <summary>
		/// The company name serves as the key of the settings row.
		/// </summary>
		[Column(IsPrimaryKey=true)]
		public string CompanyName { get; set; }

		[Column]
		public string Address { get; set; }

		[Column]
		public string Phone { get; set; }

		[Column]
		public string FederalTaxID { get; set; }
	}
}
