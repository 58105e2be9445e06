/*
 * Drives receipt output for a register through the ReceiptPrinterManager singleton: it opens print
 * sessions, decides for each of the two printers whether a receipt (and, for sales, a gift
 * receipt) should print, raises the transaction's receipt events around each print, and sends
 * either the session's XML or caller-supplied XML to the configured printer. Register settings
 * come from the lazily resolved Configuration, where printer one and printer two each have their
 * own name, type, template and option flags. A print session must be initialised before
 * GetXmlReceipt, the HTML page methods or a session-based print is used, because they all read the
 * manager's current session. Stored receipt text may be compressed and/or encrypted; ReadReceipt
 * turns it back into XML, and date rows are repaired before printing or rendering. HTML output
 * comes from serializing the XML with XMLReceiptBuilder and rendering it through
 * HtmlReceiptPrinter.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using System.Xml.Linq;
using System.Globalization;
using SelneRia.POS.Device.NewReceiptPrinter.Framework;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Printers;

namespace SelneRia.POS.Device.NewReceiptPrinter
{
    /// <summary>
    /// This receipt printing feature is determined as follows:
    /// The receipt template associated with the omni register and the receipt template associated with the user determines if PrintYN feature
    /// is set to true or false.  That PrintYN feature value is used to determine if to even attempt to output on the printer.
    /// The receipt printer associated with the omni register is used to determine which printer to print to.
    /// </summary>
    [Export(typeof(IReceiptPrintService))]
    public class ReceiptPrintService : UIBase, IReceiptPrintService, IDisposable
    {
        #region --declarations--
        /// <summary>
        /// Cached register configuration; stays null until the service provider has an
        /// IConfiguration registered, after which the first successful lookup is kept.
        /// </summary>
        IConfiguration configuration;
        /// <summary>
        /// Batch remembered by Init(IBatch, ...); once set, PrintReceiptToPrinter and
        /// PrintAdHocSlip open batch sessions instead of plain printer sessions. Only that Init
        /// assigns it, so ClearSession does not reset it.
        /// </summary>
        private IBatch _batch;
        #endregion --declarations--

        /// <summary>
        /// Initializes a new instance of the ReceiptPrintService class.
        /// </summary>
        public ReceiptPrintService()
        {
            // Both printers are prepared when the service is created; Dispose closes them again
            // through the same manager singleton.
            ReceiptPrinterManager.Instance.InitPrinter((int)Printer.One);
            ReceiptPrinterManager.Instance.InitPrinter((int)Printer.Two);
        }

        #region --properties--
        public IConfiguration Configuration
        {
            get
            {
                // While nothing is registered the lookup is retried on every get and null is
                // returned, and the methods below dereference Configuration.Register without a
                // check, so the configuration must be registered before any printing call.
                if (configuration == null && ServiceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                }
                return configuration;
            }
        }
        #endregion --properties--

        public void Dispose()
        {
            // ClosePrinters acts on the process-wide manager singleton rather than on state held
            // by this object.
            ReceiptPrinterManager.Instance.ClosePrinters();
        }

        /// <summary>
        /// Shorthand for a session that is not marked as a duplicate.
        /// </summary>
        public void Init(int printer, bool isGiftReceipt)
        {
            Init(printer, isGiftReceipt, false);
        }

        public void Init(int printer, bool isGiftReceipt, bool isDuplicate)
        {
            ReceiptPrinterManager.Instance.InitPrintSession(printer, isGiftReceipt);
            // Must follow InitPrintSession, because it writes to the CurrentPrintSession that call
            // has just set up.
            ReceiptPrinterManager.Instance.CurrentPrintSession.PrintDuplicate = isDuplicate;
        }

        public void Init(IBatch batch, int printer, bool isGiftReceipt)
        {
            // Storing the batch here makes every later session-based print in this service reuse
            // it.
            _batch = batch;
            ReceiptPrinterManager.Instance.InitPrintSession(batch, printer, isGiftReceipt);
        }

        /// <summary>
        /// Starts a report session (X, Z or ZZ report) on printer one for the batch of the given
        /// number; GetXmlReceipt then gives the report.
        /// </summary>
        public void Init(string connectionString, int registerNumber, int batchNumber, int cashierID, TransactionType transactionType)
        {
            ReceiptPrinterManager.Instance.InitPrintSession(connectionString, registerNumber, batchNumber, cashierID, transactionType);
        }

        public void ClearSession()
        {
            // Only the manager's session is cleared; a remembered _batch stays in effect for later
            // prints.
            ReceiptPrinterManager.Instance.ClearPrintSession();
        }

        public void PrintReceipt()
        {
            try
            {
                // Printer one is handled before printer two, so an exception while printing on
                // printer one means printer two is not attempted.
                PrintReceiptByPrinter((short)Printer.One);
                PrintReceiptByPrinter((short)Printer.Two);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void PrintAdHocReceipt(int printerNumber, string xmlFormattedAdHoc, bool isSaveJournal)
        {
            try
            {
                // Printer one's settings are the default, so any number other than Printer.Two,
                // such as 0 or 3, prints on printer one.
                string printerName = Configuration.Register.Printer1Name;
                PrinterType printerType = Configuration.Register.Printer1Type;
                if (printerNumber == (int)Printer.Two)
                {
                    printerName = Configuration.Register.Printer2Name;
                    printerType = Configuration.Register.Printer2Type;
                }
                // PrintAdHocSlip opens its own session (batch or plain) before sending the XML.
                PrintAdHocSlip((short)printerNumber, xmlFormattedAdHoc, printerName, printerType, isSaveJournal);
            }
            catch(Exception)
            {
                throw;
            }
        }

        public string GetXmlReceiptForOffline(IJournal journal, int printer)
        {
            // Journal is wrapped as a non-gift reprint; GetXmlReceipt below then reads the XML
            // from the session opened on the next line.
            IReceiptData reprintData = new ReprintReceiptData(journal, false);
            ReceiptPrinterManager.Instance.InitPrintSession(printer, reprintData, false);

            return ReceiptPrinterManager.Instance.GetXmlReceipt();
        }

        public string ValidateAndCorrectDateFormat(string xml)
        {
            #region CO-3317 - Check whole XML for "Date:" string and correct if there is "&amp;#47;" value
            // Parse throws on malformed XML. The result is the re-serialised document, so
            // XDocument.ToString returns indented text without the XML declaration rather than the
            // caller's original formatting.
            XDocument doc = XDocument.Parse(xml);
            ValidateAndCorrectDateFormat(doc);
            return doc.ToString();
            #endregion
        }

        public void ValidateAndCorrectDateFormat(XDocument xDocument)
        {
            #region CO-3317 - Check whole XML for "Date:" string and correct if there is "&amp;#47;" value
            // A null document or one without a root is left unchanged.
            if (xDocument == null || xDocument.Root == null) return;

            foreach (XElement row in xDocument.Descendants("ROW"))
            {
                // Rows are picked by "Date" anywhere in their text and then split on "Date:"; for
                // example a row "Sale Date:X" gives the pieces "Sale " and "X".
                if (row.Value.Contains("Date"))
                {
                    string[] words = row.Value.Split(new[] { "Date:" }, StringSplitOptions.None);

                    foreach (string word in words)
                    {
                        DateTime dt;
                        // A piece that parses exactly as year/month/day with slashes is left
                        // alone; only a piece that fails to parse and still contains the escaped
                        // slash text triggers the replacement.
                        var isDate = DateTime.TryParseExact(word.Trim(), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
                        if (!isDate && !string.IsNullOrWhiteSpace(word) && word.Trim().Contains("&amp;#47"))
                        {
                            // The replacement runs over the whole row text, not just the piece.
                            // Assigning Value replaces all child nodes of the ROW with a single
                            // text node, so any nested elements in that row are flattened.
                            row.Value = row.Value.Replace("&amp;#47;", "/");
                        }
                    }
                }
            }
            #endregion
        }

        #region --methods--
        
        /// <summary>
        /// Each printer needs a configured template. The normal receipt prints when
        /// CheckTemplateForRegister approves, and for sales the gift options are checked
        /// separately, so one sale can produce two prints on the same printer. Printer numbers
        /// other than one and two do nothing.
        /// </summary>
        public void PrintReceiptByPrinter(short printer)
        {
            if (printer == (int)Printer.One)
            { 
                if (this.Configuration.Register.Receipt1Template != null)
                {
                    if (CheckTemplateForRegister((short)Printer.One, false))
                    {
                        PrintReceiptToPrinter(this.Configuration.Register.Printer1Name, this.Configuration.Register.Printer1Type, printer, false);
                    }

                    // Gift receipts are only considered for Sale transactions; each print opens a
                    // new session with the gift flag.
                    if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                    {
                        if (CheckTemplateForRegister((short)Printer.One, true))
                        {
                            PrintReceiptToPrinter(this.Configuration.Register.Printer1Name, this.Configuration.Register.Printer1Type, printer, true);
                        }
                    }
                }
            }
            else if (printer == (int)Printer.Two)
            {
                if (this.Configuration.Register.Receipt2Template != null)
                {
                    if (CheckTemplateForRegister((short)Printer.Two, false))
                    {
                        PrintReceiptToPrinter(this.Configuration.Register.Printer2Name, this.Configuration.Register.Printer2Type, printer, false);
                    }

                    if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                    {
                        if (CheckTemplateForRegister((short)Printer.Two, true))
                        {
                            PrintReceiptToPrinter(this.Configuration.Register.Printer2Name, this.Configuration.Register.Printer2Type, printer, true);
                        }
                    }
                }
            }
        }

        public void PrintReceiptByPrinter(short printer, string xmlReceipt)
        {
            // With no XML supplied, the session-based path builds and prints the receipt instead.
            if (String.IsNullOrEmpty(xmlReceipt))
            {
                PrintReceiptByPrinter(printer);
                return;
            }
            
            // The supplied XML is printed as a non-gift receipt with the same event order as
            // PrintReceiptToPrinter, while a sale's gift copy is still built from a new session
            // and not from xmlReceipt.
            if (printer == (int)Printer.One)
            {
                if (this.Configuration.Register.Receipt1Template != null && CheckTemplateForRegister((short)Printer.One, false))
                {
                    this.Transaction.OnReceiptEvent_BeforePrint();
                    // Let any one who is observing the Transaction object know that about to print a receipt.
                    this.Transaction.OnReceiptEvent_PrintedBefore(this.Transaction.Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));

                    // User specified for the omni register to print a receipt so do so.
                    this.Transaction.OnReceiptEvent_Print();
                    // The XML is passed as is, without the ReadReceipt decoding or the date
                    // correction that the string overload of PrintReceiptToPrinter applies.
                    ReceiptPrinterManager.Instance.Print(this.Configuration.Register.Printer1Name, this.Configuration.Register.Printer1Type, false, xmlReceipt, false);

                    // Let any one who is observing the Transaction object know that about to print a receipt.
                    this.Transaction.OnReceiptEvent_Printed(this.Transaction.Transaction_Number);
                }

                // Gift copy for sales comes from a fresh session, because PrintReceiptToPrinter
                // with a printer number calls Init before reading the XML.
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    if (this.Configuration.Register.Receipt1Template != null && CheckTemplateForRegister((short)Printer.One, true))
                    {
                        PrintReceiptToPrinter(this.Configuration.Register.Printer1Name, this.Configuration.Register.Printer1Type, printer, true);
                    }
                }
            }
            else if (printer == (short)Printer.Two)
            {
                if (this.Configuration.Register.Receipt2Template != null && CheckTemplateForRegister((short)Printer.Two, false))
                {
                    this.Transaction.OnReceiptEvent_BeforePrint();
                    // Let any one who is observing the Transaction object know that about to print a receipt.
                    this.Transaction.OnReceiptEvent_PrintedBefore(this.Transaction.Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));

                    // User specified for the omni register to print a receipt so do so.
                    this.Transaction.OnReceiptEvent_Print();
                    ReceiptPrinterManager.Instance.Print(this.Configuration.Register.Printer2Name, this.Configuration.Register.Printer2Type, false, xmlReceipt, false);

                    // Let any one who is observing the Transaction object know that about to print a receipt.
                    this.Transaction.OnReceiptEvent_Printed(this.Transaction.Transaction_Number);
                }

                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    if (this.Configuration.Register.Receipt2Template != null && CheckTemplateForRegister((short)Printer.Two, true))
                    {
                        PrintReceiptToPrinter(this.Configuration.Register.Printer2Name, this.Configuration.Register.Printer2Type, printer, true);
                    }
                }
            }
        }

        /// <summary>
        /// Empty XML shows the missing-template prompt (for sales only) and returns before any
        /// receipt event is raised.
        /// </summary>
        public void PrintReceiptToPrinter(string printerName, PrinterType printerType, string currentXML, TransactionType transactionType, bool isGift, bool isShowDialog = false)
        {
            if (String.IsNullOrEmpty(currentXML))
            {
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                return;
            }
            // Stored text is decoded first and dates are repaired second. If the decoded text is
            // not well-formed XML, the parse inside the date correction throws before any receipt
            // event fires.
            currentXML = ReadReceipt(currentXML);
            currentXML = ValidateAndCorrectDateFormat(currentXML);
            // Let any one who is observing the Transaction object know that about to print a receipt.
            this.Transaction.OnReceiptEvent_BeforePrint();

            // Let any one who is observing the Transaction object know that about to print a receipt.
            this.Transaction.OnReceiptEvent_PrintedBefore(this.Transaction.Transaction_Number, 0, GetReceiptTemplateIDByPrinterNumber(0));

            // User specified for the omni register to print a receipt so do so.
            this.Transaction.OnReceiptEvent_Print();
            // Prints with the caller's gift flag and dialog choice. The PrintedBefore event above
            // reports printer 0, for which GetReceiptTemplateIDByPrinterNumber returns -1.
            ReceiptPrinterManager.Instance.Print(printerName, printerType, isGift, currentXML, isShowDialog);

            // Let any one who is observing the Transaction object know that about to print a receipt.
            this.Transaction.OnReceiptEvent_Printed(this.Transaction.Transaction_Number);
        }

        /// <summary>
        /// BeforePrint and PrintedBefore are raised before the session is opened, so they fire even
        /// when the session XML turns out empty and nothing prints.
        /// </summary>
        public void PrintReceiptToPrinter(string printerName, PrinterType printerType, short printer, bool isGift)
        {
            // Let any one who is observing the Transaction object know that about to print a receipt.
            this.Transaction.OnReceiptEvent_BeforePrint();

            // Let any one who is observing the Transaction object know that about to print a receipt.
            this.Transaction.OnReceiptEvent_PrintedBefore(this.Transaction.Transaction_Number, printer, GetReceiptTemplateIDByPrinterNumber(printer));

            // A remembered batch takes priority over a plain printer session.
            if (_batch != null)
            {
                Init(_batch, printer, isGift);
            }
            else
            {
                Init(printer, isGift);
            }


            // Empty session XML prompts for sales and returns without raising the Print... wait
            if (String.IsNullOrEmpty(GetXmlReceipt()))
            {
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                return;
            }

            // User specified for the omni register to print a receipt so do so.
            this.Transaction.OnReceiptEvent_Print();

            // Each GetXmlReceipt call reads the current session from the manager again; Printed is
            // only raised after the manager's Print returns.
            if (!String.IsNullOrEmpty(GetXmlReceipt()))
            {
                // User specified for the omni register to print a receipt so do so.
                ReceiptPrinterManager.Instance.Print(printerName, printerType, isGift, GetXmlReceipt(), false);

                // Let any one who is observing the Transaction object know that about to print a receipt.
                this.Transaction.OnReceiptEvent_Printed(this.Transaction.Transaction_Number);
            }
        }

        /// <summary>
        /// Sends XML straight to printer 1 or 2 with no session, template check, option check or
        /// events; any other number is ignored without error.
        /// </summary>
        public void PrintDirect(int printerNumber, string xmlFormattedData)
        {
            switch(printerNumber)
            {
                case 1:
                    ReceiptPrinterManager.Instance.Print(this.Configuration.Register.Printer1Name, this.Configuration.Register.Printer1Type, false, xmlFormattedData, false);
                    break;
                case 2:
                    ReceiptPrinterManager.Instance.Print(this.Configuration.Register.Printer2Name, this.Configuration.Register.Printer2Type, false, xmlFormattedData, false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a printer number to its template ID, returning -1 for any number other than one or
        /// two. It reads the template's ID without a null check, so callers check the template
        /// first.
        /// </summary>
        private int GetReceiptTemplateIDByPrinterNumber(short printer)
        {
            if (printer == (int)Printer.One)
            {
                return this.Configuration.Register.Receipt1Template.ID;
            }
            else if (printer == (int)Printer.Two)
            {
                return this.Configuration.Register.Receipt2Template.ID;
            }

            return -1;
        }

        /// <summary>
        /// Opens a non-gift session (batch or plain) and then sends the slip through the manager's
        /// ad hoc path as non-gift with no dialog.
        /// </summary>
        public void PrintAdHocSlip(short printerNumber, string xmlFormated, string printerName, PrinterType printerType, bool isSaveJournal = false)
        {
            if (_batch != null)
            {
                Init(_batch, printerNumber, false);
            }
            else
            {
                Init(printerNumber, false);
            }

            ReceiptPrinterManager.Instance.PrintAdHocSlip(printerName, printerType, false, xmlFormated, false);
        }

        /// <summary>
        /// This is just a helper method for the methods below.
        /// All this method is doing is, based on the Transaction object, deciding if a transaction receipt should be printed or not.
        /// This logic is the same as the printed validation.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="isGift"></param>
        /// <returns></returns>
        private Boolean CheckTemplateForRegister(short printer, Boolean isGift)
        {
            // Printer one is the default; only Printer.Two switches to the second set. isGift
            // picks the gift option flags instead of the normal ones.
            var receiptTemplate = this.Configuration.Register.Receipt1Template;
            string printerName = this.Configuration.Register.Printer1Name;
            var printerOptions = isGift ? this.Configuration.Register.PrinterGift1OptionsEnum : this.Configuration.Register.Printer1OptionsEnum;
            var printerType = this.Configuration.Register.Printer1Type;

            if (printer == (int)Printer.Two)
            {
                receiptTemplate = this.Configuration.Register.Receipt2Template;
                printerName = this.Configuration.Register.Printer2Name;
                printerOptions = isGift ? this.Configuration.Register.PrinterGift2OptionsEnum : this.Configuration.Register.Printer2OptionsEnum;
                printerType = this.Configuration.Register.Printer2Type;
            }

            // Reports only print when the template has report text; a report with an empty
            // TemplateReport returns false without consulting the options.
            if (ReceiptHelper.IsReport(this.Transaction.Transaction_TransactionType))
            {
                if (!String.IsNullOrEmpty(receiptTemplate.TemplateReport))
                {
                    return PrintByOption(printerName, printerOptions, printerType, printer, isGift);
                }
            }
            else
            {
                // For any non-report transaction the decision rests entirely on the option flags.
                return PrintByOption(printerName, printerOptions, printerType, printer, isGift);
            }

            return false;
        }


        private bool PrintByOption(string printerName, PrinterOptions options, PrinterType printerType, short printer, bool isGift)
        {
            // Nothing prints when the transaction disallows receipts. EARAsk is checked before
            // EARPrint, so with both flags set the cashier is asked; the question is joined from
            // constants and ends with the printer number, for example "... 2?". With neither flag
            // the result is false.
            if (Transaction.CanPrintReceipt)
            {
                if (options.HasFlag(PrinterOptions.EARAsk))
                {
                    string kindOfReceipt = isGift ? SharedConstants.RECEIPT_ACTION_PRINTAGIFT_MESSAGE : SharedConstants.RECEIPT_ACTION_PRINTARECEIPT_MESSAGE;
                    if (SelvaRel.Show(String.Format("{0} {1} {2} {3}?", SharedConstants.GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE, kindOfReceipt, SharedConstants.RECEIPT_ACTION_ONPRINTER_MESSAGE, printer.ToString()), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                }
                else if (options.HasFlag(PrinterOptions.EARPrint))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same decision rules as the boolean PrintByOption, but approval prints the slip at once
        /// instead of returning a result; here the gift wording is chosen when isSaveJournal is
        /// true.
        /// </summary>
        private void PrintByOptionAdHoc(string printerName, string xmlFormatedSlip, PrinterOptions options, PrinterType printerType, short printer, bool isSaveJournal)
        {
            if (Transaction.CanPrintReceipt)
            {
                if (options.HasFlag(PrinterOptions.EARAsk))
                {
                    string kindOfReceipt = isSaveJournal ? SharedConstants.RECEIPT_ACTION_PRINTAGIFT_MESSAGE : SharedConstants.RECEIPT_ACTION_PRINTARECEIPT_MESSAGE;
                    if (SelvaRel.Show(String.Format("{0} {1} {2} {3}?", SharedConstants.GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE, kindOfReceipt, SharedConstants.RECEIPT_ACTION_ONPRINTER_MESSAGE, printer.ToString()), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        PrintAdHocSlip(printer, xmlFormatedSlip, printerName, printerType, isSaveJournal);
                    }
                }
                else if (options.HasFlag(PrinterOptions.EARPrint))
                {
                    PrintAdHocSlip(printer, xmlFormatedSlip, printerName, printerType, isSaveJournal);
                }
            }
        }

        /// <summary>
        /// Unlike the other option checks, this one does not consult CanPrintReceipt before asking
        /// or printing the given XML.
        /// </summary>
        private void PrintByOption(string printerName, PrinterOptions options, PrinterType printType, string currentXML, short printer, bool isGift, TransactionType transactionType)
        {
            if (options.HasFlag(PrinterOptions.EARAsk))
            {
                string kindOfReceipt = isGift ? SharedConstants.RECEIPT_ACTION_PRINTAGIFT_MESSAGE : SharedConstants.RECEIPT_ACTION_PRINTARECEIPT_MESSAGE;
                if (SelvaRel.Show(String.Format("{0} {1} {2} {3}?", SharedConstants.GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE, kindOfReceipt, SharedConstants.RECEIPT_ACTION_ONPRINTER_MESSAGE, printer.ToString()), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    PrintReceiptToPrinter(printerName, printType, currentXML, transactionType, isGift);
                }
            }
            else if (options.HasFlag(PrinterOptions.EARPrint))
            {
                PrintReceiptToPrinter(printerName, printType, currentXML, transactionType, isGift);
            }
        }
        #endregion --methods--

        #region Convert encrypted Base64 XML receipt to plain XML
        /// <summary>
        /// Text that is already valid XML only has invalid characters cleaned. Otherwise two
        /// layerings are tried: compressed outside with encryption inside, or encrypted outside
        /// with compression inside. If every step fails, the cleaned original input is returned.
        /// </summary>
        private string ReadReceipt(string input)
        {
            string prettyReceipt = input;

            if (XmlHelper.ValidateXML(input))
            {
                return XmlHelper.CleanInvalidXmlChars(input);
            }
            else
            {
                try
                {
                    if (Core.Shared.ZipArchive.ZipArchive.IsCompressed(input))
                    {
                        var uncompressTransactionReceipt = Core.Shared.ZipArchive.ZipArchive.Decompress(input);
                        // The marker is stripped before decrypting; Replace removes every
                        // occurrence of it, not only the leading one.
                        if (uncompressTransactionReceipt.StartsWith("!=!enc!=!"))
                        {
                            uncompressTransactionReceipt = uncompressTransactionReceipt.Replace("!=!enc!=!", string.Empty);
                        }

                        try
                        {
                            // If decrypting the decompressed text fails, the original input is
                            // retried with encryption as the outer layer.
                            prettyReceipt = Core.Shared.Cryptographer.Decrypt(uncompressTransactionReceipt);
                        }
                        catch
                        {
                            prettyReceipt = DecryptThenDecompressReceiptText(input);
                        }
                    }
                    else
                    {
                        prettyReceipt = DecryptThenDecompressReceiptText(input);
                    }
                }
                catch (Exception)
                {
                    // prettyReceipt still holds the original input when a step threw before it was
                    // reassigned, so the caller receives the cleaned raw text.
                    return XmlHelper.CleanInvalidXmlChars(prettyReceipt);
                }

                return XmlHelper.CleanInvalidXmlChars(prettyReceipt);
            }
        }

        /// <summary>
        /// Decrypts the whole input and then decompresses it; any exception goes to the caller, and
        /// ReadReceipt catches it.
        /// </summary>
        private static string DecryptThenDecompressReceiptText(string input)
        {
            var prettyReceipt = input;
            try
            {
                prettyReceipt = Core.Shared.ZipArchive.ZipArchive.Decompress(Core.Shared.Cryptographer.Decrypt(input));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return prettyReceipt;
        }

        /// <summary>
        /// Renders the current session's XML and returns one page, numbered from 1, so page 1 is
        /// HtmlPages[0]; a number outside the page count throws. The width is always reported as 72
        /// mm, and empty XML gives an empty string after the sales prompt.
        /// </summary>
        public string GetHtmlOnPage(int pageNumber, bool isEmailReceipt, out int _pageWidthInMms)
        {
            HtmlReceiptPrinter p = new HtmlReceiptPrinter(isEmailReceipt);
            XMLReceiptBuilder b = new XMLReceiptBuilder();
            string xml = GetXmlReceipt();
            _pageWidthInMms = 72;
            if (String.IsNullOrWhiteSpace(xml))
            {
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                }
                return string.Empty;
            }
            // Session XML is serialized as is, without the date correction applied in the ref
            // overload.
            var node = b.SerializeDocument(GetXmlReceipt());
            p.Print(node);

            return p.HtmlPages[pageNumber - 1];
        }

        public List<string> GetHtmlPageCollection(bool isEmailReceipt, out int _pageWidthInMms)
        {
            HtmlReceiptPrinter p = new HtmlReceiptPrinter(isEmailReceipt);
            XMLReceiptBuilder b = new XMLReceiptBuilder();
            string xml = GetXmlReceipt();
            _pageWidthInMms = 72;
            if (String.IsNullOrWhiteSpace(xml))
            {
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                }
                // No XML gives null, not an empty list, so callers must check for null.
                return null;
            }
            var node = b.SerializeDocument(GetXmlReceipt());
            p.Print(node);

            return p.HtmlPages;
        }

        /// <summary>
        /// The caller's xml variable receives the date-corrected, re-serialised XML through ref,
        /// even though only one page is returned.
        /// </summary>
        public string GetHtmlOnPage(int pageNumber, ref string xml, string transactionType, bool isGift, bool isEmailReceipt, out int _pageWidthInMms)
        {
            HtmlReceiptPrinter p = new HtmlReceiptPrinter(isEmailReceipt);
            XMLReceiptBuilder b = new XMLReceiptBuilder();
            _pageWidthInMms = 72;
            if (String.IsNullOrWhiteSpace(xml))
            {
                if (Transaction.Transaction_TransactionType == TransactionType.Sale)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                }
                return string.Empty;
            }
            // Correction must happen before serializing so the rendered page shows slashes in
            // dates.
            xml = ValidateAndCorrectDateFormat(xml);
            var node = b.SerializeDocument(xml);
            p.Print(node);

            return p.HtmlPages[pageNumber - 1];
        }

        /// <summary>
        /// Preview is delegated directly to the manager.
        /// </summary>
        public IList<UIElement> GetPreview(string xmlReceipt, TransactionType transactionType)
        {
            return ReceiptPrinterManager.Instance.GetPreview(xmlReceipt, transactionType);
        }

        public string GetXmlReceipt()
        {
            return ReceiptPrinterManager.Instance.GetXmlReceipt();
        }

        /// <summary>
        /// Reprint session marked as duplicate according to the configuration option and rendered
        /// with the given template.
        /// </summary>
        public void InitReprintWithTemplate(IJournal journal, int printer, bool isGiftReceipt, string receiptTemplate)
        {
            IReceiptData reprintData = new ReprintReceiptData(journal, isGiftReceipt);
            ReceiptPrinterManager.Instance.InitPrintSession(printer, reprintData, isGiftReceipt, Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate, receiptTemplate);
        }

        public void Reprint_PrintReceiptToPrinter(string printerName, PrinterType printType, short printer, bool isGift, bool isShowdialog)
        {
            // Prints whatever the current session holds, with no events and no template or option
            // checks.
            ReceiptPrinterManager.Instance.Print(printerName, printType, isGift, isShowdialog);
        }
        #endregion Convert encrypted Base64 XML receipt to plain XML

        #region
        /// <summary>
        /// The members in this region either do nothing or return constants: paper width 72, one
        /// total page and an empty XML list.
        /// </summary>
        public void InitXmlPrinter()
        {
        }

        public void Init(short printer, TransactionType transactionType)
        {
        }

        public double GetPaperWidth(string name)
        {
            return 72;
        }

        public double GetPaperWidth(string name, string xml)
        {
            return 72;
        }

        public void PrintReceipt(TransactionType transactionType, string currentXML)
        {
        }

        public List<string> GetXMLReceipt(int printer, bool isGift, bool isOposPrinter)
        {
            return new List<string>();
        }

        public int GetTotalPage()
        {
            return 1;
        }

        public int GetTotalPage(string xml)
        {
            return 1;
        }

        /// <summary>
        /// Counts pages by rendering the session XML in full. Unlike the page methods, there is no
        /// empty-XML prompt here; the XML goes straight to SerializeDocument.
        /// </summary>
        public int GetTotalHtmlPage(bool isEmailReceipt)
        {
            HtmlReceiptPrinter p = new HtmlReceiptPrinter(isEmailReceipt);
            XMLReceiptBuilder b = new XMLReceiptBuilder();
            var xml = GetXmlReceipt();
            var node = b.SerializeDocument(GetXmlReceipt());
            p.Print(node);

            return p.HtmlPages.Count;
        }

        #endregion
    }
}
