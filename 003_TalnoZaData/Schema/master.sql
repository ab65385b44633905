-- Master database: the agencies and where their databases are.
CREATE TABLE Agency_Details (
	AgencyDetailsID uniqueidentifier NOT NULL PRIMARY KEY,
	AgencyID nvarchar(50) NOT NULL COLLATE NOCASE,
	ServerNameIPAddress nvarchar(100),
	DatabaseName nvarchar(100),
	UserAccount nvarchar(50),
	UserPassword nvarchar(50)
);

-- Version of the database; read by the stored procedure dbo.usp_AgencyVersion(@curVersion bigint OUTPUT).
CREATE TABLE DB_Version (
	Version bigint NOT NULL
);
CREATE VIEW usp_AgencyVersion AS SELECT MAX(Version) AS curVersion FROM DB_Version;
