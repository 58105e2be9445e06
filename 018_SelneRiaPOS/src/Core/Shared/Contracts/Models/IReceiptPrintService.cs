using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ReceiptPrintService entity
    /// </summary>
    [InterfaceMetadata("IReceiptPrintService", "IReceiptPrintService", "c20be3f07-7cf0-495e-ba0f-5afedcba8477", true, false, "Model")]
    public interface IReceiptPrintService : IDisposable, SelneRia.POS.Core.Shared.Services.IService
    {
        /// <summary>
        /// print receipt for batch
        /// </summary>
        /// <param name="batch"></param>
        /// <param name="printer"></param>
        /// <param name="isGiftReceipt"></param>
        void Init(IBatch batch, int printer, bool isGiftReceipt);
        /// <summary>
        /// This overload is the batch overload without the batch. A call with one int and one bool
        /// picks it. A third bool selects the duplicate overload below, because no Init overload
        /// declares optional parameters.
        /// </summary>
        void Init(int printer, bool isGiftReceipt);
        /// <summary>
        /// Here printer is a short, while the other Init overloads take an int. An int variable
        /// does not convert to short implicitly, so Init(printerInt, type) will not compile without
        /// a cast. A short converts to int freely, so short values can still feed the int
        /// overloads.
        /// </summary>
        void Init(short printer, TransactionType transactionType);
        /// <summary>
        /// This adds isDuplicate to the two-argument form. Init(printer, isGift) never reaches this
        /// overload, so pass the third flag explicitly to get it.
        /// </summary>
        void Init(int printer, bool isGiftReceipt, bool isDuplicate);

        /// <summary>
        /// clear all objects in session
        /// </summary>
        void ClearSession();

        /// <summary>
        /// init object to print receipt  template pass as string
        /// </summary>
        /// <param name="journal">The journal.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="isGiftReceipt">if set to <c>true</c> [is gift receipt].</param>
        /// <param name="receiptTemplate">The receipt template.</param>
        void InitReprintWithTemplate(IJournal journal, int printer, bool isGiftReceipt, string receiptTemplate);

        /// <summary>
        /// This method gets the total page count of the current receipt
        /// </summary>
        /// <returns></returns>
        int GetTotalPage();

        /// <summary>
        /// This method will calculate the number of html pages of the current receipt
        /// </summary>
        /// <param name="isEmailReceipt"></param>
        /// <returns></returns>
        int GetTotalHtmlPage(bool isEmailReceipt);

        /// <summary>
        /// This method will calculate the number of pages of the given xml object passed as parameter
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        int GetTotalPage(string xml);

        /// <summary>
        /// Generate Receipt and display page by number
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="isEmailReceipt"></param>
        /// <returns>the html of the page; _pageWidthInMms gives the page width in mms</returns>
        string GetHtmlOnPage(int pageNumber, bool isEmailReceipt, out int _pageWidthInMms);

        /// <summary>
        /// print complete receipt as list
        /// </summary>
        /// <returns></returns>
        List<string> GetHtmlPageCollection(bool isEmailReceipt, out int _pageWidthInMms);

        /// <summary>
        /// Gets the paper width of the printer
        /// </summary>
        /// <param name="name">Printer Name</param>
        /// <returns>Printer Paper Width</returns>
        double GetPaperWidth(string name);

        /// <summary>
        /// Gets the paper width of the printer for the given receipt
        /// </summary>
        /// <param name="name">Printer Name</param>
        /// <param name="xml">Receipt xml</param>
        /// <returns>Printer Paper Width</returns>
        double GetPaperWidth(string name, string xml);

        /// <summary>
        /// Print Receipt
        /// </summary>
        string GetXmlReceipt();
        /// <summary>
        /// Return the list of receipts
        /// </summary>
        /// <param name="printer">PrintCode of Printers</param>
        /// <param name="isGift">Gift Receipt</param>
        /// <param name="isOposPrinter">Printer Type tranditional or opos printing</param>
        /// <returns></returns>
        List<string> GetXMLReceipt(int printer, bool isGift, bool isOposPrinter);

        /// <summary>
        /// Return the html of the receipt page
        /// </summary>
        /// <param name="pageNumber">page number</param>
        /// <param name="xml">xmlsource</param>
        ///<param name="transactionType">Transaction Type</param>
        ///<param name="isGift">Print as gift receipt</param>
        /// <returns></returns>
        string GetHtmlOnPage(int pageNumber, ref string xml, string transactionType, bool isGift, bool isEmailReceipt, out int _pageWidthInMms);

        /// <summary>
        /// Print Receipt
        /// </summary>
        void PrintReceipt();

        /// <summary>
        ///Print Receipt by printer
        /// </summary>
        void PrintReceiptByPrinter(short printer);


        /// <summary>
        ///Print Receipt by printer
        /// </summary>
        void PrintReceiptByPrinter(short printer, string xmlReceipt);

        /// <summary>
        /// Print Receipt
        /// </summary>
        void PrintReceipt(TransactionType transactionType, string currentXML);

        /// <summary>
        /// This method used for Printing the Recept by Opos printer or traditional print services. for any printers. 
        /// Printer names should be same in both Config and Os
        /// </summary>
        /// <param name="printerName">Printer Name</param>
        /// <param name="printerType">Printer type OPOS or standard</param>
        /// <param name="currentXML">contains the XMl receipt </param>
        /// <param name="transactionType">Transaction to be printed</param>
        /// <param name="isGift">if we have to print as gift or normal receipt</param>
        void PrintReceiptToPrinter(string printerName, PrinterType printerType, string currentXML, TransactionType transactionType, bool isGift, bool isShowDialog = false);


        /// <summary>
        /// This method used for Printing the Recept by Opos printer or traditional print services. for any printers. 
        /// Printer names should be same in both Config and Os
        /// </summary>
        /// <param name="printerName">Printer Name</param>
        /// <param name="printType">Printer type OPOS or standard</param>
        /// <param name="printer">Printer for transaction type</param>
        /// <param name="isGift">if we have to print as gift or normal receipt</param>
        void PrintReceiptToPrinter(string printerName, PrinterType printType, short printer, bool isGift);

        /// <summary>
        /// Initializes the XML printer.
        /// </summary>
        void InitXmlPrinter();

        /// <summary>
        /// This method used for Printing the Recept by Opos printer or traditional print services. for any printers. 
        /// Printer names should be same in both Config and Os
        /// </summary>
        /// <param name="printerName">Printer Name</param>
        /// <param name="printType">Printer type XML (OPOS )or Visual print</param>
        /// <param name="printer">Printer for transaction type</param>
        /// <param name="isGift">if we have to print as gift or normal receipt</param>
        /// <param name="isShowdialog">if we have to hide the message popup</param>
        void Reprint_PrintReceiptToPrinter(string printerName, PrinterType printType, short printer, bool isGift, bool isShowdialog);

        /// <summary>
        /// printerNumber is an int, while PrintReceiptByPrinter and PrintReceiptToPrinter take a
        /// short. A short passes here as it is. An int going the other way needs an explicit cast,
        /// and values above 32767 cannot reach the short overloads at all.
        /// </summary>
        void PrintDirect(int printerNumber, string xmlFormattedData);


        /// <summary>
        /// The result is a list of WPF UIElements, and each one belongs to the thread that created
        /// it. Call this on the UI thread that will show the preview, because touching the elements
        /// from another thread throws InvalidOperationException. The xml string is passed by value,
        /// unlike the ref xml overload of GetHtmlOnPage, so the caller's string is never replaced
        /// here.
        /// </summary>
        IList<UIElement> GetPreview(string xmlReceip, TransactionType transactionType);

        /// <summary>
        /// This method used for print Recept by XML printer.
        /// </summary>
        /// <param name="printerNumber">Printer Name</param>
        /// xmlFormatedAdHoc contains the XML receipt 
        /// <param name="isSaveJournal">Bool for Save journal</param>
        void PrintAdHocReceipt(int printerNumber, string xmlFormattedAdHoc, bool isSaveJournal);

        /// <summary>
        /// Used for offline mode reprint
        /// </summary>
        /// <param name="journal">The journal.</param>
        /// <param name="printer">The printer.</param>
        /// <returns></returns>
        string GetXmlReceiptForOffline(IJournal journal, int printer);

        /// <summary>
        /// Validates and corrects the date format of the receipt document.
        /// </summary>
        /// <param name="xDocument"></param>
        void ValidateAndCorrectDateFormat(XDocument xDocument);
        
    }
}
