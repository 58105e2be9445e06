/*
 * Reads and writes accounts-receivable data through direct SqlClient queries and a shared
 * DataMapping helper. Each public AR_ method hands off to a private method of the same purpose.
 * Every read first checks RHSettingsBase.TestDBConnection, opens its own connection, and logs and
 * returns null or an empty string on failure instead of throwing. The app-data text is cached
 * after the first attempt that reaches the database, so later calls skip the query.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Contracts.Factories;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Implements IARFactory without deriving from a factory base class, so connection handling,
    /// mapping and error logging are written out in each private method.
    /// </summary>
    class ARFactory : IARFactory
    {
        private string SQL_SELECT_SINGLE_CUSTOMER_BY_ACCOUNTNUMBER = "SELECT * FROM [dbo].[AR_Account] WHERE Number =@Number";
        private string SQL_SELECT_SINGLE_ACCOUNTGROUP_BY_ID = "SELECT * FROM [dbo].[AR_AccountGroup] WHERE ID =@ID";

        /// <summary>
        /// Returns the due date of the most recently updated ledger entry that is still open
        /// (ClosingDate NULL) for the account whose Number matches; the join exists only to filter
        /// on the account number.
        /// </summary>
        private const string SQL_SELECT_DUE_DATE_BY_ACCOUNT_NUMBER =
            @"SELECT top 1 A.DueDate FROM AR_LedgerEntry AS A 
            left outer join AR_Account C on A.AccountID = C.ID
            WHERE((A.[ClosingDate] IS NULL) AND(C.Number =@Number)) 
            ORDER BY A.[LastUpdated] desc";

        /// <summary>
        /// The cached text is static and shared by every instance, but the _loaded flag belongs to
        /// each instance, so a new instance queries again and overwrites the shared value.
        /// </summary>
        private static string _appData;
        private bool _loaded = false;
        public DateTime? AR_GetLastDueDateByAccountNumber(string accountNumber)
        {
            return GetLastDueDateByAccountNumber(accountNumber);
        }

        public bool AR_AccountSave(IAR_Account arAccount)
        {
            return InsertOrUpdateARAccount(arAccount);
        }

        public bool AR_AccountLinkSave(IAR_AccountLink arAccountLink)
        {
            return InsertOrUpdateARAccountLink(arAccountLink);
        }

        /// <summary>
        /// True only when GetAR_Account returns a row; a failed connection test or a logged query
        /// error also gives false.
        /// </summary>
        public bool AR_IsCreatedARAccount(string customerNumber)
        {
            return (GetAR_Account(customerNumber) != null);
        }

        public string AR_GetRR_AppData()
        {
            return GetRR_AppData();
        }

        public IAR_AccountGroup AR_GetAccountGroup(int accountGroupID)
        {
            return GetArAccountGroup(accountGroupID);
        }

        #region Private Method

        private DateTime? GetLastDueDateByAccountNumber(string accountNumber)
        {
            // When the connection test fails, the method returns null without logging anything.
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(SQL_SELECT_DUE_DATE_BY_ACCOUNT_NUMBER, connection);
                    cmd.Parameters.AddWithValue("@Number", accountNumber);
                    try
                    {
                        connection.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // The loop returns on the first row. If the text cannot be parsed,
                                // as for a NULL due date whose DBNull text is empty, TryParse
                                // leaves DateTime.MinValue and that value is returned rather than
                                // null.
                                DateTime date = DateTime.MinValue;
                                DateTime.TryParse(dr["DueDate"].ToString(),out date);
                                return date;
                            }
                        }
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            return null;
        }

        private bool InsertOrUpdateARAccount(IAR_Account arAccount)
        {
            // An ID of 0 marks a new account. InsertData's return value is stored as the new ID,
            // and -1 is treated as a failed insert.
            if (arAccount.ID == 0)
            {
                arAccount.ID = SelneRia.POS.Core.Shared.Utilities.DataMapping.InsertData<AR_AccountModel>(RHSettingsBase.ConnectionString, arAccount as AR_AccountModel, "AR_Account", "Role", false);
                return !(arAccount.ID == -1);
            }
            else
            {
                return SelneRia.POS.Core.Shared.Utilities.DataMapping.UpdateData<AR_AccountModel>(RHSettingsBase.ConnectionString, arAccount as AR_AccountModel, "AR_Account");
            }
        }

        private bool InsertOrUpdateARAccountLink(IAR_AccountLink arAccountLink)
        {
            // Tries an update first and inserts only when the update reports false. Success is
            // judged from LinkID, so after a successful update the link's existing LinkID decides
            // the result.
            if (!SelneRia.POS.Core.Shared.Utilities.DataMapping.UpdateData<IAR_AccountLink>(RHSettingsBase.ConnectionString, arAccountLink, "AR_AccountLink"))
            {
                arAccountLink.LinkID = SelneRia.POS.Core.Shared.Utilities.DataMapping.InsertData<AR_AccountLinkModel>(RHSettingsBase.ConnectionString, arAccountLink as AR_AccountLinkModel, "AR_AccountLink", null, true);
            }
            return !(arAccountLink.LinkID == -1);
        }

        private IAR_Account GetAR_Account(string accountNumber)
        {
            ObservableCollection<AR_AccountModel> list = new ObservableCollection<AR_AccountModel>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(SQL_SELECT_SINGLE_CUSTOMER_BY_ACCOUNTNUMBER, connection);
                    cmd.Parameters.AddWithValue("@Number", accountNumber);
                    try
                    {
                        connection.Open();
                        // The reader's rows are mapped to models, and only the first match is
                        // returned; any further rows with the same number are ignored.
                        list = new ObservableCollection<AR_AccountModel>(DataMapping.Map<AR_AccountModel>(cmd.ExecuteReader()));
                        connection.Close();
                        if (list.Count > 0)
                        {
                            return list[0];
                        }
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            return null;
        }

        private string GetRR_AppData()
        {
            // Once a query has run, the cached value is returned even if it is null or the earlier
            // attempt failed.
            if (_loaded)
                return _appData;

            string str = "SELECT [TEXT] FROM RR_APPDATA WHERE ID = 101100001";

            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(str, connection);
                    try
                    {
                        connection.Open();
                        // ExecuteScalar returns null when no row matches, so the cached value can
                        // be null. A DBNull TEXT value makes the cast throw, which the catch below
                        // handles.
                        string text = (string)cmd.ExecuteScalar();
                        _appData = text;
                        _loaded = true;
                        return text;
                    }
                    catch (Exception ex)
                    {
                        // Marking the value as loaded on error stops later calls from retrying;
                        // they return whatever _appData already holds. A failed connection test,
                        // by contrast, leaves _loaded false, so the next call tries again.
                        _loaded = true;
                        Logger.WriteException(ex);
                        return String.Empty;
                    }
                }
            }
            return String.Empty;
        }


        /// <summary>
        /// Follows the same steps as GetAR_Account but filters on the group ID and maps
        /// AR_AccountGroupModel rows.
        /// </summary>
        private IAR_AccountGroup GetArAccountGroup(int accountGroupID)
        {
            ObservableCollection<AR_AccountGroupModel> list = new ObservableCollection<AR_AccountGroupModel>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(SQL_SELECT_SINGLE_ACCOUNTGROUP_BY_ID, connection);
                    cmd.Parameters.AddWithValue("@ID", accountGroupID);
                    try
                    {
                        connection.Open();
                        list = new ObservableCollection<AR_AccountGroupModel>(DataMapping.Map<AR_AccountGroupModel>(cmd.ExecuteReader()));
                        connection.Close();
                        if (list.Count > 0)
                        {
                            return list[0];
                        }
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            return null;
        }

        #endregion Private Method
    }
}
