/*
 * Records one history entry for an order, with batch number, cashier, deposit change and
 * transaction number, plus its tender entries and its tax and tender totals. It is a plain
 * property bag keyed by ID.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;

    public class OrderHistoryModel : BaseModel, IOrderHistory
    {
        [Key]
        public int ID { get; set; }

        public int StoreID { get; set; }

        public int BatchNumber { get; set; }

        public DateTime Date { get; set; }

        public int OrderID { get; set; }

        public int CashierID { get; set; }

        public decimal DeltaDeposit { get; set; }

        public int TransactionNumber { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Cashier is not kept in step with CashierID by this class.
        /// </summary>
        public ICashier Cashier { get; set; }

        /// <summary>
        /// These collections have no initializer and stay null until they are assigned.
        /// </summary>
        public ObservableCollection<ITenderEntry> TenderEntryCollection { get; set; }

        public ObservableCollection<ITaxTotals> TaxTotalsCollection { get; set; }

        public ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }
    }
}
