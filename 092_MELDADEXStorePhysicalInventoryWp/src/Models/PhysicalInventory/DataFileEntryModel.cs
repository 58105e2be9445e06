namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.PhysicalInventory
{
    using System;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
    using DataAccess = MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess;
    using SelneRia.POS.Core.Shared.BaseClasses;

    /// <summary>
    /// The DataFileEntryModel class.
    /// </summary>
    public class DataFileEntryModel : BaseModel
    {
        /// <summary>
        /// The <see cref="statusImage"/> field.
        /// </summary>
        private string statusImage;

        /// <summary>
        /// Gets or sets Status Image.
        /// </summary>
        public string StatusImage
        {
            get
            {
                return this.statusImage;
            }

            // StatusImage is the only property that notifies. Setting Status does not change the
            // image, and Line, ItemLookupCode, Quantity and CountTime changes made after binding
            // do not refresh the view.
            set
            {
                this.statusImage = value;
                this.NotifyPropertyChanged("StatusImage");
            }
        }

        /// <summary>
        /// Gets or sets Status.
        /// </summary>
        public DataAccess.Enums.ImportFileDataEntryStatus Status { get; set; }

        /// <summary>
        /// Gets or sets Line.
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// Gets or sets Item Lookup Code.
        /// </summary>
        public string ItemLookupCode { get; set; }

        /// <summary>
        /// Gets or sets Quantity.
        /// </summary>
        public System.Nullable<System.Double> Quantity { get; set; }

        /// <summary>
        /// Gets or sets the Count Time.
        /// </summary>
        public System.Nullable<System.DateTime> CountTime { get; set; }
    } 
}
