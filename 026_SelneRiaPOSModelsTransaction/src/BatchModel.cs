/*
 * Holds the totals of one register batch, keyed by BatchNumber: opening and closing times and
 * amounts, sales, returns, tax, tendered and change amounts, counts of customers, no-sales and
 * aborted transactions, and deposit, layaway and voucher amounts, with collections of purchase
 * history, tax totals and tender totals. Every value is set from outside and none is computed
 * here, so SalesPlusTax and the other totals agree with each other only if the code that fills
 * them keeps them so.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class BatchModel : BaseModel, IBatch
    {
        public decimal CustomerDepositMade { get; set; }
        public decimal CustomerDepositRedeemed { get; set; }
        public DateTime LastUpdated { get; set; }
        public int StoreID { get; set; }
        [Key]
        public int BatchNumber { get; set; }
        public BatchStatus Status { get; set; }
        public int RegisterID { get; set; }
        public string Register_Description { get; set; }
        /// <summary>
        /// Nullable, so a batch can exist with no opening or closing time recorded.
        /// </summary>
        public DateTime? OpeningTime { get; set; }
        public DateTime? ClosingTime { get; set; }
        public decimal OpeningTotal { get; set; }
        public decimal ClosingTotal { get; set; }
        public decimal Sales { get; set; }
        public decimal Returns { get; set; }
        public decimal Tax { get; set; }
        public decimal SalesPlusTax { get; set; }
        public decimal Commission { get; set; }
        public decimal PaidOut { get; set; }
        public decimal Dropped { get; set; }
        public decimal PaidOnAccount { get; set; }
        public decimal PaidToAccount { get; set; }
        public int CustomerCount { get; set; }
        public int NoSalesCount { get; set; }
        public int AbortedTransCount { get; set; }
        public decimal TotalTendered { get; set; }
        public decimal TotalChange { get; set; }
        public decimal Discounts { get; set; }
        public decimal CostOfGoods { get; set; }
        public decimal LayawayPaid { get; set; }
        public decimal LayawayClosed { get; set; }
        public decimal Shipping { get; set; }
        public decimal TenderRoundingError { get; set; }
        public decimal DebitSurcharge { get; set; }
        public decimal CashBackSurcharge { get; set; }
        public decimal Vouchers { get; set; }
        /// <summary>
        /// None of the three collections is created here, so each stays null until assigned.
        /// </summary>
        public ObservableCollection<IPurchaseHistory> PurchaseHistoryCollection { get; set; }
        public ObservableCollection<ITaxTotals> TaxTotals { get; set; }
        public ObservableCollection<ITenderTotals> TenderTotals { get; set; }
    }
}
