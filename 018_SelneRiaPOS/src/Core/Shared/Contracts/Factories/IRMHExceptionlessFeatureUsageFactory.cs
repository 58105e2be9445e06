namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.MetaData;
    #endregion

    /// <summary>
    /// <para>The IRMHExceptionlessFeatureUsageFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IRMHExceptionlessFeatureUsageFactory",
        "IRMHExceptionlessFeatureUsageFactory",
        "47E31AA4-40A8-4063-83A3-02200B3AEE05",
        true,
        false,
        "Factory"
    )]
    public interface IRMHExceptionlessFeatureUsageFactory
    {
        #region Methods
        #region Public
        #region Instance
        #region Write

        /// <summary>
        /// Submits the feature discount for transaction.
        /// </summary>
        /// <param name="transactionDiscountType">Type of the transaction discount.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool SubmitFeatureDiscountForTransaction(TransactionDiscountType transactionDiscountType);

        /// <summary>
        /// Submits the feature discount for transaction by result dialog.
        /// </summary>
        /// <param name="transactionDiscountType">Type of the transaction discount.</param>
        /// <param name="result">The result.</param>
        /// <returns>A System.Boolean.</returns>
        bool SubmitFeatureDiscountForTransactionByResultDialog(TransactionDiscountType transactionDiscountType, object result);

        /// <summary>
        /// Submits the feature discount for current item.
        /// </summary>
        /// <param name="discountItemMethod">The discount item method.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool SubmitFeatureDiscountForCurrentItem(DiscountItemMethod discountItemMethod);

        /// <summary>
        /// Submits the feature discount for current item by result dialog.
        /// </summary>
        /// <param name="discountItemMethod">The discount item method.</param>
        /// <param name="result">The result.</param>
        /// <returns>A System.Boolean.</returns>
        bool SubmitFeatureDiscountForCurrentItemByResultDialog(DiscountItemMethod discountItemMethod, object result);

        /// <summary>
        /// Submits the feature discount for all items.
        /// </summary>
        /// <param name="allItemsDiscount">All items discount.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool SubmitFeatureDiscountForAllItems(DiscountAllItemsMethod allItemsDiscount);

        /// <summary>
        /// Submits the feature discount for all items by result dialog.
        /// </summary>
        /// <param name="allItemsDiscount">All items discount.</param>
        /// <param name="result">The result.</param>
        /// <returns>A System.Boolean.</returns>
        bool SubmitFeatureDiscountForAllItemsByResultDialog(DiscountAllItemsMethod allItemsDiscount, object result);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
