/*
 * Stores cashier passwords in the PasswordHistory table and checks whether a password matches one
 * of a cashier's recent entries. Rows are keyed by the cashier ID in the ID column, and
 * LastUpdated gives their order. CheckPasswordHistoryByCashierIDAndPassword reads the newest rows,
 * decrypts each one and compares it with the candidate.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System;
    using System.Linq;

    /// <summary>
    /// Password History factory.
    /// </summary>
    internal class PasswordHistoryFactory : FactoryBase<IPasswordHistory, PasswordHistoryModel>, IPasswordHistoryFactory
    {
        #region Fields

        /// <summary>
        /// Backing field for Instance, created on the first read.
        /// </summary>
        private static IPasswordHistoryFactory instance;
        /// <summary>
        /// {0} is the number of recent rows to read and {1} is the cashier ID; the newest rows come
        /// first.
        /// </summary>
        private const string SQL_SELECT_SINGLE_BY_ID = "SELECT TOP({0}) * FROM [PasswordHistory] WHERE [ID]={1} ORDER BY LastUpdated DESC";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="PasswordHistoryFactory"/> class from being created.
        /// </summary>
        private PasswordHistoryFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IPasswordHistoryFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PasswordHistoryFactory();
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
            get { return "PasswordHistory"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Stamps the row with the local time so it sorts as the newest entry, and returns false
        /// only when OnInsert gives -1. Since the check decrypts stored values, the password is
        /// expected here in its encrypted form.
        /// </summary>
        public bool Insert(int cashierID, string password)
        {
            var cashier = new PasswordHistoryModel();
            cashier.ID = cashierID;
            cashier.Password = password;
            cashier.LastUpdated = DateTime.Now;

            return OnInsert(cashier) == -1 ? false : true;
        }

        /// <summary>
        /// A keepPasswordHistory of 3 compares the candidate with the three latest entries; a value
        /// of 0 reads no rows, so the result is false.
        /// </summary>
        public bool CheckPasswordHistoryByCashierIDAndPassword(int cashierID, string password, int keepPasswordHistory)
        {
            var firstModel = OnExecuteQuery(string.Format(SQL_SELECT_SINGLE_BY_ID, keepPasswordHistory, cashierID));

            if (firstModel != null)
            {
                foreach (var aPassword in firstModel)
                {
                    try
                    {
                        var decPassword = Cryptographer.Decrypt(aPassword.Password);
                        if (decPassword == password)
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        // An entry that fails to decrypt is skipped rather than ending the whole
                        // check.
                        continue;
                    }
                }
            }

            return false;
        }

        #endregion Methods
    }
}
