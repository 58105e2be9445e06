/*
 * Supplies SQL statement text as strings, one method per statement; nothing here opens a
 * connection or runs a query. The instance methods return fixed text with named parameters such as
 * @Id, @Code and @ExpiryDate, so the caller must add parameters with matching names. CheckTable
 * alone is static and builds its text from an argument.
 */
namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The SQL texts of the prepared commands (Command.PrepareCommands) over RR_AppKey,
    /// MELDADEX_Subscription and the store's configuration.
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// The store's name and address: from HQConfiguration in a head-office database, else from
        /// Configuration.
        /// </summary>
        public string GetStoreInfo()
        {
            // Both branches alias their columns to the same names, so a reader can take Name,
            // Address1 or Zip without knowing which table supplied the row.
            return @"IF OBJECT_ID(N'HQConfiguration') IS NOT NULL
                SELECT HQName AS Name, HQAddress1 AS Address1, HQAddress2 AS Address2, HQCity AS City, HQState AS State, HQCountry AS Country, HQZip AS Zip, HQPhoneNumber AS Phone, HQFaxNumber AS Fax, HQEmailAddress AS Email FROM HQConfiguration
            ELSE
                SELECT StoreName AS Name, StoreAddress1 AS Address1, StoreAddress2 AS Address2, StoreCity AS City, StoreState AS State, StoreCountry AS Country, StoreZip AS Zip, StorePhone AS Phone, StoreFax AS Fax, StoreEmail AS Email FROM Configuration";
        }

        public string CreateTableRR_AppKey()
        {
            // The IF guard makes a repeated call do nothing once the table exists, so this can run
            // every time the key tables are set up.
            return @"IF OBJECT_ID(N'[dbo].[RR_AppKey]') IS NULL
                CREATE TABLE [dbo].[RR_AppKey] ([ID] [int] NOT NULL PRIMARY KEY, [Code] [nvarchar] (50) NOT NULL DEFAULT (''),
                    [Name] [nvarchar] (50) NOT NULL DEFAULT (''), [Version] [real] NOT NULL DEFAULT (0), [Data1] [int] NOT NULL DEFAULT (0),
                    [Data2] [int] NOT NULL DEFAULT (0), [Data3] [int] NOT NULL DEFAULT (0), [KeyDate] [datetime] NULL, [ExpDate] [datetime] NULL,
                    [ExtData] [nvarchar] (2000) NULL)";
        }

        public string InsertProductKey()
        {
            // KeyDate takes the database server's clock, not the client's. Data1 to Data3 are not
            // listed, so a new row gets their default of 0.
            return "INSERT INTO RR_AppKey (ID, Code, Name, Version, KeyDate, ExpDate, ExtData) VALUES (@Id, @Code, @Name, @Version, GETDATE(), @ExpiryDate, @ExtData)";
        }

        public string UpdateProductKey()
        {
            // ExtData and the Data columns are left as they are. An @Id with no row updates
            // nothing and raises no error, so the caller must check the affected count to know
            // whether an insert is needed.
            return "UPDATE RR_AppKey SET Code = @Code, Name = @Name, Version = @Version, KeyDate = GETDATE(), ExpDate = @ExpiryDate WHERE ID = @Id";
        }

        public string GetProductKey()
        {
            return "SELECT Code FROM RR_AppKey WHERE ID = @Id";
        }

        public string SelectData1()
        {
            return "SELECT ID, Data1 FROM RR_AppKey";
        }

        public string SelectCode()
        {
            return "SELECT ID, Code FROM RR_AppKey";
        }

        public string SelectData2_3()
        {
            return "SELECT ID, Data2, Data3 FROM RR_AppKey";
        }

        public string InsertSubscriptionProductKey()
        {
            // Rows in this table are keyed on Product_ID rather than ID, and the update below
            // matches on the same column.
            return "INSERT INTO MELDADEX_Subscription (Product_ID, Code, Name, Version, KeyDate, ExpDate, ExtData) VALUES (@Product_ID, @Code, @Name, @Version, GETDATE(), @ExpiryDate, @ExtData)";
        }

        public string UpdateSubscriptionProductKey()
        {
            return "UPDATE MELDADEX_Subscription SET Code = @Code, Name = @Name, Version = @Version, KeyDate = GETDATE(), ExpDate = @ExpiryDate WHERE Product_ID = @Product_ID";
        }

        /// <summary>
        /// The stored store details (ExtData of the ID 0 row).
        /// </summary>
        public string GetStoreDetailsFromAppKey()
        {
            return "SELECT ExtData FROM RR_AppKey WHERE ID = 0";
        }

        /// <summary>
        /// A query that returns a row when the table exists; the name is one of the code's own
        /// table names.
        /// </summary>
        public static string CheckTable(string tableName)
        {
            // Doubling each single quote keeps the name inside the N'...' literal; for example,
            // a'b becomes N'a''b'.
            return string.Format("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'{0}'", tableName.Replace("'", "''"));
        }
    }
}
