namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Model Interface for Currency
    /// </summary>
    [InterfaceMetadata(
            Name : "ICurrency",
            DisplayName : "ICurrency",
            ID : "ca7d34cd-ddac-41e6-9bf1-7fcd43e68f6b",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
 
    public interface ICurrency : ICacheableModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the HeadQuearters Id.
        /// </summary>
        int HQID { get; set; }

        /// <summary>
        /// Gets or sets the exchange rate.
        /// </summary>
        double? ExchangeRate { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the locale id.
        /// </summary>
        int LocaleID { get; set; }
    }
}
