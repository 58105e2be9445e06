/*
 * Sales transaction header: transaction and batch numbers, time, customer, cashier, totals, tax,
 * discount, rounding, surcharges, status, hold comment and recall link. It also holds child
 * collections of entries, tenders and taxes, and navigation objects for address, customer, cashier
 * and sales rep.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.Collections.ObjectModel;
    using BaseClasses;
    using Enumerations;
    using MetaData;

    [InterfaceMetadata("IPurchaseHistory", "IPurchaseHistory", "772ad884-3be6-4925-8b05-0ec511182104",
        true, false, "Model")]
    public interface IPurchaseHistory : IModel
    {
        int ShipToID { get; set; }
        int StoreID { get; set; }
        int TransactionNumber { get; set; }
        int BatchNumber { get; set; }
        DateTime Time { get; set; }
        int CustomerID { get; set; }
        int CashierID { get; set; }
        decimal Total { get; set; }
        decimal SalesTax { get; set; }
        string Comment { get; set; }
        string HoldComment { get; set; }
        string ReferenceNumber { get; set; }
        Status Status { get; set; }
        int ExchangeID { get; set; }
        int ChannelType { get; set; }
        /// <summary>
        /// RecallID and RecallType identify a recalled transaction, and RecallTransaction holds it
        /// as another IPurchaseHistory. The type therefore refers to itself, so code that walks
        /// this link recursively needs its own stop condition.
        /// </summary>
        int RecallID { get; set; }
        RecallType RecallType { get; set; }
        ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntryCollection { get; set; }
        IShippingAddress ShippingAddress { get; set; }
        ICustomer Customer { get; set; }
        IPurchaseHistory RecallTransaction { get; set; }
        ICashier Cashier { get; set; }
        ObservableCollection<ITenderEntry> TenderEntryCollection { get; set; }
        /// <summary>
        /// Tax is held both as TaxTotalsCollection and as TaxEntryCollection further down; the
        /// contract does not tie the two together.
        /// </summary>
        ObservableCollection<ITaxTotals> TaxTotalsCollection { get; set; }
        ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }
        decimal TransactionDiscount { get; set; }
        decimal AmountInRounding { get; set; }
        bool IsSignatueRequired { get; set; }
        decimal RoundingError { get; set; }
        decimal DebitSurcharge { get; set; }
        decimal CashBackSurcharge { get; set; }
        ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }
        int SalesRepID { get; set; }
        ISalesRep SalesRep { get; set; }
    }
}
