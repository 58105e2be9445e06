namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table
{
    using Enums;
    using SelneRia.POS.Core.Shared.BaseClasses;

    /// <summary>
    /// The filter comparison operator model.
    /// </summary>
    public class FilterComparisionOperatorModel : BaseModel
    {
        /// <summary>
        /// The is checked.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterComparisionOperatorModel"/> class.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        public FilterComparisionOperatorModel(FilterComparisionOperator value, string caption)
        {
            // Caption is written verbatim into the SQL condition by FilterConditionModel, so it
            // must be valid SQL operator text such as LIKE. Value selects how parameters are
            // added.
            this.Value = value;
            this.Caption = caption;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is checked.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            // Only IsChecked raises a change notification. Value and Caption should be set before
            // the model is bound.
            set
            {
                this.isChecked = value;
                this.NotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public FilterComparisionOperator Value { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption { get; set; }
    }
}
