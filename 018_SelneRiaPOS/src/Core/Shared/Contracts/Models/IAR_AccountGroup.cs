namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>The IAR_AccountGroup type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAR_AccountGroup",
        "IAR_AccountGroup",
        "487982AD-9988-4581-8397-854D6D00C711",
        true,
        false,
        "Model"
    )]
    public interface IAR_AccountGroup : IModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the code of the ext.
        /// </summary>
        /// <value>
        /// The code of the ext.
        /// </value>
        string ExtCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inactive].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [inactive]; otherwise, <c>false</c>.
        /// </value>
        bool Inactive { get; set; }

        /// <summary>
        /// Gets or sets the ML text.
        /// </summary>
        /// <value>
        /// The ML text.
        /// </value>
        string MLText { get; set; }

        /// <summary>
        /// Gets or sets the pay terms identifier.
        /// </summary>
        /// <value>
        /// The pay terms identifier.
        /// </value>
        int PayTermsID { get; set; }

        /// <summary>
        /// Gets or sets the fin charge identifier.
        /// </summary>
        /// <value>
        /// The fin charge identifier.
        /// </value>
        int FinChargeID { get; set; }

        /// <summary>
        /// Gets or sets the currency identifier.
        /// </summary>
        /// <value>
        /// The currency identifier.
        /// </value>
        int CurrencyID { get; set; }

        /// <summary>
        /// Gets or sets the manager identifier.
        /// </summary>
        /// <value>
        /// The manager identifier.
        /// </value>
        int ManagerID { get; set; }

        /// <summary>
        /// Gets or sets the country identifier.
        /// </summary>
        /// <value>
        /// The country identifier.
        /// </value>
        int CountryID { get; set; }

        /// <summary>
        /// Gets or sets the region identifier.
        /// </summary>
        /// <value>
        /// The region identifier.
        /// </value>
        int RegionID { get; set; }

        /// <summary>
        /// Gets or sets the location identifier.
        /// </summary>
        /// <value>
        /// The location identifier.
        /// </value>
        int LocationID { get; set; }

        /// <summary>
        /// Gets or sets the credit limit.
        /// </summary>
        /// <value>
        /// The credit limit.
        /// </value>
        decimal CreditLimit { get; set; }

        /// <summary>
        /// Gets or sets the credit limit check.
        /// </summary>
        /// <value>
        /// The credit limit check.
        /// </value>
        int CreditLimitCheck { get; set; }

        /// <summary>
        /// Gets or sets the type of the statement.
        /// </summary>
        /// <value>
        /// The type of the statement.
        /// </value>
        int StatementType { get; set; }

        /// <summary>
        /// Gets or sets the application method.
        /// </summary>
        /// <value>
        /// The application method.
        /// </value>
        int ApplicationMethod { get; set; }

        /// <summary>
        /// Gets or sets the number series.
        /// </summary>
        /// <value>
        /// The number series.
        /// </value>
        int NumberSeries { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
