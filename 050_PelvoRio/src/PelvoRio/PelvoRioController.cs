/*
 * Watches posted sales for a repeat of the previous sale and, when it finds one, writes a
 * diagnostic log file and alerts the cashier. The constructor hooks two events on the shared
 * ITransaction service. On each post, a snapshot of the live transaction is copied into a
 * TransactionValue through PropertyCopier and compared with the snapshot kept from the prior post.
 * That stored snapshot in _transactionOnPrevious is the only state carried between posts, and it
 * is replaced after every comparison. A custom action carrying a particular string arms a one-shot
 * test flag that forces the report path.
 */
using SelneRia.POS.Core.Shared.Services;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Helpers.ExtendedXmlSerializer;
using SelneRia.POS.Core.Shared.MetaData;
using ZenvoZo;

namespace PelvoRio
{
    /// <summary>
    /// MEF exports the class as an ICustomExtension, so the host discovers it and creates it
    /// through this export.
    /// </summary>
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("PelvoRio", "PelvoRio Loader", "SelneRia", "F2DAC854-851C-4B11-A358-4544D91103A4", 1, 0, 0)]
    public class PelvoRioController : ICustomExtension
    {
        /// <summary>
        /// Set by the custom action and cleared only when a report is made, so it stays armed
        /// through posts that return early and forces exactly one report.
        /// </summary>
        private bool _testActivated;
        /// <summary>
        /// Snapshot of the last post that had at least one item; it is null until the first such
        /// post, which is only stored and not compared.
        /// </summary>
        private TransactionValue _transactionOnPrevious;
        /// <summary>
        /// Set after a report and cleared again at the end of every post handler.
        /// </summary>
        private bool _isProcessed;
        private ITransaction Transaction { get; set; }
        private ITransactionViewModel TransactionViewModel { get; set; }

        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        /// <summary>
        /// Subscribes only when ITransaction is registered before this runs; otherwise Transaction
        /// stays null and the extension loads but checks nothing.
        /// </summary>
        public PelvoRioController()
        {
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
            }

            if (Transaction != null)
            {
                Transaction.TransactionEvent_PostedAfter += Transaction_TransactionEvent_PostedAfter;
                Transaction.CustomActionEvent += Transaction_CustomActionEvent;
            }
        }

        /// <summary>
        /// Only a string parameter equal to the fixed identifier below arms test mode, and the
        /// dialog confirms it; any other parameter is ignored.
        /// </summary>
        private void Transaction_CustomActionEvent(object parameter, EventArgs e)
        {
            if (!(parameter is string)) return;
            if (parameter.ToString() == "43CF52C6-8470-46E2-A0FF-DE5C904EBE59")
            {
                _testActivated = true;
                MessageBox.Show("Test Duplicated Transaction activated PelvoRio extension", "PelvoRio", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A post counts as a duplicate only when all five checks hold: the five money totals
        /// match, the item and tender sequences match element by element, both Number and
        /// Transaction_Number differ, and the time differs.
        /// </summary>
        private void CatchingDuplicatedTrans()
        {
            // Posts with no items neither compare nor replace the stored snapshot, so the next
            // non-empty post is compared with the last non-empty one.
            if (Transaction.TransactionItemCollection.Count == 0) return;
            bool isErrorFound = false;

            TransactionValue currentTransaction = PopulateTransactionModel();
            if (_transactionOnPrevious == null)
            {
                _transactionOnPrevious = currentTransaction;
                return;
            }

            var temp01 = (_transactionOnPrevious.Transaction_Total == currentTransaction.Transaction_Total && _transactionOnPrevious.Transaction_SubTotal == currentTransaction.Transaction_SubTotal && _transactionOnPrevious.Transaction_TotalWillBeTendered == currentTransaction.Transaction_TotalWillBeTendered && _transactionOnPrevious.Transaction_TotalTendered == currentTransaction.Transaction_TotalTendered && _transactionOnPrevious.Transaction_Change == currentTransaction.Transaction_Change);
            // SequenceEqual uses each element's default equality, so both collections must hold
            // equal elements in the same order.
            bool temp02 = _transactionOnPrevious.TransactionItemCollection.SequenceEqual(currentTransaction.TransactionItemCollection);
            bool temp03 = _transactionOnPrevious.TenderEntryCollection.SequenceEqual(currentTransaction.TenderEntryCollection);
            bool temp04 = (_transactionOnPrevious.Number != currentTransaction.Number && _transactionOnPrevious.Transaction_Number != currentTransaction.Transaction_Number);
            bool temp05 = (_transactionOnPrevious.Transaction_Time != currentTransaction.Transaction_Time);

            if (temp01 && temp02 && temp03 && temp04 && temp05)
            {
                isErrorFound = true;
            }
            // Test mode reaches the report even when the checks fail, but only once a baseline
            // snapshot exists.
            if (isErrorFound || _testActivated)
            {
                // A transaction number of 0 is shown as (NONE) and any other number n as (n),
                // giving a message such as "Duplication on (57)(time) and (58)(time)".
                string incNumber = _transactionOnPrevious.Transaction_Number == 0 ? "(NONE)" : string.Format("({0})", _transactionOnPrevious.Transaction_Number);
                string curncNumber = currentTransaction.Transaction_Number == 0 ? "(NONE)" : string.Format("({0})", currentTransaction.Transaction_Number);

                string dupMsg = string.Format("Duplication on {0}({1}) and {2}({3})", incNumber, _transactionOnPrevious.Transaction_Time, curncNumber, currentTransaction.Transaction_Time);
                LogErrorObject(dupMsg, currentTransaction);
                //Reset test activated
                _testActivated = false;

                //Reset Duplication Checking
                _isProcessed = true;
            }
            // The current snapshot becomes the baseline whether or not a duplicate was reported.
            _transactionOnPrevious = currentTransaction;
        }

        //Private Methods
        private void Transaction_TransactionEvent_PostedAfter(object sender, CancelEventArgs e)
        {
            // The flag is tested before the call and cleared after it, so anything the check sets
            // is reset before the next post.
            if (!_isProcessed) CatchingDuplicatedTrans();
            _isProcessed = false;
        }

        private void LogErrorObject(string errorData, TransactionValue currentTransaction)
        {
            //Store below data to log file:
            // + _transactionOnPrevious in XML, or JSON as fallback
            // + current transaction in XML, or JSON as fallback
            // + StackTrace
            // + error data

            //1 store error info
            string logFileContent = errorData + Environment.NewLine;
            // Environment.StackTrace records the call chain at the moment of logging, starting
            // from the post event.
            logFileContent += Environment.StackTrace + Environment.NewLine;

            //2 store transaction objects
            var transactionSerializer = new ExtendedXmlSerializer();
            // If XML serialization throws partway, the text already appended stays in the log and
            // the JSON sections follow it.
            try
            {
                //XML
                logFileContent += "<!-- Previous Transaction XML -->" + Environment.NewLine;
                logFileContent += transactionSerializer.Serialize(_transactionOnPrevious) + Environment.NewLine;
                logFileContent += "<!-- Current Transaction XML -->" + Environment.NewLine;
                logFileContent += transactionSerializer.Serialize(currentTransaction) + Environment.NewLine;
            }
            catch
            {
                // JSON failures are swallowed, so the file is still written, holding at least the
                // message and the stack trace.
                try
                {
                    //JSON
                    logFileContent += "<!-- Previous Transaction JSON -->" + Environment.NewLine;
                    logFileContent += JsonConvert.SerializeObject(_transactionOnPrevious) + Environment.NewLine;
                    logFileContent += "<!-- Current Transaction JSON -->" + Environment.NewLine;
                    logFileContent += JsonConvert.SerializeObject(currentTransaction) + Environment.NewLine;
                }
                catch { }
            }

            //3  write the file
            string preTransNumber = _transactionOnPrevious.Transaction_Number == 0 ? "(NONE)" : string.Format("({0})", _transactionOnPrevious.Transaction_Number);
            string curTransNumber = currentTransaction.Transaction_Number == 0 ? "(NONE)" : string.Format("({0})", currentTransaction.Transaction_Number);
            // The name embeds both numbers and the local time to the minute: the date as MMddyyyy,
            // then 905 for 9:05, since the hour has no leading zero.
            string dupFileName = string.Format("Duplication Transaction {0} - {1} - {2:MMddyyyy Hmm}.log", preTransNumber, curTransNumber, DateTime.Now);
            string ownerFolderName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string logFileFolder = Path.Combine(ownerFolderName, "SelneRia", "Logs", "PelvoRio");
            // The log folder is a fixed subfolder of the machine-wide common application data
            // folder and is created on first use.
            if (!Directory.Exists(logFileFolder)) Directory.CreateDirectory(logFileFolder);
            string dupFilePath = Path.Combine(logFileFolder, dupFileName);
            // A second report with the same numbers in the same minute replaces the earlier file
            // instead of appending to it.
            if (File.Exists(dupFilePath)) File.Delete(dupFilePath);
            using (StreamWriter sw = File.CreateText(dupFilePath))
            {
                sw.Write(logFileContent);
            }

            
            //4 message box
            MessageBox.Show("Duplicated Transaction found." + Environment.NewLine + errorData + "\nPlease check log file in: " + dupFilePath + "\n", "PelvoRio", MessageBoxButton.OK, MessageBoxImage.Warning);
            //5 open log folder
            Process.Start(new ProcessStartInfo { FileName = logFileFolder, UseShellExecute = true, Verb = "open" });
        }
        /// <summary>
        /// Each call creates a new TransactionValue filled from the live Transaction, so its
        /// value-typed members hold what the transaction had at post time.
        /// </summary>
        private TransactionValue PopulateTransactionModel()
        {
            // Get Transaction Object
            var temp = new TransactionValue();

            // Model to Model
            Helpers.PropertyCopier<ITransaction, TransactionValue>.Copy(Transaction, temp); // Copy old values to new instance            

            return temp;
        }
    }
}
