namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IBatch type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBatch",
        "IBatch",
        "2dbe2057-16f7-43c5-b461-876fdfa8a26b",
        true,
        false,
        "Model"
    )]
    public interface IBatch : IModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the customer deposit made.
        /// </summary>
        /// <value>
        /// The customer deposit made.
        /// </value>
        decimal CustomerDepositMade { get; set; }

        /// <summary>
        /// Gets or sets the customer deposit redeemed.
        /// </summary>
        /// <value>
        /// The customer deposit redeemed.
        /// </value>
        decimal CustomerDepositRedeemed { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the store identifier.
        /// </summary>
        /// <value>
        /// The store identifier.
        /// </value>
        int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>
        /// The batch number.
        /// </value>
        [Key]
        int BatchNumber { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        BatchStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the register identifier.
        /// </summary>
        /// <value>
        /// The register identifier.
        /// </value>
        int RegisterID { get; set; }

        /// <summary>
        /// Gets or sets the register description.
        /// </summary>
        /// <value>
        /// The register description.
        /// </value>
        string Register_Description { get; set; }

        /// <summary>
        /// Gets or sets the opening time.
        /// </summary>
        /// <value>
        /// The opening time.
        /// </value>
        DateTime? OpeningTime { get; set; }

        /// <summary>
        /// Gets or sets the closing time.
        /// </summary>
        /// <value>
        /// The closing time.
        /// </value>
        DateTime? ClosingTime { get; set; }

        /// <summary>
        /// Gets or sets the opening total.
        /// </summary>
        /// <value>
        /// The opening total.
        /// </value>
        decimal OpeningTotal { get; set; }

        /// <summary>
        /// Gets or sets the closing total.
        /// </summary>
        /// <value>
        /// The closing total.
        /// </value>
        decimal ClosingTotal { get; set; }

        /// <summary>
        /// Gets or sets the sales.
        /// </summary>
        /// <value>
        /// The sales.
        /// </value>
        decimal Sales { get; set; }

        /// <summary>
        /// Gets or sets the returns.
        /// </summary>
        /// <value>
        /// The returns.
        /// </value>
        decimal Returns { get; set; }

        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>
        /// The tax.
        /// </value>
        decimal Tax { get; set; }

        /// <summary>
        /// Gets or sets the sales plus tax.
        /// </summary>
        /// <value>
        /// The sales plus tax.
        /// </value>
        decimal SalesPlusTax { get; set; }

        /// <summary>
        /// Gets or sets the commission.
        /// </summary>
        /// <value>
        /// The commission.
        /// </value>
        decimal Commission { get; set; }

        /// <summary>
        /// Gets or sets the paid out.
        /// </summary>
        /// <value>
        /// The paid out.
        /// </value>
        decimal PaidOut { get; set; }

        /// <summary>
        /// Gets or sets the dropped.
        /// </summary>
        /// <value>
        /// The dropped.
        /// </value>
        decimal Dropped { get; set; }

        /// <summary>
        /// Gets or sets the paid on account.
        /// </summary>
        /// <value>
        /// The paid on account.
        /// </value>
        decimal PaidOnAccount { get; set; }

        /// <summary>
        /// Gets or sets the paid to account.
        /// </summary>
        /// <value>
        /// The paid to account.
        /// </value>
        decimal PaidToAccount { get; set; }

        /// <summary>
        /// Gets or sets the customer count.
        /// </summary>
        /// <value>
        /// The customer count.
        /// </value>
        int CustomerCount { get; set; }

        /// <summary>
        /// Gets or sets the no sales count.
        /// </summary>
        /// <value>
        /// The no sales count.
        /// </value>
        int NoSalesCount { get; set; }

        /// <summary>
        /// Gets or sets the aborted trans count.
        /// </summary>
        /// <value>
        /// The aborted trans count.
        /// </value>
        int AbortedTransCount { get; set; }

        /// <summary>
        /// Gets or sets the total tendered.
        /// </summary>
        /// <value>
        /// The total tendered.
        /// </value>
        decimal TotalTendered { get; set; }

        /// <summary>
        /// Gets or sets the total change.
        /// </summary>
        /// <value>
        /// The total change.
        /// </value>
        decimal TotalChange { get; set; }

        /// <summary>
        /// Gets or sets the discounts.
        /// </summary>
        /// <value>
        /// The discounts.
        /// </value>
        decimal Discounts { get; set; }

        /// <summary>
        /// Gets or sets the cost of goods.
        /// </summary>
        /// <value>
        /// The cost of goods.
        /// </value>
        decimal CostOfGoods { get; set; }

        /// <summary>
        /// Gets or sets the layaway paid.
        /// </summary>
        /// <value>
        /// The layaway paid.
        /// </value>
        decimal LayawayPaid { get; set; }

        /// <summary>
        /// Gets or sets the layaway closed.
        /// </summary>
        /// <value>
        /// The layaway closed.
        /// </value>
        decimal LayawayClosed { get; set; }

        /// <summary>
        /// Gets or sets the shipping.
        /// </summary>
        /// <value>
        /// The shipping.
        /// </value>
        decimal Shipping { get; set; }

        /// <summary>
        /// Gets or sets the tender rounding error.
        /// </summary>
        /// <value>
        /// The tender rounding error.
        /// </value>
        decimal TenderRoundingError { get; set; }

        /// <summary>
        /// Gets or sets the debit surcharge.
        /// </summary>
        /// <value>
        /// The debit surcharge.
        /// </value>
        decimal DebitSurcharge { get; set; }

        /// <summary>
        /// Gets or sets the cash back surcharge.
        /// </summary>
        /// <value>
        /// The cash back surcharge.
        /// </value>
        decimal CashBackSurcharge { get; set; }

        /// <summary>
        /// Gets or sets the vouchers.
        /// </summary>
        /// <value>
        /// The vouchers.
        /// </value>
        decimal Vouchers { get; set; }

        /// <summary>
        /// Gets or sets the purchase history collection.
        /// </summary>
        /// <value>
        /// The purchase history collection.
        /// </value>
        ObservableCollection<IPurchaseHistory> PurchaseHistoryCollection { get; set; }

        /// <summary>
        /// Gets or sets the tax totals.
        /// </summary>
        /// <value>
        /// The tax totals.
        /// </value>
        ObservableCollection<ITaxTotals> TaxTotals { get; set; }

        /// <summary>
        /// Gets or sets the tender totals.
        /// </summary>
        /// <value>
        /// The tender totals.
        /// </value>
        ObservableCollection<ITenderTotals> TenderTotals { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
