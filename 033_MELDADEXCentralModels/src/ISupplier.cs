/*
 * Declares the supplier fields that both the supplier model and the detail view must expose, so
 * code written against ISupplier can read or fill either one. Every member is a read-write
 * property with no default behaviour, and an implementer must supply all of them.
 */
using System;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The supplier's own fields (the Supplier table), shared by the supplier model and the
    /// supplier detail view.
    /// </summary>
    public interface ISupplier
    {
        string AccountNumber { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string Code { get; set; }
        string ContactName { get; set; }
        string Country { get; set; }
        int CurrencyID { get; set; }
        /// <summary>
        /// The custom dates are nullable, so an unset slot reads as null, but the custom numbers
        /// below are doubles that read 0 when unset.
        /// </summary>
        DateTime? CustomDate1 { get; set; }
        DateTime? CustomDate2 { get; set; }
        DateTime? CustomDate3 { get; set; }
        DateTime? CustomDate4 { get; set; }
        DateTime? CustomDate5 { get; set; }
        double CustomNumber1 { get; set; }
        double CustomNumber2 { get; set; }
        double CustomNumber3 { get; set; }
        double CustomNumber4 { get; set; }
        double CustomNumber5 { get; set; }
        string CustomText1 { get; set; }
        string CustomText2 { get; set; }
        string CustomText3 { get; set; }
        string CustomText4 { get; set; }
        string CustomText5 { get; set; }
        string EmailAddress { get; set; }
        string FaxNumber { get; set; }
        /// <summary>
        /// HQID and ID are separate keys, and nothing in the interface ties one to the other.
        /// </summary>
        int HQID { get; set; }
        int ID { get; set; }
        DateTime LastUpdated { get; set; }
        string Notes { get; set; }
        string PhoneNumber { get; set; }
        string State { get; set; }
        string SupplierName { get; set; }
        string TaxNumber { get; set; }
        string Terms { get; set; }
        string WebPageAddress { get; set; }
        string Zip { get; set; }
    }
}
