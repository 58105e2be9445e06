using System;
using System.IO;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Admin.UiControllers.Models;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// A store's database exported from a head office database by the worker the export wizard
    /// (007 frmExportDb) starts, and a store database imported into a head office database by the
    /// worker the import window (frmImportDb) starts.
    /// </summary>
    [Collection("admin")]
    public class ExportStoreDatabaseTests
    {
        private readonly AdminFixture _fixture;

        public ExportStoreDatabaseTests(AdminFixture fixture)
        {
            _fixture = fixture;
        }

        private string NewDatabase(string prefix, string script)
        {
            string cs = AdminFixture.Server + "Initial Catalog=" + AdminFixture.NewDatabase(prefix) + ";";
            if (script != null) AdminFixture.RunScript(cs, File.ReadAllText(Path.Combine(_fixture.Folder, script)));
            return cs;
        }

        [Fact]
        public void AStoreDatabaseIsExportedWithTheStoresRows()
        {
            string central = NewDatabase("AdminExport", "MELDADEXCentral.sql");
            AdminFixture.Execute(central, @"INSERT INTO Store (ID, Name, City, Inactive) VALUES (1, 'Main street', 'Porto', 0);
                INSERT INTO Store (ID, Name, City, Inactive) VALUES (2, 'Harbour', 'Faro', 0);
                INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('LAMP-01', 'Lamp', 20);
                INSERT INTO ItemDynamic (ItemID, StoreID, Price, Quantity) VALUES (1, 1, 18.5, 4);
                INSERT INTO ShipTo (ID, CustomerID, StoreID, Name, City) VALUES (7, 3, 1, 'Back door', 'Porto');
                INSERT INTO ShipTo (ID, CustomerID, StoreID, Name, City) VALUES (7, 3, 2, 'Quay', 'Faro');
                INSERT INTO POD_Order (Number, StoreID, SupplierID) VALUES ('PO-1', 1, 4)");
            // The template: a store database as the stores' programs make it.
            string template = NewDatabase("AdminTemplate", "RMHStore.sql");
            // The new store database takes the template's tables from SMO's Scripter
            // (InitializeNewDatabaseAsync), whose SQL client does not run under Mono: here it takes
            // them from the template's own script, with the SyncGuid its last sweep gives each table
            // that has none (the SupplierList merge finds the store's suppliers by it).
            string store = NewDatabase("AdminStore", "RMHStore.sql");
            AdminFixture.Execute(store, "ALTER TABLE Supplier ADD SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()");

            var export = new ExportStoreDatabase();
            export.BackupTemplateDataAsync(template, central, 1).GetAwaiter().GetResult();
            bool done = false;
            export.RunWorkerCompleted += (s, e) => done = true;
            export.RunWorkerAsync(new ExportStoreDBParams(template, store, central, 1));
            AdminFixture.Pump(() => done, 120);

            string errors = export._errorsInExporting.ToString();
            Assert.True(errors == "", errors);
            Assert.Equal("Lamp", AdminFixture.Scalar(store, "SELECT Description FROM Item WHERE ItemLookupCode = 'LAMP-01'"));
            Assert.Equal(18.5, Convert.ToDouble(AdminFixture.Scalar(store, "SELECT Price FROM Item WHERE ItemLookupCode = 'LAMP-01'")));
            Assert.Equal("Back door", AdminFixture.Scalar(store, "SELECT Name FROM ShipTo WHERE ID = 7"));
            Assert.Equal("PO-1", AdminFixture.Scalar(store, "SELECT Number FROM POD_Order"));
            Assert.Equal("Main street", AdminFixture.Scalar(store, "SELECT StoreName FROM Configuration"));
        }

        [Fact]
        public void AStoreDatabaseIsImportedIntoTheHeadOfficeDatabase()
        {
            // A head office database of its own, as the import empties the central tables.
            string central = NewDatabase("AdminImport", "MELDADEXCentral.sql");
            AdminFixture.Execute(central, "INSERT INTO Department (Code, Name) VALUES ('GARDEN', 'Garden')");
            string store = NewDatabase("AdminStore", "RMHStore.sql");
            AdminFixture.Execute(store, @"INSERT INTO Department (Code, Name) VALUES ('TOOLS', 'Tools');
                SET IDENTITY_INSERT Customer ON; INSERT INTO Customer (ID, AccountNumber) VALUES (5, 'C-5'); SET IDENTITY_INSERT Customer OFF;
                INSERT INTO AR_AccountLink (AccountID, LinkType, LinkID) VALUES (1, 0, 5)");

            var import = new ImportStoreDatabase();
            bool done = false;
            Exception error = null;
            import.RunWorkerCompleted += (s, e) => { error = e.Error; done = true; };
            import.RunWorkerAsync(Tuple.Create(central, store));
            AdminFixture.Pump(() => done, 120);

            string errors = import.ErrorsInfor.ToString();
            Assert.True(errors == "", errors);
            Assert.Null(error);
            // The head office's departments are replaced by the store's.
            Assert.Equal("Tools", AdminFixture.Scalar(central, "SELECT Name FROM Department"));
            Assert.Equal(1, Convert.ToInt32(AdminFixture.Scalar(central, "SELECT COUNT(*) FROM Department")));
            // Its last step links the account to the customer's AutoID, not the store's ID.
            Assert.Equal(AdminFixture.Scalar(central, "SELECT AutoID FROM Customer WHERE AccountNumber = 'C-5'"),
                AdminFixture.Scalar(central, "SELECT LinkID FROM AR_AccountLink"));
        }
    }
}
