-- An agency's database: the lists that are synchronized with QuickBooks, and the company settings.
CREATE TABLE Clients (
	ClientID int NOT NULL PRIMARY KEY,
	LastName nvarchar(50) COLLATE NOCASE,
	Status nchar(1),
	QuickBooksID nvarchar(50)
);

CREATE TABLE Employees (
	SocialSecurityNum nvarchar(11) NOT NULL PRIMARY KEY,
	LastName nvarchar(50) COLLATE NOCASE,
	Status nchar(1),
	QuickBooksID nvarchar(50),
	IsVendor bit NOT NULL DEFAULT 0
);

CREATE TABLE Classes (
	ClassName nvarchar(50) NOT NULL PRIMARY KEY COLLATE NOCASE
);

CREATE TABLE Payroll_Item_Details (
	ItemName nvarchar(50) NOT NULL PRIMARY KEY COLLATE NOCASE,
	Status nchar(1)
);

CREATE TABLE Services (
	ServiceCode int NOT NULL PRIMARY KEY,
	ItemTypeID int NOT NULL,
	Status nchar(1),
	Description nvarchar(100) COLLATE NOCASE
);

CREATE TABLE Client_Types (
	ClientTypeID int NOT NULL PRIMARY KEY,
	Description nvarchar(50) COLLATE NOCASE
);

CREATE TABLE Admin_Options (
	CompanyName nvarchar(100) NOT NULL PRIMARY KEY COLLATE NOCASE,
	Address nvarchar(200),
	Phone nvarchar(30),
	FederalTaxID nvarchar(20)
);

-- Version of the database; read by the stored procedure dbo.usp_AgencyVersion(@curVersion bigint OUTPUT).
CREATE TABLE DB_Version (
	Version bigint NOT NULL
);
CREATE VIEW usp_AgencyVersion AS SELECT MAX(Version) AS curVersion FROM DB_Version;
