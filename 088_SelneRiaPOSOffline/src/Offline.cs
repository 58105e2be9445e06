/*
 * Copies data between the main database (RHSettingsBase.ConnectionString) and the offline database
 * (RHSettingsBase.OfflineConnectionString) for a point-of-sale client exported as IOffline.
 * MakeOfflineDatabase checks the offline connection, prepares it through
 * RHSettings.InitCustomTable, then TransferData empties each table in TableSyncNameList offline
 * and bulk-copies the main rows into it. SyncDatabase works in the other direction: it reposts the
 * offline batch's transactions to the main side through a registered ITransaction under new
 * transaction numbers, then inserts or updates rows from the TableTranferSyncNameList tables by
 * comparing LastUpdated. DeleteAllTablesOfOfflineDatabase truncates the offline tables. Failures
 * on one table are logged and the loop moves on, and progress events report each table as it is
 * finished.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace SelneRia.POS.Offline
{
    /// <summary>
    /// The class is exported through MEF as IOffline. Its two public arrays choose which tables
    /// each sync direction handles, and they are set by the constructor.
    /// </summary>
    [Export(typeof(IOffline))]
    [ExtensionMetadata("Offline", "Offline", "SelneRia", "84983C02-3A32-435C-9E8A-63CCCF5FC216", 1, 0, 0)]
    public class Offline : IOffline
    {
        /// <summary>
        /// Tables that TransferData copies from the main database into the offline one, in this
        /// order. DeleteAllTablesOfOfflineDatabase reads the private default field instead, so
        /// replacing this property does not change what gets truncated.
        /// </summary>
        public string[] TableSyncNameList { get; set; }
        /// <summary>
        /// Tables that SyncDatabase copies from the offline database back to the main one. If this
        /// is null or empty, both MakeOfflineDatabase and SyncDatabase return false before doing
        /// anything.
        /// </summary>
        public string[] TableTranferSyncNameList { get; set; }

        public Offline()
        {
            // Arrays are reference types, so the property and the field hold the same array
            // instance. Changing an element through the property also changes the list used for
            // deletion, but assigning a new array to the property does not.
            TableSyncNameList = defaultTableSyncNameList;
            TableTranferSyncNameList = tableTranferSyncNameList;
        }

        #region Event
        public event OfflineEventSyncProgressChanged OfflineEvent_SyncProgressChanged;
        /// <summary>
        /// Raised by TransferData once per table, whether or not that table copied. The value is
        /// the zero-based position of the table just handled.
        /// </summary>
        public void OnOfflineEvent_SyncProgressChanged(int value)
        {
            if (this.OfflineEvent_SyncProgressChanged != null)
            {
                this.OfflineEvent_SyncProgressChanged(value);
            }
        }

        public event OfflineEventTranferDataProgressChanged OfflineEvent_TranferDataProgressChanged;
        /// <summary>
        /// Carries either "Transaction", sent once after all transactions are reposted, or the name
        /// of each table handled by SyncDatabase.
        /// </summary>
        public void OnOfflineEvent_TranferDataProgressChanged(string value)
        {
            if (this.OfflineEvent_TranferDataProgressChanged != null)
            {
                this.OfflineEvent_TranferDataProgressChanged(value);
            }
        }
        #endregion

        #region Private Const

        /// <summary>
        /// Default list for TransferData; progress indexes follow this order. "Transaction" is
        /// bracketed in the delete list below because it is a reserved word in T-SQL.
        /// </summary>
        private string[] defaultTableSyncNameList = new string[]
        {
            "Serial",
            "Item",
            "ItemClassComponent",
            "CustomCaption",
            "Category",
            "Tender",
            "Department",
            "ReasonCode",
            "Customer",
            "Cashier",
            "Currency",
            "ItemClass",
            "Kit",
            "PoleDisplayMessage",
            "Receipt",
            "SalesRep",
            "Tax",
            "Configuration",
            "ItemTax",
            "Register",
            "Alias",
            "ShipTo",
            "CashierExt",
            "POA_Charge",
            "ItemExt",
            "CustomerExt",
            "SalesRepExt",
            "CustomButtons",
            "TaskPad",
            "TaskpadButtons",
            "TaskpadLayout",
            "ConfigurationExt ",
            "RegisterExt ",
            "MELDADEX_POSProfile",
            "MELDADEX_WAM_PresetTare",
            "MELDADEX_WAM_PresetTareDetails",
            "MELDADEX_WAM_TareConfig",
            "CustomerPolicy",
            "QuantityDiscount",
        };
        /// <summary>
        /// SyncDatabase skips "Journal" in this list, along with "Serial" and "Item" if they are
        /// ever added.
        /// </summary>
        private string[] tableTranferSyncNameList = new string[]
        {
            "ItemClassComponent",
            "Cashier",
            "SalesRep",
            "ShipTo",
            "Journal",
        };

        /// <summary>
        /// These tables are only ever truncated, by DeleteAllTablesOfOfflineDatabase. They are
        /// never copied in either direction.
        /// </summary>
        private string[] tableDeleteNameList = new string[]
        {
             "TenderEntry",
             "TaxEntry",
             "[Transaction]",
             "[TransactionEntry]",
             "[TransactionEntryExt]",
             "Journal",
             "JournalExt",
             "TimeCard",
             "TimeClock",
             "Batch",
             "TenderTotals",
             "TaxTotals"
        };

        private const string SQL_SELECT_LASTUPDATED_BY_ID =
          "SELECT TOP(1) LastUpdated FROM {0} WHERE [ID]=@ID";
        #endregion

        #region Public
        /// <summary>
        /// Gives false if the transfer list is empty or the offline connection test fails.
        /// Otherwise it returns what TransferData returns, which is true once both connections pass
        /// their tests, even if some tables failed to copy.
        /// </summary>
        public bool MakeOfflineDatabase()
        {
            if (TableTranferSyncNameList == null || !TableTranferSyncNameList.Any()) return false;

            if (!RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString))
            {
                return false;
            }

            // Runs against the offline database before any of its tables is truncated or filled.
            RHSettings.InitCustomTable(RHSettingsBase.OfflineConnectionString, true);
            var result = TransferData(RHSettingsBase.ConnectionString,
                                         RHSettingsBase.OfflineConnectionString);
            return result;
        }
        /// <summary>
        /// Returns false for an empty transfer list or a failed connection test. It returns true
        /// when no ITransaction is registered, even though nothing is synced in that case.
        /// </summary>
        public bool SyncDatabase()
        {
            if (TableTranferSyncNameList == null || !TableTranferSyncNameList.Any()) return false;

            var serviceProvider = ServiceProvider.Instance;

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                var transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));

                if (!RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
                {
                    return false;
                }

                if (!RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString))
                {
                    return false;
                }
                #region Sync transaction  to remote database

                // The first number is the open batch read from the offline database. The second
                // comes from the overload without a connection string, and that batch is
                // blind-closed. The number returned after the close is the batch that the offline
                // transactions are posted into.
                int batchNumber = transaction.Batch_GetCurrentOpenBatch(RHSettingsBase.OfflineConnectionString).BatchNumber;
                int currentBatchNumber = transaction.Batch_GetCurrentOpenBatchNumber();
                transaction.Batch_CloseBlindClose(currentBatchNumber);
                var currentNotClosedBatchNumber = transaction.Batch_GetCurrentOpenBatchNumber();

                // Every purchase history recorded in the offline batch, which is reposted one at a
                // time below.
                var tranactionPurchaseHistory = transaction.PurchaseHistory_GetFullCollectionByBatchNumber(batchNumber, RHSettingsBase.OfflineConnectionString);
                // If this is null and there is at least one history, .Value throws
                // InvalidOperationException on the first loop pass.
                int? nextTransactionNumber = transaction.GetNextTransactionNumber(currentBatchNumber);
                var dicMapingTransactionNumber = new Dictionary<int, int>();
                foreach (var purchaseHistory in tranactionPurchaseHistory)
                {
                    string xmlLog = string.Empty;
                    string oldTransactionNum = purchaseHistory.TransactionNumber.ToString();
                    // Numbers are assigned one after another. With offline transactions 5 and 6
                    // and a next number of 120, the map holds 5→120 and 6→121. Add throws if the
                    // same offline number appears twice.
                    dicMapingTransactionNumber.Add(purchaseHistory.TransactionNumber, nextTransactionNumber.Value);
                    purchaseHistory.TransactionNumber = nextTransactionNumber.Value;

                    // The old number goes in as a string next to the renumbered history. A
                    // non-empty xmlLog counts as failure: it is logged, and the loop still moves
                    // on to the next number.
                    transaction.Offline_PostTransaction(currentNotClosedBatchNumber, purchaseHistory, oldTransactionNum, out xmlLog);
                    if (!string.IsNullOrEmpty(xmlLog))
                    {
                        Logger.WriteErrorWithoutPopError(string.Format("[Offline Db] Failed on SyncDatabase for transaction {0} with error: {1}", purchaseHistory.TransactionNumber, xmlLog), false);
                    }
                    nextTransactionNumber = nextTransactionNumber + 1;
                }

                // Closes the batch that received the reposted transactions, then asks for the open
                // batch number again and discards the result.
                transaction.Batch_CloseBlindClose(currentNotClosedBatchNumber);
                transaction.Batch_GetCurrentOpenBatchNumber();
                OnOfflineEvent_TranferDataProgressChanged("Transaction");
                #endregion

                #region Sync Main Data

                // Here the main database is the target and the offline database is the source.
                using (var conn = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }

                    using (var offlineConn = new SqlConnection(RHSettingsBase.OfflineConnectionString))
                    {
                        if (offlineConn.State != ConnectionState.Open)
                        {
                            offlineConn.Open();
                        }
                        foreach (var tableName in TableTranferSyncNameList)
                        {
                            if (tableName == "Journal" || tableName == "Serial" || tableName == "Item") continue;

                            try
                            {
                                // Reads every row of the table from the offline side.
                                SqlCommand selectCmd = new SqlCommand("SELECT * FROM  " + tableName, offlineConn);

                                SqlDataReader dataReader = selectCmd.ExecuteReader();
                                if (dataReader.HasRows)
                                {
                                    DataTable dataTable = new DataTable();
                                    dataTable.Load(dataReader);

                                    foreach (DataRow dr in dataTable.Rows)
                                    {
                                        int id = 0;

                                        // Every row needs an ID. A DBNull ID makes Convert.ToInt32
                                        // throw, which is caught below and abandons the rest of
                                        // that table.
                                        id = Convert.ToInt32(dr["ID"]);
                                        // With a LastUpdated column and a nonzero ID, a row
                                        // missing from main is inserted, a newer offline row
                                        // updates main, and anything else is skipped. Example:
                                        // offline 10:05 against main 10:00 gives an update. A zero
                                        // ID is skipped, and tables without LastUpdated are always
                                        // inserted.
                                        if (dr.Table.Columns.Contains("LastUpdated"))
                                        {
                                            DateTime? lastUp = new DateTime?();
                                            lastUp = Convert.ToDateTime(dr["LastUpdated"]);

                                            if (id != 0)
                                            {
                                                //Get last update value
                                                DateTime? lastUpdateTargetDatabase = GetLastUpdateByID(id, tableName, conn);
                                                if (lastUpdateTargetDatabase == null)
                                                {
                                                    DataMapping.BulkInsert(conn, dr, tableName);
                                                    continue;
                                                }
                                                if (lastUp > lastUpdateTargetDatabase)
                                                {
                                                    DataMapping.BulkUpdate(conn, dr, tableName, id);
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            DataMapping.BulkInsert(conn, dr, tableName);
                                            continue;
                                        }
                                    }
                                }
                                // An empty table's reader is closed too, before the next table is read
                                // on the same connection.
                                dataReader.Close();

                            }
                            catch (Exception ex)
                            {
                                // The error is logged and the loop goes on to the next table. The
                                // finally block still reports progress for the failed table.
                                Logger.WriteErrorWithoutPopError("[Offline Db] Failed on SyncDatabase for table " + tableName + " with error: " + ex.ToString(), false);
                            }
                            finally
                            {
                                OnOfflineEvent_TranferDataProgressChanged(tableName);
                            }
                        }
                        offlineConn.Close();
                    }

                    conn.Close();
                }
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Reads JournalExt rows for journalID through destinateSqlConnection, points each one at
        /// updateJournalID, and inserts it through sourceSqlConnection. The connection names are
        /// the opposite of the direction the data moves.
        /// </summary>
        private void SyncJournalExt(int journalID, int updateJournalID, SqlConnection destinateSqlConnection, SqlConnection sourceSqlConnection)
        {
            SqlCommand selectCmd = new SqlCommand("SELECT * FROM  JournalExt WHERE JournalID = @JournalID", destinateSqlConnection);
            selectCmd.Parameters.AddWithValue("@JournalID", journalID);
            SqlDataReader dataReader = selectCmd.ExecuteReader();

            if (dataReader.HasRows)
            {
                DataTable dataTable = new DataTable();
                dataTable.Load(dataReader);
                foreach (DataRow dr in dataTable.Rows)
                {
                    dr["JournalID"] = updateJournalID;
                    DataMapping.BulkInsert(sourceSqlConnection, dr, "JournalExt");
                }
            }
        }
        /// <summary>
        /// Get Last update
        /// </summary>
        private DateTime? GetLastUpdateByID(int id, string tableName, SqlConnection conn)
        {
            // Reopens the shared connection if it is closed, so SyncDatabase's connection stays
            // usable.
            if (conn.State == ConnectionState.Closed) { conn.Open(); }
            // The table name becomes part of the SQL text, and the ID is bound as a parameter.
            SqlCommand lookupCmd = new SqlCommand(string.Format(SQL_SELECT_LASTUPDATED_BY_ID, tableName), conn); ;
            lookupCmd.Parameters.AddWithValue("@ID", id);
            using (SqlDataReader dataReader = lookupCmd.ExecuteReader())
            {
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // TOP(1) returns at most one row, so the first read gives the result. With
                        // no row for the ID, the method falls through to null, which SyncDatabase
                        // treats as "insert".
                        return Convert.ToDateTime(dataReader["LastUpdated"]);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives false only if a connection test fails, and true otherwise. Index starts at -1 and
        /// is raised before each event, so for the default 39-table list the reported values are 0
        /// through 38.
        /// </summary>
        private bool TransferData(string mainDBConn, string offlineDBConn)
        {
            int index = -1;
            if (!RHSettingsBase.TestDBConnection(mainDBConn))
            {
                return false;
            }
            if (!RHSettingsBase.TestDBConnection(offlineDBConn))
            {
                return false;
            }

            using (var conn = new SqlConnection(mainDBConn))
            {
                using (var offlineConn = new SqlConnection(offlineDBConn))
                {
                    foreach (var tableName in TableSyncNameList)
                    {
                        // Both connections are reopened for every table because the finally block
                        // closes them after each one.
                        conn.Open();
                        offlineConn.Open();
                        try
                        {
                            // Emptying the offline table first means the copy replaces its rows
                            // instead of adding to them. If this statement fails, the whole table
                            // is logged and skipped.
                            new SqlCommand($@"TRUNCATE TABLE {tableName}", offlineConn).ExecuteNonQuery();

                            // Explicit identity values are allowed only when the table has an
                            // identity column. The setting applies to this connection's session,
                            // which is the same connection the bulk copy writes through.
                            var cmd = $@"
IF OBJECTPROPERTY(OBJECT_ID('dbo.{tableName}'), 'TableHasIdentity') = 1
SET IDENTITY_INSERT dbo.{tableName} ON";
                            // This runs on the same offline connection as the bulk copy, so the
                            // setting is still in force when the rows are written.
                            new SqlCommand(cmd, offlineConn).ExecuteNonQuery();

                            using (var bc = new SqlBulkCopy(offlineConn, SqlBulkCopyOptions.KeepIdentity, null))
                            {
                                bc.DestinationTableName = tableName;
                                // Rows are sent in batches of 500, and the copy times out after 60
                                // seconds.
                                bc.BatchSize = 500;
                                bc.BulkCopyTimeout = 60;

                                //Add sleeping to lower the load 
                                Thread.Sleep((int)(50));
                                // CashierExt uses a fixed list of nine columns. Every other table
                                // maps the columns whose names exist in both databases.
                                if (tableName == "CashierExt")
                                {
                                    bc.ColumnMappings.Add("ID", "ID");
                                    bc.ColumnMappings.Add("CashierId", "CashierId");
                                    bc.ColumnMappings.Add("Password", "Password");
                                    bc.ColumnMappings.Add("LastUpdated", "LastUpdated");
                                    bc.ColumnMappings.Add("FailedLoginCounter", "FailedLoginCounter");
                                    bc.ColumnMappings.Add("LastAttempt", "LastAttempt");
                                    bc.ColumnMappings.Add("PasswordChangedDate", "PasswordChangedDate");
                                    bc.ColumnMappings.Add("Lockout", "Lockout");
                                    bc.ColumnMappings.Add("XmlData", "XmlData");
                                }
                                else
                                {
                                    // GetMapping is lazy. The foreach below runs sp_Columns on
                                    // both connections, so the mapping is complete before the row
                                    // reader opens on the main connection.
                                    var mapping = GetMapping(conn, offlineConn, tableName);
                                    foreach (var item in mapping)
                                    {
                                        // Each column maps to the column with the same name, so
                                        // columns that exist on only one side are left out.
                                        bc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(item, item));
                                    }
                                }
                                // The rows are read after the column lookup above, which
                                // runs on the same main connection.
                                SqlCommand selectCmd = new SqlCommand("SELECT * FROM  " + tableName, conn);

                                SqlDataReader dataReader = selectCmd.ExecuteReader();
                                // Streams the main rows straight into the offline table, using the
                                // column mappings and the KeepIdentity option, so source IDs are
                                // kept.
                                bc.WriteToServer(dataReader);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteErrorWithoutPopError("[Offline Db] Failed on Transfer Data for table " + tableName + " with error: " + ex.ToString(), false);
                        }
                        finally
                        {
                            // Progress is reported and both connections are closed whether the
                            // table succeeded or failed.
                            index++;
                            OnOfflineEvent_SyncProgressChanged(index);
                            offlineConn.Close();
                            conn.Close();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Intersect keeps the source columns, in source order and without duplicates, that also
        /// exist on the destination. The comparison is ordinal, so "ID" and "Id" do not match and
        /// that column is dropped.
        /// </summary>
        private static IEnumerable<string> GetMapping(SqlConnection source, SqlConnection destinate, string tableName)
        {
            return GetSchema(source, tableName).Intersect(GetSchema(destinate, tableName), StringComparer.Ordinal);
        }

        /// <summary>
        /// This is an iterator, so sp_Columns runs only when the result is enumerated. It yields
        /// one column_name per row the procedure returns for the table.
        /// </summary>
        private static IEnumerable<string> GetSchema(SqlConnection connection, string tableName)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "sp_Columns";
                command.CommandType = CommandType.StoredProcedure;
                // The table name is passed as a typed nvarchar(384) parameter instead of being
                // placed into SQL text.
                command.Parameters.Add("@table_name", SqlDbType.NVarChar, 384).Value = tableName;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return (string)reader["column_name"];
                    }
                }
            }
        }

        public bool DeleteAllTablesOfOfflineDatabase()
        {
            try
            {
                if (RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString))
                {
                    using (SqlConnection conn = new SqlConnection(RHSettingsBase.OfflineConnectionString))
                    {
                        conn.Open();
                        string deleteStatemnt = string.Empty;
                        // Union joins the two lists and removes duplicate names. It uses the
                        // private default field, not TableSyncNameList.
                        var tablesToTruncate = defaultTableSyncNameList.Union(tableDeleteNameList);
                        foreach (var tableName in tablesToTruncate)
                        {
                            string removeStatemnt = "TRUNCATE TABLE " + tableName;
                            // Builds one batch with one TRUNCATE statement per line, which is sent
                            // in a single command below.
                            deleteStatemnt += removeStatemnt + Environment.NewLine;
                        }
                        // Any exception while opening the connection or running the batch makes
                        // the method return false.
                        new SqlCommand(deleteStatemnt, conn).ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            // Reached only when the offline connection test fails.
            return false;
        }

        #endregion
    }
}
