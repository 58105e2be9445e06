namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;
    using System.Transactions;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IAR_Account type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAR_Account",
        "IAR_Account",
        "E197E29B-2BD0-4D1D-98CE-3EFC384FD27C",
        true,
        false,
        "Model"
    )]
    public interface IAR_Account : IModel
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
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        string Number { get; set; }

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
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the name of the first.
        /// </summary>
        /// <value>
        /// The name of the first.
        /// </value>
        string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the name of the middle.
        /// </summary>
        /// <value>
        /// The name of the middle.
        /// </value>
        string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the name of the last.
        /// </summary>
        /// <value>
        /// The name of the last.
        /// </value>
        string LastName { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>
        /// The suffix.
        /// </value>
        string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        string Company { get; set; }

        /// <summary>
        /// Gets or sets the title of the job.
        /// </summary>
        /// <value>
        /// The title of the job.
        /// </value>
        string JobTitle { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        byte Type { get; set; }

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        int Role { get; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        byte Status { get; set; }

        /// <summary>
        /// Gets or sets the billing account.
        /// </summary>
        /// <value>
        /// The billing account.
        /// </value>
        int BillingAccount { get; set; }

        /// <summary>
        /// Gets or sets the group identifier.
        /// </summary>
        /// <value>
        /// The group identifier.
        /// </value>
        int GroupID { get; set; }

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
        /// Gets or sets the address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        string City { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        string State { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        string Zip { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        string Country { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the mobile number.
        /// </summary>
        /// <value>
        /// The mobile number.
        /// </value>
        string MobileNumber { get; set; }

        /// <summary>
        /// Gets or sets the fax number.
        /// </summary>
        /// <value>
        /// The fax number.
        /// </value>
        string FaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the e mail.
        /// </summary>
        /// <value>
        /// The e mail.
        /// </value>
        string EMail { get; set; }

        /// <summary>
        /// Gets or sets the home page.
        /// </summary>
        /// <value>
        /// The home page.
        /// </value>
        string HomePage { get; set; }

        /// <summary>
        /// Gets or sets the im address.
        /// </summary>
        /// <value>
        /// The im address.
        /// </value>
        string IMAddress { get; set; }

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
        byte CreditLimitCheck { get; set; }

        /// <summary>
        /// Gets or sets the type of the statement.
        /// </summary>
        /// <value>
        /// The type of the statement.
        /// </value>
        int StatementType { get; set; }

        /// <summary>
        /// Gets or sets the statement delivery.
        /// </summary>
        /// <value>
        /// The statement delivery.
        /// </value>
        byte StatementDelivery { get; set; }

        /// <summary>
        /// Gets or sets the statement address.
        /// </summary>
        /// <value>
        /// The statement address.
        /// </value>
        string StatementAddress { get; set; }

        /// <summary>
        /// Gets or sets the application method.
        /// </summary>
        /// <value>
        /// The application method.
        /// </value>
        byte ApplicationMethod { get; set; }

        /// <summary>
        /// Gets or sets the closing date.
        /// </summary>
        /// <value>
        /// The closing date.
        /// </value>
        DateTime? ClosingDate { get; set; }

        /// <summary>
        /// Gets or sets the closing balance.
        /// </summary>
        /// <value>
        /// The closing balance.
        /// </value>
        decimal ClosingBalance { get; set; }

        /// <summary>
        /// Gets or sets the last statement.
        /// </summary>
        /// <value>
        /// The last statement.
        /// </value>
        int LastStatement { get; set; }

        /// <summary>
        /// Gets or sets the custom code1.
        /// </summary>
        /// <value>
        /// The custom code1.
        /// </value>
        int CustomCode1 { get; set; }

        /// <summary>
        /// Gets or sets the custom code2.
        /// </summary>
        /// <value>
        /// The custom code2.
        /// </value>
        int CustomCode2 { get; set; }

        /// <summary>
        /// Gets or sets the custom code3.
        /// </summary>
        /// <value>
        /// The custom code3.
        /// </value>
        int CustomCode3 { get; set; }

        /// <summary>
        /// Gets or sets the custom code4.
        /// </summary>
        /// <value>
        /// The custom code4.
        /// </value>
        int CustomCode4 { get; set; }

        /// <summary>
        /// Gets or sets the custom code5.
        /// </summary>
        /// <value>
        /// The custom code5.
        /// </value>
        int CustomCode5 { get; set; }

        /// <summary>
        /// Gets or sets the custom text1.
        /// </summary>
        /// <value>
        /// The custom text1.
        /// </value>
        string CustomText1 { get; set; }

        /// <summary>
        /// Gets or sets the custom text2.
        /// </summary>
        /// <value>
        /// The custom text2.
        /// </value>
        string CustomText2 { get; set; }

        /// <summary>
        /// Gets or sets the custom text3.
        /// </summary>
        /// <value>
        /// The custom text3.
        /// </value>
        string CustomText3 { get; set; }

        /// <summary>
        /// Gets or sets the custom text4.
        /// </summary>
        /// <value>
        /// The custom text4.
        /// </value>
        string CustomText4 { get; set; }

        /// <summary>
        /// Gets or sets the custom text5.
        /// </summary>
        /// <value>
        /// The custom text5.
        /// </value>
        string CustomText5 { get; set; }

        /// <summary>
        /// Gets or sets the custom number1.
        /// </summary>
        /// <value>
        /// The custom number1.
        /// </value>
        double CustomNumber1 { get; set; }

        /// <summary>
        /// Gets or sets the custom number2.
        /// </summary>
        /// <value>
        /// The custom number2.
        /// </value>
        double CustomNumber2 { get; set; }

        /// <summary>
        /// Gets or sets the custom number3.
        /// </summary>
        /// <value>
        /// The custom number3.
        /// </value>
        double CustomNumber3 { get; set; }

        /// <summary>
        /// Gets or sets the custom number4.
        /// </summary>
        /// <value>
        /// The custom number4.
        /// </value>
        double CustomNumber4 { get; set; }

        /// <summary>
        /// Gets or sets the custom number5.
        /// </summary>
        /// <value>
        /// The custom number5.
        /// </value>
        double CustomNumber5 { get; set; }

        /// <summary>
        /// Gets or sets the custom date1.
        /// </summary>
        /// <value>
        /// The custom date1.
        /// </value>
        DateTime? CustomDate1 { get; set; }

        /// <summary>
        /// Gets or sets the custom date2.
        /// </summary>
        /// <value>
        /// The custom date2.
        /// </value>
        DateTime? CustomDate2 { get; set; }

        /// <summary>
        /// Gets or sets the custom date3.
        /// </summary>
        /// <value>
        /// The custom date3.
        /// </value>
        DateTime? CustomDate3 { get; set; }

        /// <summary>
        /// Gets or sets the custom date4.
        /// </summary>
        /// <value>
        /// The custom date4.
        /// </value>
        DateTime? CustomDate4 { get; set; }

        /// <summary>
        /// Gets or sets the custom date5.
        /// </summary>
        /// <value>
        /// The custom date5.
        /// </value>
        DateTime? CustomDate5 { get; set; }

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>
        /// The picture.
        /// </value>
        byte[] Picture { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        string Notes { get; set; }

        /// <summary>
        /// Gets or sets the ext data.
        /// </summary>
        /// <value>
        /// The ext data.
        /// </value>
        string ExtData { get; set; }

        /// <summary>
        /// Gets or sets the date opened.
        /// </summary>
        /// <value>
        /// The date opened.
        /// </value>
        DateTime DateOpened { get; set; }

        /// <summary>
        /// Gets or sets the last activity.
        /// </summary>
        /// <value>
        /// The last activity.
        /// </value>
        DateTime? LastActivity { get; set; }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        /// <value>
        /// The balance.
        /// </value>
        decimal Balance { get; set; }

        /// <summary>
        /// Gets or sets the customer balance.
        /// </summary>
        /// <value>
        /// The customer balance.
        /// </value>
        decimal CustomerBalance { get; set; }

        /// <summary>
        /// Gets or sets the store identifier.
        /// </summary>
        /// <value>
        /// The store identifier.
        /// </value>
        int StoreId { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
