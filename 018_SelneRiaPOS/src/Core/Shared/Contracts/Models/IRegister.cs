using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the register entity
    /// </summary>
    public interface IRegister : IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///Register property Description
        /// </summary>
        string Description { get; set; }
        /// <summary>
        ///Register property PoleDisplayEnabled
        /// </summary>
        bool PoleDisplayEnabled { get; set; }
        /// <summary>
        ///Register property Receipt2ID
        /// </summary>
        int Receipt2ID { get; set; }
        /// <summary>
        ///Register property ScaleEnabled
        /// </summary>
        bool ScaleEnabled { get; set; }
        /// <summary>
        ///Register property ScaleTimeout
        /// </summary>
        double ScaleTimeout { get; set; }
        /// <summary>
        ///Register property ScannerEnabled
        /// </summary>
        bool ScannerEnabled { get; set; }
        /// <summary>
        ///Register property ZZBatchNumber
        /// </summary>
        int ZZBatchNumber { get; set; }
        /// <summary>
        ///Register property ID
        /// </summary>
        int ID { get; set; }
        /// <summary>
        ///Register property Number
        /// </summary>
        short Number { get; set; }
        /// <summary>
        ///Register property CurrentBatchNumber
        /// </summary>
        int CurrentBatchNumber { get; set; }
        /// <summary>
        ///Register property Receipt1ID
        /// </summary>
        int Receipt1ID { get; set; }
        /// <summary>
        ///Register property PoleDisplayMessageID
        /// </summary>
        int PoleDisplayMessageID { get; set; }
        /// <summary>
        ///Register property Printer1Name
        /// </summary>
        string Printer1Name { get; set; }
        /// <summary>
        ///Register property Printer1Options
        /// </summary>
        int Printer1Options { get; set; }
        /// <summary>
        ///Register property Printer2Name
        /// </summary>
        string Printer2Name { get; set; }
        /// <summary>
        ///Register property Printer2Options
        /// </summary>
        int Printer2Options { get; set; }
        /// <summary>
        ///Register property ChannelID
        /// </summary>
        int ChannelID { get; set; }
        /// <summary>
        ///Register property NetDisplayEnabled
        /// </summary>
        bool NetDisplayEnabled { get; set; }
        /// <summary>
        ///Register property DefaultPriceLevel
        /// </summary>
        PriceLevel DefaultPriceLevel { get; set; }

        /// <summary>
        ///Register property PoleDisplayName
        /// </summary>
        string PoleDisplayName { get; set; }
        /// <summary>
        ///Register property ScaleName
        /// </summary>
        string ScaleName { get; set; }
        /// <summary>
        ///Register property ScannerName
        /// </summary>
        string ScannerName { get; set; }
        /// <summary>
        ///Register property Printer1Type
        /// </summary>
        PrinterType Printer1Type { get; set; }
        /// <summary>
        ///Register property Printer2Type
        /// </summary>
        PrinterType Printer2Type { get; set; }
        /// <summary>
        ///Register property CashDrawer1Name
        /// </summary>
        string CashDrawer1Name { get; set; }
        /// <summary>
        ///Register property CashDrawer1Enabled
        /// </summary>
        bool CashDrawer1Enabled { get; set; }
        /// <summary>
        ///Register property CashDrawer1WaitForClose
        /// </summary>
        bool CashDrawer1WaitForClose { get; set; }
        /// <summary>
        ///Register property CashDrawer1OpenTimeout
        /// </summary>
        int CashDrawer1OpenTimeout { get; set; }
        /// <summary>
        ///Register property CashDrawer2Name
        /// </summary>
        string CashDrawer2Name { get; set; }
        /// <summary>
        ///Register property CashDrawer2Enabled
        /// </summary>
        bool CashDrawer2Enabled { get; set; }
        /// <summary>
        ///Register property CashDrawer2WaitForClose
        /// </summary>
        bool CashDrawer2WaitForClose { get; set; }
        /// <summary>
        ///Register property CashDrawer2OpenTimeout
        /// </summary>
        int CashDrawer2OpenTimeout { get; set; }
        /// <summary>
        ///Register property StoreID
        /// </summary>
        int StoreID { get; set; }
        /// <summary>
        ///Register property MICRName
        /// </summary>
        string MICRName { get; set; }
        /// <summary>
        ///Register property MICREnabled
        /// </summary>
        bool MICREnabled { get; set; }
        /// <summary>
        ///Register property MICRTimeout
        /// </summary>
        double MICRTimeout { get; set; }
        /// <summary>
        ///Register property MSRName
        /// </summary>
        string MSRName { get; set; }
        /// <summary>
        ///Register property MSREnabled
        /// </summary>
        bool MSREnabled { get; set; }
        /// <summary>
        ///Register property SignatureCaptureName
        /// </summary>
        string SignatureCaptureName { get; set; }
        /// <summary>
        ///Register property SignatureCaptureEnabled
        /// </summary>
        bool SignatureCaptureEnabled { get; set; }
        /// <summary>
        ///Register property SignatureCaptureFormName
        /// </summary>
        string SignatureCaptureFormName { get; set; }
        /// <summary>
        ///Register property TouchScreenEnabled
        /// </summary>
        bool TouchScreenEnabled { get; set; }
        /// <summary>
        ///Register property KeyboardID
        /// </summary>
        int KeyboardID { get; set; }
        /// <summary>
        ///Register property DefaultServiceID
        /// </summary>
        int DefaultServiceID { get; set; }
        /// <summary>
        ///Register property PINPadEnabled
        /// </summary>
        bool PINPadEnabled { get; set; }
        /// <summary>
        ///Register property PINPadName
        /// </summary>
        string PINPadName { get; set; }
        /// <summary>
        ///Register property PINPadSystem
        /// </summary>
        string PINPadSystem { get; set; }
        /// <summary>
        ///Register property TransactionHost
        /// </summary>
        int TransactionHost { get; set; }
        /// <summary>
        ///Register property RealTimeSigCap
        /// </summary>
        bool RealTimeSigCap { get; set; }
        /// <summary>
        ///Register property Printer1GiftOptions
        /// </summary>
        int Printer1GiftOptions { get; set; }
        /// <summary>
        ///Register property Printer2GiftOptions
        /// </summary>
        int Printer2GiftOptions { get; set; }
        /// <summary>
        ///Register property POSTaskpad
        /// </summary>
        int POSTaskpad { get; set; }
        /// <summary>
        /// Each receipt slot has both an int ID (Receipt1ID and Receipt2ID above) and a template
        /// object here. The contract does not link the two, so code that sets one should set the
        /// other to match. Otherwise readers of either side may see different receipts.
        /// </summary>
        IReceipt Receipt1Template { get; set; }
        IReceipt Receipt2Template { get; set; }
        /// <summary>
        /// These are enum views of the int option fields above. Printer1OptionsEnum pairs with
        /// Printer1Options, and PrinterGift1OptionsEnum pairs with Printer1GiftOptions; the word
        /// order differs between the gift names. Casting an int to PrinterOptions never fails in
        /// C#, so an int holding an undefined value still reads back as a PrinterOptions.
        /// </summary>
        PrinterOptions Printer1OptionsEnum { get; set; }
        PrinterOptions Printer2OptionsEnum { get; set; }
        PrinterOptions PrinterGift1OptionsEnum { get; set; }
        PrinterOptions PrinterGift2OptionsEnum { get; set; }

        /// <summary>
        /// These are per-slot flags, numbered like Printer1/Printer2 and Receipt1/Receipt2.
        /// </summary>
        bool JournalReceipt1 { get; set; }
        bool JournalReceipt2 { get; set; }
        /// <summary>
        /// The property has the same name as its type. Inside implementations, C# resolves
        /// POSProfile.Member to the property for instance members and to the type for static
        /// members. Renaming either one therefore changes what such code binds to.
        /// </summary>
        POSProfile POSProfile { get; set; }

        /// <summary>
        /// This is a plain double with no unit or range in the contract, like ScaleTimeout and
        /// MICRTimeout. Zero and negative values are representable.
        /// </summary>
        double MaxScaleCapacity { get; set; }
        /// <summary>
        /// This is a free-form string with no format set by the contract. Readers must handle null,
        /// empty and unparseable content.
        /// </summary>
        string ExtendedData { get; set; }
        bool ShowReceipt { get; set; }
        /// <summary>
        /// As with any C# enum, an int cast can store a value outside the defined members.
        /// </summary>
        NetDisplayReceiptPositions ReceiptPosition { get; set; }

        /// <summary>
        /// This is the object form of ChannelID above. Nothing here keeps the two in step, so set
        /// both together.
        /// </summary>
        INetDisplayChannel NetDisplayChannel { get; set; }
    }
}
