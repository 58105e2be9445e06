using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using Xunit;

namespace POSExtensions.Tests
{
    public class AuditLogTests : ExtensionTestBase
    {
        private readonly StoreDatabase database;

        public AuditLogTests(StoreDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void TheFiveAuditedEventsEachWriteTheirAuditLogRow()
        {
            database.Run(database.Name, "DELETE FROM AuditLog");
            Transaction.Set("Cashier", new Fake<ICashier>().Set("ID", 5).Object);
            Transaction.Set("BatchCurrent", new Fake<IBatch>().Set("BatchNumber", 42).Object);
            var cashier = new Fake<ICashier>().Set("ID", 7).Set("FailedLoginCounter", 3).Object;
            Load("SelneRia.POS.Extensions.AuditLog");

            Transaction.Raise("ReceiptEvent_Printed", 1523);
            Transaction.Raise("ReceiptEvent_InvokeJournalViewed", 1524);
            Transaction.Raise("SecurityEvent_LoginFailed", cashier);
            Transaction.Raise("SecurityEvent_LockedAccount", cashier);
            Transaction.Raise("SecurityEvent_InvalidLogin", "bob");

            Assert.Equal(new[]
            {
                $"5 {(int)AuditLogOperation.PrintReceipt} 42 1523",
                $"5 {(int)AuditLogOperation.ViewReceipt} 42 1524",
                $"7 {(int)AuditLogOperation.AccessCode} 3 POS",
                $"7 {(int)AuditLogOperation.EmployeeLocked} 2 User locked",
                $"5 {(int)AuditLogOperation.LogoutError} 2 bob",
            }, ReadLog());
        }

        private List<string> ReadLog()
        {
            var rows = new List<string>();
            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                connection.Open();
                var reader = new SqlCommand("SELECT UserID, Operation, RecordID, AdditionalInfo FROM AuditLog ORDER BY ID", connection).ExecuteReader();
                while (reader.Read())
                    rows.Add($"{reader[0]} {reader[1]} {reader[2]} {reader[3]}");
            }
            return rows;
        }
    }
}
