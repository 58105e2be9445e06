namespace SelneRia.Loyalty.Common.Models
{
    /// <summary>
    /// Represents a model with an account number
    /// </summary>
    public interface ICustomerRelatedModel
    {
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        string AccountNumber { get; set; }
    }
}
