INSERT INTO DB_Version (Version) VALUES (8), (9);
INSERT INTO Clients (ClientID, LastName, Status, QuickBooksID) VALUES
	(1, 'Adams', 'A', ''), (2, 'baker', 'A', '80000001-1234'), (3, 'Clark', 'I', ''), (4, 'Young', 'A', '12'), (5, 'Dunn', 'A', NULL);
INSERT INTO Employees (SocialSecurityNum, LastName, Status, QuickBooksID, IsVendor) VALUES
	('111-11-1111', 'Evans', 'A', '', 0), ('222-22-2222', 'Foster', 'I', '', 0), ('333-33-3333', 'Grant', 'A', '', 1),
	('444-44-4444', 'Hill', 'A', '80000002-5678', 1), ('555-55-5555', 'Gray', 'I', NULL, 0);
INSERT INTO Classes (ClassName) VALUES ('North'), ('South');
INSERT INTO Payroll_Item_Details (ItemName, Status) VALUES ('Hourly', 'A'), ('Overtime', 'I');
INSERT INTO Services (ServiceCode, ItemTypeID, Status, Description) VALUES
	(10, 1, 'A', 'Personal care'), (11, 1, 'I', 'Companion'), (20, 2, 'A', 'Mileage');
INSERT INTO Client_Types (ClientTypeID, Description) VALUES (1, 'Private pay'), (2, 'Medicaid');
INSERT INTO Admin_Options (CompanyName, Address, Phone, FederalTaxID) VALUES ('Sunrise Homecare', '1 Main St', '555-0100', '12-3456789');
