using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Views.Dialogs.Models
{
    /// <summary>
    /// One cell of the item matrix: the variant's item and the quantity still available to sell; an empty cell has no item.
    /// </summary>
    public class MatrixItemModel : NotifyPropertyChangedBase
    {
        private double availableQuantity;

        public MatrixItemModel()
        {
        }

        public MatrixItemModel(IItem item)
        {
            this.Item = item;
            this.ItemLookupCode = item.ItemLookupCode;
            this.availableQuantity = item.Quantity;
        }

        public IItem Item { get; private set; }

        public string ItemLookupCode { get; private set; }

        public double AvailableQuantity
        {
            get { return this.availableQuantity; }
            set
            {
                if (this.availableQuantity != value)
                {
                    this.availableQuantity = value;
                    this.NotifyPropertyChanged("AvailableQuantity");
                }
            }
        }
    }
}
