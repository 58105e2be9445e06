/*
 * Reads and writes journal records whose receipt text is stored compressed and encrypted, split
 * across the Journal table and its JournalExt row. On the way in, CompressAndEncryptReceiptText
 * replaces ReceiptText with the encrypted compressed form before the base class saves it.
 * Single-journal reads go through UpdateJournal. It attaches customer and cashier from the
 * transaction service, copies PrinterNumber from JournalExt and runs DecryptReceipt to restore
 * readable XML. The collection queries do not call UpdateJournal here. The factory is a lazily
 * created singleton reached through Instance.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Define the journal factory.
    /// </summary>
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Helpers;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using SelneRia.POS.Core.Shared.Utilities;
    using ZipArchive = SelneRia.POS.Core.Shared.ZipArchive;

    internal class JournalFactory : FactoryBase<IJournal, JournalModel>, IJournalFactory
    {
        #region Constants

        #region Queries

        /// <summary>
        /// Picks the newest journal of a batch, by highest ID, whose receipt has text and no
        /// ReceiptCompressed value. It joins Register to return the register's Number as the
        /// Register column. NOLOCK lets the read proceed without waiting on writers' locks.
        /// </summary>
        private const string SQL_SELECT_LATEST_JOURNAL_MODEL = @"SELECT TOP(1) * , [Register].Number as Register
                                                                FROM [Journal] WITH (NOLOCK)
                                                                INNER JOIN [JournalExt] ON [JournalExt].[JournalID] = [Journal].[ID]
                                                                INNER JOIN Batch ON [Batch].BatchNumber = [Journal].BatchNumber
                                                                INNER JOIN Register ON [Register].ID = [Batch].RegisterID
                                                                WHERE	[Journal].[BatchNumber] = @BatchNumber
                                                                AND [Journal].[ReceiptCompressed] IS NULL
                                                                AND [Journal].[ReceiptText] IS NOT NULL ORDER BY [Journal].[ID] DESC";

        /// <summary>
        /// Reads only the Journal table, so JournalExt columns and the register number are not part
        /// of this result.
        /// </summary>
        private const string SQL_SELECT_SINGLE_JOURNAL_BY_OrderHistoryID = "SELECT TOP(1) * FROM [Journal] WHERE [OrderHistoryID]=@ID";

        /// <summary>
        /// Matches a journal to a transaction on batch, reference number and customer, and keeps
        /// rows with TransactionType up to 15. The most recent Time comes first, so OnGetFirstModel
        /// sees the latest match.
        /// </summary>
        private const string SQL_SELECT_SINGLE_JOURNAL_BY_TransactionNumber_And_PrinterNumber = @"SELECT  [Journal].*, je.*, Register.Number as Register
              FROM [Journal] 	JOIN JournalExt je on [Journal].ID = je.JournalID
                JOIN [Transaction] ON [Transaction].[BatchNumber] = [Journal].[BatchNumber] AND [Transaction].[TransactionNumber] = [Journal].[ReferenceID] AND [Journal].[CustomerID] = [Transaction].[CustomerID]
                JOIN dbo.Batch ON [Journal].BatchNumber = dbo.Batch.BatchNumber
                JOIN dbo.Register ON dbo.Batch.RegisterID = dbo.Register.ID
                WHERE [Transaction].[TransactionNumber] = @ReferenceID AND [TransactionType] <=15
                Order By [Journal].[Time] desc";

        /// <summary>
        /// Reaches the transaction through OrderHistory instead: the journal's ReferenceID is
        /// matched to an OrderID, and only journals with TransactionType 4 qualify.
        /// </summary>
        private const string SQL_SELECT_SINGLE_JOURNAL_BY_TransactionNumber_And_BackOrderType = @"SELECT  [Journal].*, je.*, Register.Number as Register
            FROM [Journal] JOIN JournalExt je on [Journal].ID = je.JournalID
		            JOIN OrderHistory ON OrderHistory.BatchNumber = Journal.BatchNumber AND OrderHistory.OrderID = Journal.ReferenceID
                    JOIN [Transaction] ON [Transaction].BatchNumber = OrderHistory.BatchNumber 
                                    AND [Transaction].TransactionNumber = OrderHistory.TransactionNumber 
                                    AND [Transaction].CustomerID = Journal.CustomerID
                    JOIN dbo.Batch ON [Journal].BatchNumber = dbo.Batch.BatchNumber
                    JOIN dbo.Register ON dbo.Batch.RegisterID = dbo.Register.ID
            WHERE [Transaction].[TransactionNumber] = @ReferenceID AND [TransactionType] <=15 AND Journal.TransactionType = 4 --TransactionType.BackOrder
            Order By [Journal].[Time] desc";

        /// <summary>
        /// {0} is filled by string formatting, not bound as a SQL parameter, and the query also
        /// returns Batch.StoreID.
        /// </summary>
        private const string SQL_SELECT_SINGLE_JOURNAL_BY_ID = @"SELECT TOP(1) j.*, je.*, Register.Number as Register, Batch.StoreID  
              FROM [Journal] j JOIN JournalExt je on j.ID = je.JournalID JOIN
                                    dbo.Batch ON j.BatchNumber = dbo.Batch.BatchNumber JOIN
                                    dbo.Register ON dbo.Batch.RegisterID = dbo.Register.ID
              WHERE j.[ID] = {0}";

        /// <summary>
        /// Uses the same filter and order as the latest-journal query but returns only the IDs,
        /// newest first.
        /// </summary>
        private const string SQL_SELECT_ALL_JOURNAL_ID = @"SELECT [Journal].[ID] FROM [Journal] WITH (NOLOCK)
                INNER JOIN [JournalExt] ON [JournalExt].[JournalID] = [Journal].[ID]
                WHERE	[Journal].[BatchNumber] =@BatchNumber
                        AND [Journal].[ReceiptCompressed] IS NULL
                        AND [Journal].[ReceiptText] IS NOT NULL ORDER BY [Journal].[ID] DESC";

        /// <summary>
        /// Reading JournalExt through this factory maps its columns onto an IJournal, and
        /// UpdateJournal takes only PrinterNumber from it.
        /// </summary>
        private const string SQL_SELECT_SINGLE_JOURNALEXT_BY_JOURNALID = "SELECT TOP(1) * FROM [JournalExt] WHERE [JournalID]=@ID";

        private const string SQL_GET_ALL_JOUNAL_BY_REFERENCEID =
@"
            SELECT [Journal].*, [JournalExt].*, [Register].[Number] AS Register FROM[Journal]
                    JOIN [JournalExt] ON [Journal].[ID] = [JournalExt].[JournalID]
                    JOIN [Batch] ON [Journal].[BatchNumber] = [Batch].[BatchNumber]
                    JOIN [Register] ON [Batch].[RegisterID] = [Register].[ID]
                WHERE [Journal].[ReferenceID] = @ReferenceID AND [TransactionType] = @TransactionType
ORDER BY [Journal].[ID] DESC";

        /// <summary>
        /// Formatted once when the factory is built. The escaped {{0}} survives as {0} for a later
        /// TOP clause, while {0} to {2} become the numeric codes of Void, Reversal and Payment.
        /// Total therefore comes from DropPayout for the first two, from Payment for the third and
        /// from the transaction total otherwise. JournalExt is joined by a comma and matched in the
        /// WHERE clause, which later filters extend with AND.
        /// </summary>
        private string SQL_SELECT_ALL_JOURNAL = string.Format(@"SELECT DISTINCT {{0}}
                  Journal.ID,
                 Journal.BatchNumber,
                 Journal.ReferenceID,
                 Journal.Time,
                 Customer.FirstName + ' ' + Customer.LastName AS CustomerName,
                 Customer.FirstName,
                 Customer.LastName,
                 CASE [JOURNAL].TRANSACTIONTYPE 
                    WHEN {0} THEN DropPayout.Amount 
                    WHEN {1} THEN DropPayout.Amount
                    WHEN {2} THEN Payment.Amount
                    ELSE [Transaction].Total END AS Total,
                 Customer.AccountNumber,
                 [PrinterNumber],
                 dbo.Register.Number as RegisterID,
                 Journal.TransactionType
                 FROM Journal
                 LEFT OUTER JOIN Customer ON Customer.ID = Journal.CustomerID
                 LEFT OUTER JOIN dbo.DropPayout ON ReferenceID = dbo.DropPayout.ID
                 LEFT OUTER JOIN Payment on Journal.ReferenceID=Payment.ID
                 LEFT OUTER JOIN dbo.Batch ON Journal.BatchNumber = Batch.BatchNumber
                 LEFT OUTER JOIN [Transaction] on Journal.ReferenceID = [Transaction].TransactionNumber
                 LEFT OUTER JOIN Register ON Batch.RegisterID = Register.ID,
                JournalExt
                 WHERE [Journal].ID = [JournalExt].JournalID",
           (Convert.ToInt16(TransactionType.Void)), //TransactionType.Void = 11
           (Convert.ToInt16(TransactionType.Reversal)), //TransactionType.Reversal =12
           (Convert.ToInt16(TransactionType.Payment)) //TransactionType.Payment = 15
            );

        /// <summary>
        /// Returns every journal of a batch with TransactionType 1, along with its JournalExt
        /// columns and register number.
        /// </summary>
        private const string SQL_GET_ALL_SALES_JOUNAL_BY_BATCHNUMBER =
@"
            SELECT [Journal].*, [JournalExt].*, [Register].[Number] AS Register FROM[Journal]
                    JOIN [JournalExt] ON [Journal].[ID] = [JournalExt].[JournalID]
                    JOIN [Batch] ON [Journal].[BatchNumber] = [Batch].[BatchNumber]
                    JOIN [Register] ON [Batch].[RegisterID] = [Register].[ID]
                WHERE [Journal].[BatchNumber] = @BatchNumber AND [TransactionType] = 1";

        #endregion

        #endregion Constants

        #region Variables

        private static IJournalFactory instance;

        #endregion Variables

        #region Constructors

        private JournalFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The instance is created on first access, and the private constructor makes this the only
        /// way to get one.
        /// </summary>
        public static IJournalFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new JournalFactory();

                return instance;
            }
        }

		protected override string TableName
        {
            get
            {
                return "Journal";
            }
        }

        #endregion Properties

        #region Methods

        #region Public

        /// <summary>
        /// Rows come back through OnExecuteQuery without UpdateJournal, so ReceiptText is not run
        /// through DecryptReceipt here.
        /// </summary>
        public IEnumerable<IJournal> GetSalesCollectionByBatchNumber(int batchNumber)
        {
            using (SqlCommand query = new SqlCommand(SQL_GET_ALL_SALES_JOUNAL_BY_BATCHNUMBER))
            {
                query.Parameters.AddWithValue("@BatchNumber", batchNumber);
                return this.OnExecuteQuery(query);
            }
        }

        /// <summary>
        /// Get Latest Journal by BatchNumber
        /// </summary>
        public IJournal GetLatestByBatchNumber(int batchNumber)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_LATEST_JOURNAL_MODEL);
            getQuery.Parameters.AddWithValue("@BatchNumber", batchNumber);

            // A null result goes back to the caller unchanged, because UpdateJournal returns at
            // once on null.
            IJournal journal = this.OnGetFirstModel(getQuery);
            UpdateJournal(journal);

            return journal;
        }

        public IJournal GetByOrderHistoryID(int orderHistoryID)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_SINGLE_JOURNAL_BY_OrderHistoryID);
            getQuery.Parameters.AddWithValue("@ID", orderHistoryID);

            IJournal journal = this.OnGetFirstModel(getQuery);
            UpdateJournal(journal);

            return journal;
        }

        /// <summary>
        /// Only transactionNumber is bound, so the result is the latest journal for that
        /// transaction number.
        /// </summary>
        public IJournal GetByTransactionAndPrinterName(int transactionNumber, int printerNumber)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_SINGLE_JOURNAL_BY_TransactionNumber_And_PrinterNumber);
            getQuery.Parameters.AddWithValue("@ReferenceID", transactionNumber);

            IJournal journal = this.OnGetFirstModel(getQuery);
            UpdateJournal(journal);

            return journal;
        }

        /// <summary>
        /// Tries the transaction-based query first and falls back to the OrderHistory back-order
        /// query only when the first finds nothing. UpdateJournal then runs once on whichever
        /// result came back, including null.
        /// </summary>
        public IJournal GetByTransactionAndBackOrderType(int transactionNumber)
        {
            string sqlForNonWICTransaction = SQL_SELECT_SINGLE_JOURNAL_BY_TransactionNumber_And_PrinterNumber;
            string sqlForWICTransaction = SQL_SELECT_SINGLE_JOURNAL_BY_TransactionNumber_And_BackOrderType;
            IJournal journal = null;
            using (SqlCommand getQuery = new SqlCommand(sqlForNonWICTransaction))
            {
                getQuery.Parameters.AddWithValue("@ReferenceID", transactionNumber);
                journal = this.OnGetFirstModel(getQuery);
            }

            if (journal == null)
            {
                using (SqlCommand getQuery = new SqlCommand(sqlForWICTransaction))
                {
                    getQuery.Parameters.AddWithValue("@ReferenceID", transactionNumber);
                    journal = this.OnGetFirstModel(getQuery);
                }
            }

            UpdateJournal(journal);

            return journal;
        }

        public List<int> GetAllJournalIDByBatchNumber(int batchNumber)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_ALL_JOURNAL_ID);
            getQuery.Parameters.AddWithValue("@BatchNumber", batchNumber);

            // The base result is cast to List<int> and ordered newest ID first, following the
            // query's ORDER BY.
            return (List<int>)this.OnGetValueCollection<int>(getQuery);
        }

        public IEnumerable<IJournal> GetSelectJournalsByCriteria(string batchNumber, string customerName, DateTime? startDateTime, DateTime? endDateTime)
        {
            // For example, MaxReturnRows 50 fills the placeholder with "Top(50)", giving SELECT
            // DISTINCT Top(50). A value of 0 or less leaves it empty and returns every match.
            var query = String.Format(SQL_SELECT_ALL_JOURNAL, ((this.MaxReturnRows > 0) ? "Top(" + this.MaxReturnRows.ToString() + ")" : ""));

            string[] columns = new string[]{
                "[FirstName]",
                "[LastName]",
                "[AccountNumber]",
                "Journal.ReferenceID"
            };

            // The batch number is searched through its own numeric field list, kept apart from the
            // name-search columns.
            string[] numericField = new string[] {
                "Journal.BatchNumber"
            };

            string sql = query;

            // Each non-empty filter is appended with AND after the JournalExt join condition
            // already in the WHERE clause.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                string sqlWhere = DbHelper.GetSqlWhereFromSearchString(numericField, batchNumber);
                sql += " AND " + sqlWhere;
            }

            if (!string.IsNullOrEmpty(customerName))
            {
                // The customer text is matched against first name, last name, account number and
                // the journal's ReferenceID.
                string sqlWhere = DbHelper.GetSqlWhereFromSearchString(columns, customerName);
                sql += " AND " + sqlWhere;
            }

            // DateTime.MinValue counts as no lower bound, the same as null. The time of day is
            // dropped, so the whole start day is included.
            if (startDateTime.HasValue &&
                startDateTime.Value.Date != new DateTime(1, 1, 1))
            {
                sql += " AND " + "Journal.Time >= '" + startDateTime.Value.Date.ToSQLString() + "'";
            }

            if (endDateTime.HasValue &&
                endDateTime.Value.Date != new DateTime(1, 1, 1))
            {
                // The end day is made inclusive by comparing against midnight of the next day. An
                // end of 15:30 on some day becomes "less than the next day at 00:00", so every
                // journal from that day is kept.
                sql += " AND " + "Journal.Time < '" + endDateTime.Value.AddDays(1).Date.ToSQLString() + "'";
            }


            // Newest journals come first.
            SqlCommand getQuery = new SqlCommand(sql + " ORDER BY Journal.[TIME] desc");


            return this.OnExecuteQuery(getQuery);
        }

        public IEnumerable<IJournal> GetCollectionByReferenceId(TransactionType transactionType, int referenceId)
        {
            using (SqlCommand command = new SqlCommand(SQL_GET_ALL_JOUNAL_BY_REFERENCEID))
            {
                command.Parameters.AddWithValue("@ReferenceID", referenceId);
                // Both values are bound as parameters, and the results come back newest ID first.
                command.Parameters.AddWithValue("@TransactionType", transactionType);
                return this.OnExecuteQuery(command);
            }
        }
        #endregion

        #region Overriden Operations

        protected override IJournal OnGetByID(object id)
        {
            // Wraps the base lookup so a journal fetched by ID also gets its customer, cashier,
            // printer number and readable receipt text.
            IJournal journal = base.OnGetByID(id);
            UpdateJournal(journal);
            return journal;
        }

        protected override int OnInsert(IJournal model)
        {
            // Must run before base.OnInsert so the stored ReceiptText is the encrypted form.
            // Afterwards the caller's model holds that encrypted text as well.
            CompressAndEncryptReceiptText(model);
            int id = base.OnInsert(model);
            // Writes the JournalExt row from a copy of the model, and the cast requires the model
            // to be a JournalModel.
            DataMapping.InsertData((RHSettingsBase.ConnectionString), new JournalModel((JournalModel)model), "JournalExt", null, false);
            model.ID = id;

            return id;
        }

        protected override bool OnUpdate(IJournal model)
        {
            CompressAndEncryptReceiptText(model);
            // Because of the &&, JournalExt is updated only when the Journal update succeeds, and
            // the result is true only if both succeed.
            return base.OnUpdate(model) && DataMapping.UpdateData((RHSettingsBase.ConnectionString), new JournalModel((JournalModel)model), "JournalExt", null);
        }

        protected override bool OnInsert(IEnumerable<IJournal> models)
        {
            bool result = true;

            foreach (IJournal x in models)
            {
                CompressAndEncryptReceiptText(x);
                // Each item is compressed and encrypted before its insert, and an ID of 0 or more
                // counts as success. Using &= keeps the loop going after a failure, while any
                // single false makes the whole result false.
                result &= base.OnInsert(x) >= 0;
            }
            return result;
        }

        protected override bool OnUpdate(IEnumerable<IJournal> models)
        {
            bool result = true;

            foreach (IJournal x in models)
            {
                CompressAndEncryptReceiptText(x);
                // As in the insert loop, every model is attempted and any failed update makes the
                // result false.
                result &= base.OnUpdate(x);
            }
            return result;
        }

        protected override string GenerateGetModelByIDQuery()
        {
            // Formatting "{0}" into itself returns the query text with its {0} placeholder intact,
            // for the ID to be filled in later.
            return String.Format(SQL_SELECT_SINGLE_JOURNAL_BY_ID, "{0}");
        }

        #endregion

        #region Private
        /// <summary>
        /// Compresses first, then encrypts. DecryptReceipt works in reverse order, decrypting
        /// before decompressing.
        /// </summary>
        private void CompressAndEncryptReceiptText(IJournal journal)
        {
            string compressedReceiptText = ZipArchive.ZipArchive.Compress(journal.ReceiptText);
            journal.ReceiptText = Cryptographer.Encrypt(compressedReceiptText);
        }

        private void UpdateJournal(IJournal journal)
        {
            if (journal == null)
            {
                return;
            }

            // When the transaction service is absent, Customer and Cashier stay as loaded, and
            // only the JournalExt and receipt steps run.
            if (this.Transaction != null)
            {
                // A CustomerID of 0 skips the customer lookup.
                if (journal.CustomerID != 0)
                {
                    journal.Customer = this.Transaction.Customer_GetSkinny(journal.CustomerID);
                }

                // A CashierID of 0 skips the cashier lookup.
                if (journal.CashierID != 0)
                {
                    journal.Cashier = this.Transaction.Cashier_GetByID(journal.CashierID);
                }
            }

            // Runs one more query per journal, reading JournalExt by journal ID. When no row is
            // found, PrinterNumber keeps its current value.
            IJournal journalExt = GetJournalExtByJournalID(journal.ID);
            if (journalExt != null)
                journal.PrinterNumber = journalExt.PrinterNumber;


            // Runs last so ReceiptText is readable before the journal reaches the caller.
            DecryptReceipt(journal);
        }

        /// <summary>
        /// Text that is already valid XML is left alone. Compressed text is first decompressed
        /// directly, and the outcome picks the next step. An empty result leads to decrypting the
        /// whole stored text and then decompressing it. A result starting with the !=!enc!=! marker
        /// has the marker stripped and is then decrypted. Any other result is decrypted and then
        /// decompressed, with failures logged.
        /// </summary>
        public void DecryptReceipt(IJournal journal)
        {
            //Try to just parse the text as XML...if it's valid, just leave it
            if (!XmlHelper.ValidateXML(journal.ReceiptText))
            {
                if (ZipArchive.ZipArchive.IsCompressed(journal.ReceiptText))
                {
                    //The receipt may be in the compressed format but lack any 
                    //encryption or header text, if so, try to decompress and 
                    //ignore any errors
                    string testedText = ZipArchive.ZipArchive.Decompress(journal.ReceiptText);
                    // Unlike the other branches, this path has no try/catch, so an exception here
                    // reaches the caller.
                    if (string.IsNullOrEmpty(testedText))
                    {
                        journal.ReceiptText = ZipArchive.ZipArchive.Decompress(Cryptographer.Decrypt(journal.ReceiptText));
                    }
                    else if (IsEncrypted(testedText))
                    {
                        // The marker is removed before decrypting, and the decrypted text is used
                        // as is, with no further decompression.
                        string decryptedText = Cryptographer.Decrypt(testedText.Replace("!=!enc!=!", string.Empty));
                        journal.ReceiptText = decryptedText;
                    }
                    else
                    {
                        try
                        {
                            string decryptedText = ZipArchive.ZipArchive.Decompress(Cryptographer.Decrypt(journal.ReceiptText));
                            journal.ReceiptText = decryptedText;
                        }
                        catch (Exception e)
                        {
                            // On failure, ReceiptText keeps its stored value and still goes
                            // through the XML clean-up below.
                            Logger.WriteException(e);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Text not recognised as compressed is treated as encrypted compressed
                        // data, the form CompressAndEncryptReceiptText writes.
                        string decryptedText = ZipArchive.ZipArchive.Decompress(Cryptographer.Decrypt(journal.ReceiptText));
                        journal.ReceiptText = decryptedText;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                    }
                }
            }

            // This runs only when the resulting text is not valid XML. "A & B" becomes
            // "A &amp; B".
            if (!XmlHelper.ValidateXML(journal.ReceiptText))
                journal.ReceiptText = FormatText(journal.ReceiptText);
            // Runs on every receipt, valid XML or not, as the final step.
            journal.ReceiptText = XmlHelper.CleanInvalidXmlChars(journal.ReceiptText);
        }

        private string FormatText(string text)
        {
            return text.Replace("&", "&amp;");
        }


        /// <summary>
        /// Null or empty text never counts as encrypted, and the prefix check uses the invariant
        /// culture.
        /// </summary>
        private bool IsEncrypted(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;

            return text.StartsWith("!=!enc!=!", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Goes through this factory's model mapping, so the JournalExt row comes back as an
        /// IJournal.
        /// </summary>
        private IJournal GetJournalExtByJournalID(int id)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_SINGLE_JOURNALEXT_BY_JOURNALID);
            getQuery.Parameters.AddWithValue("@ID", id);

            return this.OnGetFirstModel(getQuery);
        }
        #endregion

        #endregion Methods
    }
}
