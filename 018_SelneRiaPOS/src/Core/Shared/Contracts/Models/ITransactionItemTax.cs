/*
 * Pairs one IItemTax with a collection of ITransactionSalesTax entries and exposes a get-only
 * decimal Amount that the implementation derives. The collection is the project's
 * ObservableCollectionEx and is settable, so it can be replaced wholesale.
 */
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionItemTax", "ITransactionItemTax", "856952a4-d793-479d-a57d-06809d2e4eae", true, false, "Model")]
    public interface ITransactionItemTax : IModel, INotifyPropertyChanged
    {
        #region member description comments

        IItemTax ItemTax { get; set; }
        ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxCollection { get; set; }
        decimal Amount { get; }

        #endregion
    }
}
