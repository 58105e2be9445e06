/*
 * Queues an accounts-receivable record for synchronisation to the central server after each posted
 * transaction. The constructor resolves the shared transaction service and subscribes to its
 * post-completed event. The handler checks for a registered account-transaction service and picks
 * an XML rule file by transaction type. It then generates a select job for the matching
 * AR_Transaction row and adds it to the job holder under a sync GUID built from current settings.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using MELDADEX.Central.Communication.ObjectFactory;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.SyncClientHelper.Helpers;

namespace MELDADEXDemoCentralARSync
{
    /// <summary>
    /// The Export attribute makes the class discoverable through MEF as an ICustomExtension, and
    /// the metadata attribute supplies its name, loader text, identifier and version numbers.
    /// </summary>
    [Export(typeof(ICustomExtension))]
    [SelneRia.POS.Core.Shared.MetaData.ExtensionMetadata("MELDADEXDemoCentralARSyncController", "MELDADEXDemoCentralARSyncController Loader", "SelneRia", "F2DAC854-851C-4B11-A358-4544D91103A4", 1, 0, 0)]
    public class MELDADEXDemoCentralARSyncController : ICustomExtension
    {
        #region Private Declarations
        /// <summary>
        /// Stays null when ITransaction is not registered at construction, and in that case no
        /// handler is attached.
        /// </summary>
        private ITransaction Transaction { get; set; }
        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        #endregion

        #region Constructors
        public MELDADEXDemoCentralARSyncController()
        {

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            // Subscribed once at construction when the transaction service is registered, so
            // this handler then runs after every posted transaction.
            if (Transaction != null)
            {
                Transaction.TransactionEvent_PostCompleted += Transaction_TransactionEvent_PostCompleted;
            }
        }
        #endregion

        #region Functions 

        /// <summary>
        /// Transaction_TransactionEvent_PostCompleted
        /// </summary>
        private async void Transaction_TransactionEvent_PostCompleted(int transactionNumber, TransactionType transactionType)
        {
              // Nothing is queued unless an account-transaction service is registered at the
              // moment the post completes.
              if (SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance.IsRegistered(typeof(IAccountTranBase)))
                {
                    IAccountTranBase arTran = (IAccountTranBase)SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance.GetService(typeof(IAccountTranBase));
                    if (arTran != null)
                    {
                        string _rootPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Extensions", "MELDADEXDemoCentralARSync", "RuleFiles");
                        string ruleFile = string.Empty;
                        // The ID is formatted straight into the filter text, so an ARTransactionID
                        // of 42 gives SELECT TOP(1) * FROM [AR_Transaction] WHERE [ID] = 42, which
                        // selects at most one row.
                        string whereString = string.Format("SELECT TOP(1) * FROM [AR_Transaction] WHERE [ID] = {0}", arTran.ARTransactionID);
                    // The type is read from the Transaction property, not from the transactionType
                    // parameter. Account payments use the PaymentOnAccount rule, and every other
                    // type uses PaidOnAccount.
                    if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment)
                    {
                        ruleFile = System.IO.Path.Combine(_rootPath, "PaymentOnAccount", "AR_Payment.xml");
                    }
                    else
                    {
                        ruleFile = System.IO.Path.Combine(_rootPath, "PaidOnAccount", "AR_Transaction.xml");
                    }
                    // One open connection serves both job generation and queuing, since both calls
                    // receive it.
                    using (SqlConnection sqlConn = RHSqlConnectionHelper.CreateSqlConnection(DataFactory.ConnectionString))
                        {
                            sqlConn.Open();
                            using (MELDADEX.Communication.Core.Generators.SqlBOGenerator generator = new MELDADEX.Communication.Core.Generators.SqlBOGenerator(sqlConn))
                            {
                                MELDADEX.Communication.Core.Models.BusinessObject bObj = generator.GenerateJob(ruleFile, MELDADEX.Communication.Core.Models.Enums.JobOperation.Select, MELDADEX.Communication.Core.Models.Destination.Central, whereString);
                                Guid syncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                                await DataFactory.AddJobToHolder(bObj, syncGuid, MELDADEX.Communication.Core.Models.Destination.Central, null, sqlConn);
                            }
                        }
                        // Removing the service after queuing means a later post queues a job only
                        // if the service has been registered again by then.
                        SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance.UnRegisterService(typeof(IAccountTranBase));                        
                    }
                }            
        }
        #endregion
    }
}
