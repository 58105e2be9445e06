namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using MetaData;
    #endregion

    /// <summary>
    /// Interface ICustomerPolicy
    /// </summary>
    public interface ICustomerPolicy : IModel
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>The value of the property.</value>
        string PropertyValue { get; set; }

        /// <summary>
        /// Gets or sets the additional value.
        /// </summary>
        /// <value>The additional value.</value>
        string AdditionalValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is mandatory.
        /// </summary>
        /// <value><c>true</c> if this instance is mandatory; otherwise, <c>false</c>.</value>
        bool IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        /// <value>The mask.</value>
        string Mask { get; set; }
    }
}
