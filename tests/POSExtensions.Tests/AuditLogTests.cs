/*
 * Loads the audit log extension against the mocked transaction and checks that each of five
 * receipt and security events adds one row to the store database's AuditLog table. The table is
 * emptied first and read back in insertion order. Each row is flattened to one string, so a single
 * assertion compares the whole log.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Moq;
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
            // Emptied first so that the read-back holds only this test's five rows.
            database.Run(database.Name, "DELETE FROM AuditLog");
            // The receipt events and the invalid login record cashier 5 as user and batch 42 as
            // record ID. The two events that carry a cashier record that cashier's ID 7 instead,
            // and the failed login records its counter 3.
            Transaction.Setup(t => t.Cashier.ID).Returns(5);
            Transaction.Setup(t => t.BatchCurrent.BatchNumber).Returns(42);
            var cashier = Mock.Of<ICashier>(c => c.ID == 7 && c.FailedLoginCounter == 3);
            Load("SelneRia.POS.Extensions.AuditLog");

            Transaction.Raise(t => t.ReceiptEvent_Printed += null, 1523);
            Transaction.Raise(t => t.ReceiptEvent_InvokeJournalViewed += null, 1524);
            Transaction.Raise(t => t.SecurityEvent_LoginFailed += null, cashier);
            Transaction.Raise(t => t.SecurityEvent_LockedAccount += null, cashier);
            Transaction.Raise(t => t.SecurityEvent_InvalidLogin += null, "bob");

            Assert.Equal(new[]
            {
                $"5 {(int)AuditLogOperation.PrintReceipt} 42 1523",
                $"5 {(int)AuditLogOperation.ViewReceipt} 42 1524",
                $"7 {(int)AuditLogOperation.AccessCode} 3 POS",
                $"7 {(int)AuditLogOperation.EmployeeLocked} 2 User locked",
                $"5 {(int)AuditLogOperation.LogoutError} 2 bob",
            }, ReadLog());
        }

        /// <summary>
        /// Reads through the settings' connection string. Ordering by ID returns rows in the order
        /// they were written, each as "UserID Operation RecordID AdditionalInfo".
        /// </summary>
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
