/*
 * Cacheable data row for one supplier with no logic: name, code, account, address, contact and web
 * details, tax number, terms, notes, currency and HQID references, a last-updated time and five
 * custom slots of each kind.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class SupplierModel : CacheableModelBase, ISupplier
    {
        public string AccountNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Code { get; set; }
        public string ContactName { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// A plain integer; this class holds no currency object.
        /// </summary>
        public int CurrencyID { get; set; }
        /// <summary>
        /// Custom dates are nullable, unlike LastUpdated, so an unset custom date stays null rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? CustomDate1 { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public DateTime? CustomDate5 { get; set; }
        /// <summary>
        /// Custom numbers are non-nullable doubles, so an unset one reads as 0 and cannot be told
        /// apart from a stored zero.
        /// </summary>
        public double CustomNumber1 { get; set; }
        public double CustomNumber2 { get; set; }
        public double CustomNumber3 { get; set; }
        public double CustomNumber4 { get; set; }
        public double CustomNumber5 { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText5 { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Notes { get; set; }
        public string PhoneNumber { get; set; }
        public string State { get; set; }
        public string SupplierName { get; set; }
        public string TaxNumber { get; set; }
        public string Terms { get; set; }
        public string WebPageAddress { get; set; }
        public string Zip { get; set; }
    }
}
