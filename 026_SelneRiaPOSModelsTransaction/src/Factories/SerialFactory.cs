/*
 * Looks up and updates rows of the Serial table, which ties serial numbers to an item and to a
 * transaction entry. Most methods build a parameterized SqlCommand and pass it to OnGetFirstModel
 * for a single match or to OnExecuteQuery for a list. The serial-number lookups add one AND clause
 * for each non-blank serial field. GetByTransactionEntryIDs bulk-copies a list of IDs into a
 * short-lived table and joins against it, and UpdateSoldSerialById sets Status to 1 for one
 * serial.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Serial Factory.
    /// </summary>
    internal class SerialFactory : FactoryBase<ISerial, SerialModel>, ISerialFactory
    {
        #region Fields

        /// <summary>
        /// The text ends with a space so that the optional AND clauses can be appended directly.
        /// </summary>
        private const string SQL_SELECT_SERIAL_BY_ITEMID_AND_SERIALNUMBER = "SELECT * FROM [Serial] WHERE [ItemID]=@ItemID ";
        /// <summary>
        /// WHERE 1=1 lets every optional condition start with AND; if no condition is added, the
        /// query has no filter at all.
        /// </summary>
        private const string SQL_SELECT_Serial_BY_SerialNumber = "SELECT * FROM [Serial] Where 1=1 ";
        private const string SQL_SELECT_SERIAL_BY_TRANSACTIONENTRYID = "SELECT * FROM [Serial] WHERE [TransactionEntryID]=@TransactionEntryID ";
        private const string SQL_SELECT_SERIAL_BY_ID = "SELECT * FROM [Serial] WHERE [ID]=@ID ";
        /// <summary>
        /// Substring match: a row qualifies when any one of the three serial columns contains its
        /// search term.
        /// </summary>
        private const string SQL_SELECT_MULTIPLE_Serial_BY_SerialNumber = "SELECT * FROM [Serial] WHERE [ItemID]=@ItemID AND (SerialNumber like @SerialNumber1 OR SerialNumber2 like @SerialNumber2 OR SerialNumber3 like @SerialNumber3)";
        private const string SQL_SELECT_MULTIPLE_Serial_BY_ITEMID = "SELECT * FROM [Serial] WHERE [ItemID]=@ItemID";
        private static ISerialFactory instance;
        private const string UPDATE_SOLD_SERIAL = "UPDATE SERIAL SET Status =  1 WHERE ID=@ID";
        private const string SQL_SELECT_SERIAL_BY_ITEMID_AND_VOUCHERNUMBER = "SELECT * FROM [Serial] WHERE [ItemID]=@ItemID AND SerialNumber = @VoucherNumber";

        #endregion Fields

        #region Constructors

        /// <summary>
    /// Prevents a default instance of the <see cref="SerialFactory" /> class from being created.
    /// </summary>
        private SerialFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ISerialFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SerialFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        protected override string TableName
        {
            get { return "Serial"; }
        }

        #endregion Properties

        #region Methods

        public ISerial GetByItemIDAndSerialNumber(int id, string serialNumber1, string serialNumber2, string serialNumber3)
        {
            var command = new SqlCommand();
            var queryStr = SQL_SELECT_SERIAL_BY_ITEMID_AND_SERIALNUMBER;
            if (!string.IsNullOrWhiteSpace(serialNumber1))
            {
                queryStr = queryStr + "AND SerialNumber = @SerialNumber1 ";
                command.Parameters.AddWithValue("@SerialNumber1", serialNumber1);
            }

            if (!string.IsNullOrWhiteSpace(serialNumber2))
            {
                queryStr = queryStr + "AND SerialNumber2 = @SerialNumber2 ";
                command.Parameters.AddWithValue("@SerialNumber2", serialNumber2);
            }

            if (!string.IsNullOrWhiteSpace(serialNumber3))
            {
                queryStr = queryStr + "AND SerialNumber3 = @SerialNumber3 ";
                command.Parameters.AddWithValue("@SerialNumber3", serialNumber3);
            }

            command.CommandText = queryStr;
            // @ItemID is added last but is always needed, because the base text always uses it.
            command.Parameters.AddWithValue("@ItemID", id);
            return OnGetFirstModel(command);
        }

        /// <summary>
        /// With all three serials blank, the first row of the whole Serial table is returned.
        /// </summary>
        public ISerial GetBySerialNumber(string serialNumber1, string serialNumber2, string serialNumber3)
        {
            var command = new SqlCommand();
            var queryStr = SQL_SELECT_Serial_BY_SerialNumber;
            if (!string.IsNullOrWhiteSpace(serialNumber1))
            {
                queryStr = queryStr + " AND SerialNumber = @SerialNumber1 ";
                command.Parameters.AddWithValue("@SerialNumber1", serialNumber1);
            }

            if (!string.IsNullOrWhiteSpace(serialNumber2))
            {
                queryStr = queryStr + " AND SerialNumber2 = @SerialNumber2 ";
                command.Parameters.AddWithValue("@SerialNumber2", serialNumber2);
            }

            if (!string.IsNullOrWhiteSpace(serialNumber3))
            {
                queryStr = queryStr + " AND SerialNumber3 = @SerialNumber3 ";
                command.Parameters.AddWithValue("@SerialNumber3", serialNumber3);
            }

            command.CommandText = queryStr;
            return OnGetFirstModel(command);
        }

        public ISerial GetByTransactionEntryID(int transactionEntryID)
        {
            var command = new SqlCommand(SQL_SELECT_SERIAL_BY_TRANSACTIONENTRYID);
            command.Parameters.AddWithValue("@TransactionEntryID", transactionEntryID);
            return OnGetFirstModel(command);
        }

        /// <summary>
        /// Same lookup, run against the database named by connectionString.
        /// </summary>
        public ISerial GetByTransactionEntryID(int transactionEntryID, string connectionString)
        {
            var command = new SqlCommand(SQL_SELECT_SERIAL_BY_TRANSACTIONENTRYID);
            command.Parameters.AddWithValue("@TransactionEntryID", transactionEntryID);
            return OnGetFirstModel(connectionString, command);
        }

        public IEnumerable<ISerial> GetByTransactionEntryIDs(IList<int> transactionEntryIDs)
        {
            // Appends the current tick count to the table name so that separate calls normally get
            // separate tables.
            var tempSerial = string.Format("tempSerial{0}", DateTime.Now.Ticks);
            try
            {
                // SqlBulkCopy below opens its own connection, so the IDs go into a regular table
                // that other connections can see.
                OnExecuteScalar(new SqlCommand("CREATE TABLE " + tempSerial + " ([ID] int)"));
                DataTable dtTransIDs = new DataTable();
                dtTransIDs.Columns.Add("ID", typeof(int));
                // Each ID becomes one row, and duplicates are kept, so an ID listed twice returns
                // its serials twice in the join.
                foreach (int transactionID in transactionEntryIDs)
                {
                    var row = dtTransIDs.NewRow();
                    row["ID"] = transactionID;
                    dtTransIDs.Rows.Add(row);
                }

                using (SqlBulkCopy copy = new SqlBulkCopy(RHSettingsBase.ConnectionString))
                {
                    copy.DestinationTableName = tempSerial;
                    copy.WriteToServer(dtTransIDs);
                    copy.Close();
                }

                // The join keeps only serials whose TransactionEntryID is in the list; an empty
                // list gives no matches.
                SqlCommand command = new SqlCommand("SELECT* FROM [Serial] srl INNER JOIN " + tempSerial + " tempSrl ON tempSrl.ID = srl.TransactionEntryID");
                return OnExecuteQuery(RHSettingsBase.ConnectionString, command);
            }
            finally
            {
                // The finally block drops the table whether the query succeeded or threw.
                OnExecuteScalar(new SqlCommand("DROP TABLE " + tempSerial + ""));
            }
        }

        public ISerial GetByID(int id)
        {
            var command = new SqlCommand(SQL_SELECT_SERIAL_BY_ID);
            command.Parameters.AddWithValue("@ID", id);
            return OnGetFirstModel(command);
        }

        public IEnumerable<ISerial> GetCollectionByItemID(int itemID)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_Serial_BY_ITEMID);
            command.Parameters.AddWithValue("@ItemID", itemID);
            return OnExecuteQuery(command);
        }

        /// <summary>
        /// Each term is wrapped in % for a contains match. A null or empty term becomes %%, which
        /// matches any non-null value in its column, so that branch of the OR admits every serial
        /// of the item whose column is not null.
        /// </summary>
        public IEnumerable<ISerial> GetCollectionByItemIDAndSerialNumber(int id, string serialNumber1, string serialNumber2, string serialNumber3)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_Serial_BY_SerialNumber);
            command.Parameters.AddWithValue("@SerialNumber1", "%" + serialNumber1 + "%");
            command.Parameters.AddWithValue("@SerialNumber2", "%" + serialNumber2 + "%");
            command.Parameters.AddWithValue("@SerialNumber3", "%" + serialNumber3 + "%");
            command.Parameters.AddWithValue("@ItemID", id);
            return OnExecuteQuery(command);
        }

        /// <summary>
        /// The voucher number is compared exactly, and only against the SerialNumber column.
        /// </summary>
        public ISerial GetByItemIDAndVoucherNumber(int itemID, string voucherNumber)
        {
            var command = new SqlCommand(SQL_SELECT_SERIAL_BY_ITEMID_AND_VOUCHERNUMBER);
            command.Parameters.AddWithValue("@ItemID", itemID);
            command.Parameters.AddWithValue("@VoucherNumber", voucherNumber);
            return OnGetFirstModel(command);
        }
        /// <summary>
        /// Sets Status to 1 for the given ID and returns nothing; an unknown ID changes no rows.
        /// </summary>
        public void UpdateSoldSerialById(int id)
        {
            var command = new SqlCommand(UPDATE_SOLD_SERIAL);
            command.Parameters.AddWithValue("@ID", id);
            OnExecuteNonQuery(command);
        }

        #endregion Methods
    }
}
