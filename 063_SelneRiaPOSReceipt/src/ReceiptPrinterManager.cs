/*
 * Process-wide manager that holds the current print parameters and the current print session.
 * InitPrintSession stores the connection, register, batch, cashier and transaction type. It then
 * loads the batch, wraps it as report receipt data, and opens a session on printer 1.
 * GetXmlReceipt reads the session's final XML, which is built lazily at that point. Printer
 * objects are created once per number and reused across sessions.
 */
using System.Collections.Generic;
using SelneRia.POS.Receipt.Models;
using SelneRia.POS.Receipt.Models.Information;
using SelneRia.POS.Receipt.Models.ReceiptData;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Receipt
{
    internal class ReceiptPrinterManager
    {
        private string _connectionString;
        private int _batchNumber;
        private TransactionType _transactionType;
        private int _registerNumber;
        private int _cashierID;

        private IConfiguration _configuration;

        #region Singleton
        /// <summary>
        /// Created on first access to Instance; the same object is then shared by all callers.
        /// </summary>
        static ReceiptPrinterManager instance;
        
        public static ReceiptPrinterManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReceiptPrinterManager();
                }
                return instance;
            }
        }
        #endregion
        #region Public Properties

        public PrintSession CurrentPrintSession { get; private set; }

        public IBatch BatchCurrent
        {
            get
            {                
                // Not cached: each read makes a new ReceiptFactory and looks up the open batch for
                // the current ConnectionString and RegisterNumber.
                ReceiptFactory factory = new ReceiptFactory();
                return factory.Batch_GetCurrentOpenBatch(ConnectionString, RegisterNumber);
            }
        }
      
        public string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
            }
        }

        public int BatchNumber
        {
            get { return _batchNumber; }
            set
            {
                _batchNumber = value;
            }
        }

        public int RegisterNumber
        {
            get { return _registerNumber; }
            set
            {
                _registerNumber = value;
            }
        }

        public int CashierID
        {
            get { return _cashierID; }
            set
            {
                _cashierID = value;
            }
        }

        public TransactionType TransactionType
        {
            get { return _transactionType; }
            set
            {
                _transactionType = value;
            }
        }

        public IConfiguration Configuration
        {
            get
            {
                // Each read fetches the configuration anew, and Printer reads it several times per
                // template choice.
                return new ReceiptFactory().Configuration_Get();
            }
        }
        
        #endregion

        public void InitPrintSession(string connectionString, int registerNumber, int batchNumber, int cashierID, TransactionType transactionType)
        {
            ConnectionString = connectionString;
            RegisterNumber = registerNumber;
            TransactionType = transactionType;
            BatchNumber = batchNumber;
            CashierID = cashierID;    
            // The batch is looked up by batch number alone. The stored TransactionType is not
            // passed on here; the template is later chosen from ReceiptData.TransactionType.
            var factory = new ReceiptFactory();
            var batch = factory.Batch_GetByBatchNumber(batchNumber);
            // Report sessions always use printer 1, are not gift receipts, and have no explicit
            // template.
            InitPrintSession(batch, 1, false);
        }

        public void InitPrintSession(IBatch batch, int printerNumber, bool isGift)
        {
            // Every batch session built here uses ReportReceiptData.
            IReceiptData receiptData = null; ;
            receiptData = new ReportReceiptData(batch);
            InitPrintSession(printerNumber, receiptData, isGift);
        }

        public void InitPrintSession(int printerNumber, IReceiptData receiptData, bool isGift)
        {
            // A null template means the session loads it lazily from the printer configuration.
            InitPrintSession(printerNumber, receiptData, isGift, null);
        }

        public void InitPrintSession(int printerNumber, IReceiptData receiptData, bool isGift, string template)
        {
            // Each printer number gets one Printer object, created the first time it is used and
            // kept in printers afterwards.
            if (!printers.ContainsKey(printerNumber))
                printers.Add(printerNumber, new Printer(printerNumber));
            // Each call replaces the previous session. The initializer sets Template last, so an
            // explicit template is not cleared by the ReceiptData assignment before it.
            CurrentPrintSession = new PrintSession
            {
                Printer = printers[printerNumber],
                ReceiptData = receiptData,
                IsGift = isGift,
                Template = template
            };
        }

        public string GetXmlReceipt()
        {
            // Returns empty before any session exists; otherwise reading FinalXMLReceipt may
            // trigger the template load and XML build.
            if (CurrentPrintSession == null)
                return string.Empty;
            else
                return CurrentPrintSession.FinalXMLReceipt;
        }

        private Dictionary<int, Printer> printers = new Dictionary<int, Printer>();
    }
}
