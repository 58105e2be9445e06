using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the supplier entity
    /// </summary>
    [InterfaceMetadata("ISupplier", "ISupplier", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
    public interface ISupplier : ICacheableModel, IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///supplier property AccountNumber
        /// </summary>
        string AccountNumber { get; set; }
        /// <summary>
        ///supplier property Address1
        /// </summary>
        string Address1 { get; set; }
        /// <summary>
        ///supplier property Address2
        /// </summary>
        string Address2 { get; set; }
        /// <summary>
        ///supplier property City
        /// </summary>
        string City { get; set; }
        /// <summary>
        /// Code is a separate string key beside ID and HQID. As a plain string it may be null,
        /// empty or shared by two suppliers unless the implementation prevents that, so lookups by
        /// Code should allow for no hit or several. The custom fields below differ by kind.
        /// CustomDate1 to CustomDate5 are nullable and can hold null when unset. CustomNumber1 to
        /// CustomNumber5 are plain doubles, so an unset number and a real 0 look the same. A double
        /// also holds values such as 0.1 only approximately, unlike the decimal used for money
        /// elsewhere in these contracts. CustomText1 to CustomText5 are strings with no length
        /// limit in the contract.
        /// </summary>
        string Code { get; set; }
        /// <summary>
        ///supplier property ContactName
        /// </summary>
        string ContactName { get; set; }
        /// <summary>
        ///supplier property Country
        /// </summary>
        string Country { get; set; }
        /// <summary>
        ///supplier property CurrencyID
        /// </summary>
        int CurrencyID { get; set; }
        /// <summary>
        ///supplier property CustomDate1
        /// </summary>
        DateTime? CustomDate1 { get; set; }
        /// <summary>
        ///supplier property CustomDate2
        /// </summary>
        DateTime? CustomDate2 { get; set; }
        /// <summary>
        ///supplier property CustomDate3
        /// </summary>
        DateTime? CustomDate3 { get; set; }
        /// <summary>
        ///supplier property CustomDate4
        /// </summary>
        DateTime? CustomDate4 { get; set; }
        /// <summary>
        ///supplier property CustomDate5
        /// </summary>
        DateTime? CustomDate5 { get; set; }
        /// <summary>
        ///supplier property CustomNumber1
        /// </summary>
        double CustomNumber1 { get; set; }
        /// <summary>
        ///supplier property CustomNumber2
        /// </summary>
        double CustomNumber2 { get; set; }
        /// <summary>
        ///supplier property CustomNumber3
        /// </summary>
        double CustomNumber3 { get; set; }
        /// <summary>
        ///supplier property CustomNumber4
        /// </summary>
        double CustomNumber4 { get; set; }
        /// <summary>
        ///supplier property CustomNumber5
        /// </summary>
        double CustomNumber5 { get; set; }
        /// <summary>
        ///supplier property CustomText1
        /// </summary>
        string CustomText1 { get; set; }
        /// <summary>
        ///supplier property CustomText2
        /// </summary>
        string CustomText2 { get; set; }
        /// <summary>
        ///supplier property CustomText3
        /// </summary>
        string CustomText3 { get; set; }
        /// <summary>
        ///supplier property CustomText4
        /// </summary>
        string CustomText4 { get; set; }
        /// <summary>
        ///supplier property CustomText5
        /// </summary>
        string CustomText5 { get; set; }
        /// <summary>
        ///supplier property EmailAddress
        /// </summary>
        string EmailAddress { get; set; }
        /// <summary>
        ///supplier property FaxNumber
        /// </summary>
        string FaxNumber { get; set; }
        /// <summary>
        ///supplier property HQID
        /// </summary>
        int HQID { get; set; }

        /// <summary>
        ///supplier property ID
        /// </summary>
        int ID { get; set; }
        /// <summary>
        ///supplier property LastUpdated
        /// </summary>
        DateTime LastUpdated { get; set; }
        /// <summary>
        ///supplier property Notes
        /// </summary>
        string Notes { get; set; }
        /// <summary>
        ///supplier property PhoneNumber
        /// </summary>
        string PhoneNumber { get; set; }
        /// <summary>
        ///supplier property State
        /// </summary>
        string State { get; set; }
        /// <summary>
        ///supplier property SupplierName
        /// </summary>
        string SupplierName { get; set; }
        /// <summary>
        ///supplier property TaxNumber
        /// </summary>
        string TaxNumber { get; set; }
        /// <summary>
        ///supplier property Terms
        /// </summary>
        string Terms { get; set; }
        /// <summary>
        ///supplier property WebPageAddress
        /// </summary>
        string WebPageAddress { get; set; }
        /// <summary>
        ///supplier property Zip
        /// </summary>
        string Zip { get; set; }
    }
}
