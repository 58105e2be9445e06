namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>
    /// The IBaseCustomer type.
    /// <para>This type extracted from the framework.</para>
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBaseCustomer",
        "IBaseCustomer",
        "adabcdf9-d80c-434e-ba60-29f6b46ad3fc",
        true,
        false,
        "Model"
    )]
    public interface IBaseCustomer : ICacheableModel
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
        /// Gets or sets the account number.
        /// </summary>
        /// <value>
        /// The account number.
        /// </value>
        string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        string State { get; set; }

        /// <summary>
        /// Gets or sets the name of the first.
        /// </summary>
        /// <value>
        /// The name of the first.
        /// </value>
        string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the name of the last.
        /// </summary>
        /// <value>
        /// The name of the last.
        /// </value>
        string LastName { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        string Address { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        string City { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        string Zip { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        string Company { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IBaseCustomer"/> is employee.
        /// </summary>
        /// <value>
        ///   <c>true</c> if employee; otherwise, <c>false</c>.
        /// </value>
        bool Employee { get; set; }

        /// <summary>
        /// Gets or sets the current discount.
        /// </summary>
        /// <value>
        /// The current discount.
        /// </value>
        float CurrentDiscount { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        string Alias { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
