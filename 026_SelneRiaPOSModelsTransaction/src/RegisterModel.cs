/*
 * Describes one register's setup as plain settable properties: its store, number and batches,
 * receipt and printer choices, and the name and enabled flag of each attached device such as pole
 * display, scale, scanner, cash drawers, MICR, MSR, signature capture and PIN pad. Nothing here
 * keeps related properties in step; the integer Printer1Options and Printer1OptionsEnum are stored
 * separately, as are Receipt1ID and Receipt1Template.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class RegisterModel : BaseModel, IRegister
    {
        #region Properties

        public string Description { get; set; }
        public bool PoleDisplayEnabled { get; set; }
        public int Receipt2ID { get; set; }
        public bool ScaleEnabled { get; set; }
        public double ScaleTimeout { get; set; }
        public bool ScannerEnabled { get; set; }
        public int ZZBatchNumber { get; set; }

        /// <summary>
        /// ID is the data-annotation key; Number is a separate short value.
        /// </summary>
        [Key]
        public int ID { get; set; }

        public short Number { get; set; }
        public int CurrentBatchNumber { get; set; }
        public int Receipt1ID { get; set; }
        public int PoleDisplayMessageID { get; set; }
        public string Printer1Name { get; set; }
        /// <summary>
        /// Integer bit word that RegisterPrinterOptionsModel reads and rewrites when built for
        /// printer number 1: position 1 is mask 1, position 2 is mask 2 and position 3 is mask 4.
        /// </summary>
        public int Printer1Options { get; set; }
        public string Printer2Name { get; set; }
        /// <summary>
        /// The same kind of bit word, used by RegisterPrinterOptionsModel for printer number 2.
        /// </summary>
        public int Printer2Options { get; set; }
        public int ChannelID { get; set; }
        public bool NetDisplayEnabled { get; set; }
        public PriceLevel DefaultPriceLevel { get; set; }
        public string PoleDisplayName { get; set; }
        public string ScaleName { get; set; }
        public string ScannerName { get; set; }
        public PrinterType Printer1Type { get; set; }
        public PrinterType Printer2Type { get; set; }
        public string CashDrawer1Name { get; set; }
        public bool CashDrawer1Enabled { get; set; }
        public bool CashDrawer1WaitForClose { get; set; }
        public int CashDrawer1OpenTimeout { get; set; }
        public string CashDrawer2Name { get; set; }
        public bool CashDrawer2Enabled { get; set; }
        public bool CashDrawer2WaitForClose { get; set; }
        public int CashDrawer2OpenTimeout { get; set; }
        public int StoreID { get; set; }
        public string MICRName { get; set; }
        public bool MICREnabled { get; set; }
        public double MICRTimeout { get; set; }
        public string MSRName { get; set; }
        public bool MSREnabled { get; set; }
        public string SignatureCaptureName { get; set; }
        public bool SignatureCaptureEnabled { get; set; }
        public string SignatureCaptureFormName { get; set; }
        public bool TouchScreenEnabled { get; set; }
        public int KeyboardID { get; set; }
        public int DefaultServiceID { get; set; }
        public bool PINPadEnabled { get; set; }
        public string PINPadName { get; set; }
        public string PINPadSystem { get; set; }
        public int TransactionHost { get; set; }
        public bool RealTimeSigCap { get; set; }
        /// <summary>
        /// Gift options are plain integers as well; RegisterPrinterOptionsModel reads only
        /// Printer1Options and Printer2Options, never these.
        /// </summary>
        public int Printer1GiftOptions { get; set; }
        public int Printer2GiftOptions { get; set; }
        public int POSTaskpad { get; set; }
        public IReceipt Receipt1Template { get; set; }
        public IReceipt Receipt2Template { get; set; }
        /// <summary>
        /// Enum form of the printer options, held apart from the integer words;
        /// RegisterPrinterOptionsModel changes only the integers, so these are not updated when its
        /// flags are set.
        /// </summary>
        public PrinterOptions Printer1OptionsEnum { get; set; }
        public PrinterOptions Printer2OptionsEnum { get; set; }
        public PrinterOptions PrinterGift1OptionsEnum { get; set; }
        public PrinterOptions PrinterGift2OptionsEnum { get; set; }
        public bool JournalReceipt1 { get; set; }
        public bool JournalReceipt2 { get; set; }
        public POSProfile POSProfile { get; set; }
        public double MaxScaleCapacity { get; set; }
        public string ExtendedData { get; set; }
        public INetDisplayChannel NetDisplayChannel { get; set; }
        public bool ShowReceipt { get; set; }
        public NetDisplayReceiptPositions ReceiptPosition { get; set; }

        #endregion Properties
    }
}
