/*
 * Ties one item tax to its per-sales-tax amounts. Amount adds those amounts up again on every
 * read, with nothing cached.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Extensions;

    public class TransactionItemTax : BaseModel, ITransactionItemTax
    {
        public IItemTax ItemTax { get; set; }

        public ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxCollection { get; set; }

        /// <summary>
        /// An empty collection gives 0, and a null collection makes Sum throw.
        /// </summary>
        public decimal Amount
            => TransactionSalesTaxCollection.Sum(ct => ct.Amount);
    }
}
