/*
 * History record of one order event: batch, date, cashier, transaction number, comment and the
 * deposit change. Tender entries, tax totals and tender totals are attached, and the cashier is a
 * navigation.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.Collections.ObjectModel;
    using BaseClasses;

    public interface IOrderHistory : IModel
    {
        int ID { get; set; }
        int StoreID { get; set; }
        int BatchNumber { get; set; }
        DateTime Date { get; set; }
        int OrderID { get; set; }
        int CashierID { get; set; }
        decimal DeltaDeposit { get; set; }
        int TransactionNumber { get; set; }
        string Comment { get; set; }
        ICashier Cashier { get; set; }
        ObservableCollection<ITenderEntry> TenderEntryCollection { get; set; }
        ObservableCollection<ITaxTotals> TaxTotalsCollection { get; set; }
        ObservableCollection<ITenderTotals> TenderTotalsCollection { get; set; }
    }
}
