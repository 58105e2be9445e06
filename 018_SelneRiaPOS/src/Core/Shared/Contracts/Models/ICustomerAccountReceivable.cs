namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System.Collections.ObjectModel;
    using MetaData;
    #endregion

    /// <summary>
    /// Model Interface for Customer Account Receivable
    /// </summary>
    [InterfaceMetadata(
            Name : "ICustomerAccountReceivable",
            DisplayName : "ICustomerAccountReceivable",
            ID : "4FD03D0F-8A3D-44F2-9130-8DE224B6CBF8",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
    public interface ICustomerAccountReceivable : IModel
    {
        /// <summary>
        /// Gets the account receivables.
        /// </summary>
        ObservableCollection<IAccountReceivable> AccountReceivables { get; }

        /// <summary>
        /// Gets or sets the applied credit.
        /// </summary>
        decimal AppliedCredit { get; set; }

        /// <summary>
        /// Gets or sets the total payments.
        /// </summary>
        decimal TotalPayments { get; set; }

        /// <summary>
        /// Gets or sets the receivable id.
        /// </summary>
        int ReceivableId { get; set; }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        decimal Balance { get; set; }
    }
}
