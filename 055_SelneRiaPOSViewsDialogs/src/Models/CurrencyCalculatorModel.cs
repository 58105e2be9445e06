using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Views.Dialogs.Models
{
    /// <summary>
    /// One row of the currency calculator: a denomination, how many of it were counted, and their worth.
    /// </summary>
    public class CurrencyCalculatorModel : NotifyPropertyChangedBase
    {
        private int quantity;

        public string Description { get; set; }

        public decimal Value { get; set; }

        public int Quantity
        {
            get { return this.quantity; }
            set
            {
                if (this.quantity != value)
                {
                    this.quantity = value;
                    this.NotifyPropertyChanged("Quantity");
                    this.NotifyPropertyChanged("Total");
                }
            }
        }

        public decimal Total
        {
            get { return this.Value * this.Quantity; }
        }
    }
}
