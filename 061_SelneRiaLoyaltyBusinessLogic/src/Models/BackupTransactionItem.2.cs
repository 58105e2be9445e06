/*
 * Snapshots a transaction item's effective price, discount reason code and price source so they
 * can be written back later. The constructor takes the snapshot at once, Backup retakes it from
 * the same Source, and Restore pushes the stored values back: the price goes through
 * ChangeItemEffectivePrice and the other two are set directly.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.Loyalty.BusinessLogic.Models
{
    public class BackupTransactionItem
    {
        #region [Construction]
        public BackupTransactionItem(ITransactionItem item)
        {
            this.Source = item;
            this.Backup();
        }
        #endregion

        #region [Public properties]

        public ITransactionItem Source { get; private set; }

        public decimal EffectivePrice { get; set; }

        public IReasonCode ReasonCode { get; set; }

        public PriceSource PriceSource { get; set; }
        #endregion

        #region [Methods]

        public void Backup()
        {
            this.EffectivePrice = this.Source.EffectivePrice;
            this.ReasonCode = this.Source.DiscountReasonCode;
            this.PriceSource = this.Source.PriceSource;
        }

        public void Restore()
        {
            this.Source.ChangeItemEffectivePrice(this.EffectivePrice);
            this.Source.DiscountReasonCode = this.ReasonCode;
            this.Source.PriceSource = this.PriceSource;
        }
        #endregion
    }
}
