namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using MELDADEXModels = MELDADEX.Store.Core.EntityFramework.Models;

    /// <summary>
    /// Wraps a supplier with a selection flag for checked lists. The flag lives only on this
    /// wrapper, not on the supplier model.
    /// </summary>
    public class SupplierExtendedModel : BaseModel
    {
        /// <summary>
        /// The flag whether "IsChecked" is checked.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Nothing here reads the supplier, so no value is checked at construction.
        /// </summary>
        public SupplierExtendedModel(MELDADEXModels.SupplierModel supplier)
        {
            this.SupplierModel = supplier;
        }

        /// <summary>
        /// Gets the Supplier model.
        /// </summary>
        /// <value>The Supplier model.</value>
        public MELDADEXModels.SupplierModel SupplierModel { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Supplier is checked.
        /// </summary>
        /// <value><c>true</c> if the Supplier is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                this.isChecked = value;

                this.NotifyPropertyChanged("IsChecked");
            }
        }
    }
}
