/*
 * Writes a snapshot of the current POS transaction to a log file whenever the transaction raises
 * its AR write-log event, then warns the user and opens the log folder. The constructor resolves
 * the transaction and its view model from the shared ServiceProvider singleton and subscribes the
 * handler. The handler calls LogErrorObject, which builds a TransactionValue copy through
 * PopulateTransactionModel and PropertyCopier. It then serializes that copy as XML, or as JSON if
 * XML fails, into a per-transaction file.
 */
using System;
using System.IO;
using System.ComponentModel.Composition;
using System.Diagnostics;

using System.Windows;

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Services;

using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Helpers.ExtendedXmlSerializer;
using SelneRia.POS.Contracts;
using Newtonsoft.Json;

namespace MELDADEXDemoCatchingAR
{
    public enum EventType
    {
        TransactionEvent_Completed,
        TransactionEvent_PostCompleted,
        TransactionEvent_PostedBefore,
        TransactionEvent_PostedAfter
    }
    /// <summary>
    /// Exported through MEF as ICustomExtension so the host can discover and construct this class.
    /// </summary>
    [Export(typeof(ICustomExtension))]    
    [ExtensionMetadata("MELDADEXDemoCatchingAR",
                       "MELDADEXDemoCatchingAR Loader",
                       "SelneRia",
                       "F2DAC854-851C-4B11-A358-4544D91103A4",
                       1,
                       0,
                       0)]

    public class MELDADEXDemoCatchingARController : ICustomExtension
    {

        private ITransaction Transaction { get; set; }

        private ITransactionViewModel TransactionViewModel { get; set; }

        private bool _testAR    = false;
        private ServiceProvider serviceProvider = ServiceProvider.Instance;

        /// <summary>
        /// Precondition: ITransaction must already be registered, because the event subscription
        /// below uses Transaction without a null check.
        /// </summary>
        public MELDADEXDemoCatchingARController()
        {
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
            }

            Transaction.AREvent_InvokeWriteLogHandler += new AREventInvokeWriteLogHandler(Transaction_AREvent_InvokeWriteLogHandler);

        }

        /// <summary>
        /// The AR account argument is ignored; every raised event produces a full transaction log.
        /// </summary>
        private void Transaction_AREvent_InvokeWriteLogHandler(IAR_Account accountAR )
        {

            LogErrorObject();
        }

        private void CatchingAR(EventType eventType)
        {
            var test = Transaction.SelectedTenderEntry.Tender.AdditionalDetailType;            
        }


        /// <summary>
        /// Serialization failures are swallowed, but directory, file, message box and process
        /// errors propagate to the event raiser.
        /// </summary>
        private void LogErrorObject()
        {
            var tranXmlString = string.Empty;

            ZenvoZo.TransactionValue transactionForWrite = PopulateTransactionModel();

            var xmlSerializer = new ExtendedXmlSerializer();
            //Add the Transaction present in the Transaction object in xml
            try
            {
                tranXmlString += "<!-- Transaction XML -->" + Environment.NewLine;
                // If Serialize throws, the XML header has already been appended, so the file then
                // holds both headers before the JSON body. If both serializers fail, the file
                // holds only the headers.
                tranXmlString += xmlSerializer.Serialize(transactionForWrite) + Environment.NewLine; //add transaction node in the file
            }
            catch
            {
                try
                {
                    tranXmlString += "<!-- Transaction JSON -->" + Environment.NewLine;
                    tranXmlString += JsonConvert.SerializeObject(transactionForWrite) + Environment.NewLine; //add transaction node in the file
                }
                catch { }

            }

            // A transaction number of 0 gives "(NONE)"; 42 gives "(42)". The time part uses an
            // hour without a leading zero, so 9:05 becomes "905" and 14:30 becomes "1430".
            string tranNumber = Transaction.Transaction_Number == 0 ? "(NONE)" : string.Format("({0})", Transaction.Transaction_Number);
            string errorFileName = string.Format("AR Log - {0} - {1:MMddyyyy Hmm}.log", tranNumber, DateTime.Now);

            // CreateDirectory also creates the SelneRia and Logs levels when missing.
            var errorLogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Logs", "MELDADEXDemoCatchingAR");
            if (!Directory.Exists(errorLogFolderPath))
                Directory.CreateDirectory(errorLogFolderPath);

            // The name has minute resolution, so a second event for the same transaction number
            // within one minute replaces the earlier log.
            string errorForFilePath = Path.Combine(errorLogFolderPath, errorFileName);

            //delete the file exist ? delete it and write a new one
            if (File.Exists(errorForFilePath))
                File.Delete(errorForFilePath);
            //write the file on the path
            using (StreamWriter writer = File.CreateText(errorForFilePath))
            {
                
                writer.Write(tranXmlString);
            }

            // The message box is modal, so the folder opens only after the user clicks OK.
            MessageBox.Show( "AR gets issue." + Environment.NewLine + "\nPlease check log file in: "
                + errorForFilePath + "\n", nameof(MELDADEXDemoCatchingAR), MessageBoxButton.OK, MessageBoxImage.Warning); //open message box for inform error

            // Shell execution with the "open" verb on a directory path opens the folder in the
            // system file browser.
            Process.Start(new ProcessStartInfo()
            {
                FileName = errorLogFolderPath,
                UseShellExecute = true,
                Verb = "open"
            });
            return;
        }

        /// <summary>
        /// Reference-typed properties in the snapshot point at the same objects as the live
        /// transaction. Get-only properties of TransactionValue stay at their defaults because
        /// PropertyCopier skips them.
        /// </summary>
        private ZenvoZo.TransactionValue PopulateTransactionModel()
        {
            var transactionValue = new ZenvoZo.TransactionValue();
            ZenvoZo.Helpers.PropertyCopier<ITransaction, ZenvoZo.TransactionValue>.Copy(Transaction, transactionValue);
            return transactionValue;
        }
    }




}
