/*
 * Header of one stored transaction with no logic: store, batch, customer, cashier and sales-rep
 * IDs, totals, tax, rounding and surcharge amounts, comments, status and recall details, plus
 * child collections for entries, tenders, tax totals and tender totals.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class PurchaseHistoryModel : BaseModel, IPurchaseHistory
    {
        public int ShipToID { get; set; }
        public int StoreID { get; set; }
        [Key]
        public int TransactionNumber { get; set; }
        public int BatchNumber { get; set; }
        public DateTime Time { get; set; }
        public int CustomerID { get; set; }
        public int CashierID { get; set; }
        public decimal Total { get; set; }
        public decimal SalesTax { get; set; }
        public string Comment { get; set; }
        public string HoldComment { get; set; }
        public string ReferenceNumber { get; set; }
        public Status Status { get; set; }
        public int ExchangeID { get; set; }
        /// <summary>
        /// A plain int, not an enumeration like Status and RecallType.
        /// </summary>
        public int ChannelType { get; set; }
        public int RecallID { get; set; }
        public RecallType RecallType { get; set; }
        /// <summary>
        /// Collections start null; nothing here creates or fills them.
        /// </summary>
        public ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntryCollection { get; set; }
        public IShippingAddress ShippingAddress { get; set; }
        public ICustomer Customer { get; set; }
        /// <summary>
        /// Another IPurchaseHistory object, kept separately from the integer RecallID and
        /// RecallType.
        /// </summary>
        public IPurchaseHistory RecallTransaction { get; set; }
        public ICashier Cashier { get; set; }
        public ObservableCollection<ITenderEntry> TenderEntryCollection { get; set; }
        public ObservableCollection<ITaxTotals> TaxTotalsCollection { get; set; }
        public ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }
        public decimal TransactionDiscount { get; set; }
        public decimal AmountInRounding { get; set; }
        public bool IsSignatueRequired { get; set; }
        public decimal RoundingError { get; set; }
        public decimal DebitSurcharge { get; set; }
        public decimal CashBackSurcharge { get; set; }
        public ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }
        public int SalesRepID { get; set; }
        public ISalesRep SalesRep { get; set; }
    }
}
