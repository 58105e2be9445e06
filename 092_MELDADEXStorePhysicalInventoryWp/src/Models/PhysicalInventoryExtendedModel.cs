namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using Enums = MELDADEX.Store.Core.EntityFramework.Enums;
    using MELDADEXModels = MELDADEX.Store.Core.EntityFramework.Models;

    /// <summary>
    /// Represents the Physical Inventory extended model with "IsChecked" property.
    /// </summary>
    public class PhysicalInventoryExtendedModel : BaseModel
    {
        #region Fields

        /// <summary>
        /// The flag whether "IsChecked" is checked.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// The Physical Inventory code.
        /// </summary>
        private string code;

        /// <summary>
        /// The Physical Inventory status.
        /// </summary>
        private Enums.PhysicalInventoryStatus status;

        /// <summary>
        /// The date when the physical inventory was last refreshed.
        /// </summary>
        private System.Nullable<System.DateTime> lastRefresh;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalInventoryExtendedModel"/> class.
        /// </summary>
        public PhysicalInventoryExtendedModel()
        {
            // A fresh source model is created first because every property setter below writes
            // through to it. Code is not copied here, so it keeps the source model's default.
            this.PhysicalInventoryModel = new MELDADEXModels.PhysicalInventoryModel();
            // Status and LastRefresh go through their setters, so change notifications fire and
            // the same values are written back onto the source model.
            this.Status = this.PhysicalInventoryModel.Status;
            this.LastRefresh = this.PhysicalInventoryModel.LastRefresh;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalInventoryExtendedModel"/> class.
        /// </summary>
        /// <param name="physicalInventoryModel">The Physical Inventory model that represents the required source model.</param>
        public PhysicalInventoryExtendedModel(MELDADEXModels.PhysicalInventoryModel physicalInventoryModel)
        {
            // The source model must be assigned before any other property and must not be null,
            // because each setter writes into it.
            this.PhysicalInventoryModel = physicalInventoryModel;
            // Assigning through the setters writes the same values back onto the model and raises
            // change notifications. StatusText is not filled here.
            this.Code = this.PhysicalInventoryModel.Code;
            this.Status = this.PhysicalInventoryModel.Status;
            this.LastRefresh = this.PhysicalInventoryModel.LastRefresh;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Physical Inventory model that was selected.
        /// </summary>
        /// <value>The Physical Inventory model.</value>
        public MELDADEXModels.PhysicalInventoryModel PhysicalInventoryModel { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Physical Inventory is checked.
        /// </summary>
        /// <value><c>true</c> if the Physical Inventory is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            // IsChecked is a selection flag only and is never written to the wrapped model.
            set
            {
                this.isChecked = value;

                this.NotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the code of Physical Inventory.
        /// </summary>
        /// <value>The Physical Inventory code.</value>
        public string Code
        {
            get
            {
                return this.code;
            }

            // The field and the wrapped model are updated before the notification, so listeners
            // that read either one see the new code.
            set
            {
                this.code = value;
                this.PhysicalInventoryModel.Code = this.code;

                this.NotifyPropertyChanged("Code");
            }
        }

        /// <summary>
        /// Gets or sets the Physical Inventory status.
        /// </summary>
        /// <value>The Physical Inventory status.</value>
        public Enums.PhysicalInventoryStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
                this.PhysicalInventoryModel.Status = this.status;

                this.NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Gets or sets the description of Physical Inventory status.
        /// </summary>
        /// <value>The description of Physical Inventory status.</value>
        public string StatusText { get; set; }

        /// <summary>
        /// Gets or sets the last time when the Physical was refreshed.
        /// </summary>
        /// <value>The Physical Inventory last refresh.</value>
        public System.Nullable<System.DateTime> LastRefresh
        {
            get
            {
                return this.lastRefresh;
            }

            set
            {
                // Null is accepted and copied to the model unchanged.
                this.lastRefresh = value;
                this.PhysicalInventoryModel.LastRefresh = this.lastRefresh;

                this.NotifyPropertyChanged("LastRefresh");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the status description of a Physical Inventory.
        /// </summary>
        /// <param name="statusNumber">The status number.</param>
        private void SetStatusText(int statusNumber)
        {
            // Any number other than Open or Calculated, including one outside the enum, gives
            // "Closed". StatusText raises no change notification.
            switch (statusNumber)
            {
                case (int)Enums.PhysicalInventoryStatus.Open:
                    this.StatusText = "Open";
                    break;

                case (int)Enums.PhysicalInventoryStatus.Calculated:
                    this.StatusText = "Calculated";
                    break;

                default:
                    this.StatusText = "Closed";
                    break;
            }
        }

        #endregion
    }
}
