/*
 * Coordinates receipt and report printing for a register. A single shared instance keeps a table
 * of numbered printers, the current print session and two on-screen preview printers. A caller
 * first builds a session with one of the InitPrintSession overloads, which choose transaction or
 * report receipt data and bind it to a numbered printer. Print then turns the session's final XML
 * receipt into a node tree and sends it to that printer. The other Print overload and
 * PrintAdHocSlip find or create a printer by name and type, and GetPreview renders XML into pages
 * through the report or receipt preview printer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Builders;
using SelneRia.POS.Device.NewReceiptPrinter.Framework;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData;
using SelneRia.POS.Receipt;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.Printer;
using SelneRia.POS.Receipt.Printers;
using SharedConstants = SelneRia.POS.Core.Shared.SharedConstants;

namespace SelneRia.POS.Device.NewReceiptPrinter
{
    /// <summary>
    /// Every caller shares one printer table and one current session, so each InitPrintSession call
    /// replaces whatever session an earlier caller set up.
    /// </summary>
    public class ReceiptPrinterManager : UIBase
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static ReceiptPrinterManager instance;

        /// <summary>
        /// Keyed by printer number. The constructor adds printer 1, and InitPrinter and
        /// InitPrintSession add other numbers when they are missing, so the lookups by number in
        /// those methods always find an entry.
        /// </summary>
        private Dictionary<Int32, Printer> printers = new Dictionary<int, Printer>();

        private WindowReceiptPrinter printPreviewPrinter;

        /// <summary>
        /// Kept apart from the receipt preview printer and built with extra constructor flags, so
        /// report previews and receipt previews each keep their own pages.
        /// </summary>
        private WindowReceiptPrinter reportPrintPreviewPrinter;

        public ReceiptPrinterManager()
        {
            this.printers.Add(1, new Printer(1));
        }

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

        /// <summary>
        /// Null until an InitPrintSession overload runs, and null again after ClearPrintSession.
        /// Both Print overloads that read FinalXMLReceipt and the non-report branch of GetPreview
        /// dereference it, so they need a session first.
        /// </summary>
        public PrintSession CurrentPrintSession { get; private set; }

        public WindowReceiptPrinter PrintPreviewPrinter
        {
            get
            {
                if (printPreviewPrinter == null)
                {
                    printPreviewPrinter = new WindowReceiptPrinter(string.Empty);
                }

                return printPreviewPrinter;
            }
        }

        public WindowReceiptPrinter ReportPrintPreviewPrinter
        {
            get
            {
                if (reportPrintPreviewPrinter == null)
                {
                    reportPrintPreviewPrinter = new WindowReceiptPrinter(string.Empty, false, true);
                }

                return reportPrintPreviewPrinter;
            }
        }

        /// <summary>
        /// Registers the printer number if needed, then opens the device only when the sharing
        /// option is explicitly false. A missing transaction or configuration makes the comparison
        /// null rather than false, so nothing is opened. For example, printer 2 with an OPOS
        /// Printer2Type is opened, and printer 3 is only registered.
        /// </summary>
        public void InitPrinter(Int32 printerNumber)
        {
            if (!printers.ContainsKey(printerNumber))
            {
                printers.Add(printerNumber, new Printer(printerNumber));
            }

            if (Transaction?.Configuration?.ConfigurationOptions
                ?.POS_ShareTheOPOSPrinterWithOtherApplications == false)
            {
                // Only printers 1 and 2 consult the register's printer types. A missing register
                // counts as Client, which never opens, and any other printer number is never opened here.
                var isOpened = printerNumber == 1
                    ? (Transaction.Configuration.Register?.Printer1Type ?? PrinterType.Client) != PrinterType.Client
                    : printerNumber == 2
                        ? (Transaction.Configuration.Register?.Printer2Type ?? PrinterType.Client) != PrinterType.Client
                        : false;

                if (isOpened)
                    printers[printerNumber].ReceiptPrinter.Open();
            }
        }

        /// <summary>
        /// Closes every printer in the table, including entries that InitPrinter registered but
        /// never opened.
        /// </summary>
        public void ClosePrinters()
        {
            foreach (Printer printer in printers.Values)
            {
                printer.ReceiptPrinter.Close();
            }
        }

        /// <summary>
        /// A report session for the batch of the given number, on printer one and never as a gift
        /// receipt. The register's transaction takes the report's type, which the report data and
        /// the template choice read; the batch, register and configuration are the register's own.
        /// </summary>
        public void InitPrintSession(string connectionString, int registerNumber, int batchNumber, int cashierID, TransactionType transactionType)
        {
            Transaction.Transaction_TransactionType = transactionType;
            // The report's batch is looked up by number. This session always uses printer 1 and is
            // never a gift receipt.
            InitPrintSession(Transaction.Batch_GetByBatchNumber(batchNumber), 1, false);
        }

        public void InitPrintSession(Int32 printerNumber, Boolean isGift)
        {
            // Uses the register's current batch.
            this.InitPrintSession(Transaction.BatchCurrent, printerNumber, isGift);
        }

        public void InitPrintSession(IBatch batch, Int32 printerNumber, Boolean isGift)
        {
            IReceiptData receiptData = null;
            // Transaction receipt data is used only for a non-report type whose batch is absent or
            // not ExpiredSubOptimal. A report type, or an ExpiredSubOptimal batch, takes the
            // report branch.
            if (ReceiptHelper.IsReport(Transaction.Transaction_TransactionType) == false
                && (batch == null || batch.Status != BatchStatus.ExpiredSubOptimal))
            {
                receiptData = new TransactionReceiptData(isGift);
            }
            else
            {
                // Reuses the existing report data when the session already holds a report for the
                // same batch number and the same transaction type. For example, a second preview
                // of batch 7 with the same type keeps its data, while batch 8 or another type
                // builds new ReportReceiptData.
                if (CurrentPrintSession != null && CurrentPrintSession.ReceiptData != null
                    && CurrentPrintSession.ReceiptData is ReportReceiptData
                    && ((ReportReceiptData) CurrentPrintSession.ReceiptData).BatchNumber == batch.BatchNumber
                    && CurrentPrintSession.TransactionType == Transaction.Transaction_TransactionType)
                {
                    receiptData = CurrentPrintSession.ReceiptData;
                }
                else
                {
                    receiptData = new ReportReceiptData(batch);
                }
            }

            this.InitPrintSession(printerNumber, receiptData, isGift);
        }

        public void InitPrintSession(Int32 printerNumber, IReceiptData receiptData, Boolean isGift)
        {
            // No template is passed.
            this.InitPrintSession(printerNumber, receiptData, isGift, null);
        }

        public void InitPrintSession(Int32 printerNumber, IReceiptData receiptData, Boolean isGift, String template)
        {
            // Duplicate printing is off for this overload.
            this.InitPrintSession(printerNumber, receiptData, isGift, false, template);
        }

        public void ClearPrintSession()
        {
            CurrentPrintSession = null;
        }

        /// <summary>
        /// The transaction type is captured when the session is created, and the reuse check in the
        /// batch overload compares against this stored value later.
        /// </summary>
        public void InitPrintSession(Int32 printerNumber, IReceiptData receiptData, Boolean isGift,
            Boolean printDuplicate, String template)
        {
            if (!printers.ContainsKey(printerNumber))
            {
                printers.Add(printerNumber, new Printer(printerNumber));
            }

            this.CurrentPrintSession = new PrintSession
            {
                Printer = printers[printerNumber],
                ReceiptData = receiptData,
                IsGift = isGift,
                PrintDuplicate = printDuplicate,
                Template = template,
                TransactionType = Transaction.Transaction_TransactionType
            };
        }

        public void Print(string printerName, PrinterType printerType, Boolean isGift, Boolean isShowdialog = false)
        {
            // With no final receipt XML, the user sees a warning and nothing is printed.
            if (string.IsNullOrEmpty(CurrentPrintSession.FinalXMLReceipt))
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE,
                MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            this.Print(printerName, printerType, isGift, CurrentPrintSession.FinalXMLReceipt, isShowdialog);
        }

        public void Print(string printerName, PrinterType printerType, Boolean isGift, string currentXML, Boolean isShowdialog = false)
        {
            // A printer already in the table with a matching name is reused. Otherwise a new
            // device is built for OPOS or Client types. Any other type leaves it null, so nothing
            // prints. A newly built device is not added to the table.
            var receiptPrinter = printers.Values.FirstOrDefault(o => o.ReceiptPrinter.PrinterName == printerName)
                                      ?.ReceiptPrinter;

            if (receiptPrinter == null)
            {
                switch (printerType)
                {
                    case PrinterType.Opos:
                        receiptPrinter = new OposReceiptPrinter(printerName);
                        break;
                    case PrinterType.Client:
                        receiptPrinter = new WindowReceiptPrinter(printerName, isShowdialog);                        
                        break;
                }
            }

            if (receiptPrinter != null)
            {

                INode aceptaXmlInfo = new XMLReceiptBuilder().SerializeDocument(currentXML);

                // The duplicate flag comes from the session, or is false when there is no session.
                receiptPrinter.Print(aceptaXmlInfo, isGift, CurrentPrintSession?.PrintDuplicate??false);
            }
        }

        /// <summary>
        /// Always builds a new printer from the type and never looks in the table. The duplicate
        /// flag is not passed to Print.
        /// </summary>
        public void PrintAdHocSlip(string printerName, PrinterType printerType, Boolean isGift, string currentXML, Boolean isShowdialog = false)
        {
            IReceiptPrinter receiptPrinter = null;

            switch (printerType)
            {
                case PrinterType.Opos:
                    receiptPrinter = new OposReceiptPrinter(printerName);
                    break;
                case PrinterType.Client:
                    receiptPrinter = new WindowReceiptPrinter(printerName, isShowdialog);
                    break;
            }

            if (receiptPrinter != null)
            {

                INode aceptaXmlInfo = new XMLReceiptBuilder().SerializeDocument(currentXML);

                receiptPrinter.Print(aceptaXmlInfo, isGift);
            }
        }

        public void Print()
        {
            if (string.IsNullOrEmpty(CurrentPrintSession.FinalXMLReceipt))
            {
                // A missing receipt shows a warning only for SoftTotals. Every other transaction
                // type returns without a message.
                if (Transaction.Transaction_TransactionType == TransactionType.SoftTotals)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                
                return;
            }

            INode aceptaXmlInfo = new XMLReceiptBuilder().SerializeDocument(CurrentPrintSession.FinalXMLReceipt);

            // Prints on the session's own printer, using the gift and duplicate flags stored in
            // the session.
            CurrentPrintSession.Printer.ReceiptPrinter.Print(aceptaXmlInfo, CurrentPrintSession.IsGift, CurrentPrintSession.PrintDuplicate);
        }

        public string GetXmlReceipt()
        {
            // Returns an empty string when there is no session. Otherwise it returns
            // FinalXMLReceipt as it stands, which may itself be empty.
            if (CurrentPrintSession == null)
            {
                return string.Empty;
            }

            return CurrentPrintSession.FinalXMLReceipt;
        }

        public IList<UIElement> GetPreview(string xmlReceipt, TransactionType transactionType)
        {
            // Blank input returns an empty list before either preview printer is created.
            if (string.IsNullOrWhiteSpace(xmlReceipt))
            {
                return new List<UIElement>();
            }

            var aceptaData =
                new XMLReceiptBuilder().SerializeDocument(xmlReceipt) as IParentNode;

            // Report types render through the report preview printer without a duplicate flag. All
            // other types use the receipt preview printer and pass the session's PrintDuplicate.
            if (ReceiptHelper.IsReport(transactionType))
            {
                ReportPrintPreviewPrinter.AnalysisPrintData(aceptaData, new WindowPrintContext { IsWAMEnable = Transaction.POSProfile.IsWAMEnabled });

                // Only pages that are UIElements are returned, copied into a new list.
                return ReportPrintPreviewPrinter.Pages.OfType<UIElement>().ToList();
            }

            this.PrintPreviewPrinter.AnalysisPrintData(aceptaData, new WindowPrintContext() { IsWAMEnable = this.Transaction.POSProfile.IsWAMEnabled, PrintDuplicate = this.CurrentPrintSession.PrintDuplicate });
            return PrintPreviewPrinter.Pages.OfType<UIElement>().ToList();
        }
    }
}
