/*
 * Holds a supplier's contact, address, tax, terms and custom fields, and takes part in store
 * grouping through IEntityStoreGroupAssociatedStores. Store membership is not stored as a list;
 * the Stores delegate supplies it when invoked. A linked POASupplier model can be carried along,
 * marked IgnoreField.
 */
namespace MELDADEX.Central.Models.Item
{
    using Framework.Attributes;
    using Models.Interface;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;


    public class SupplierModel : SynchronizableModel, ISupplier, IEntityStoreGroupAssociatedStores
    {
        public string AccountNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        [ToStringField]
        public string Code { get; set; }
        public string ContactName { get; set; }
        public string Country { get; set; }
        public int CurrencyID { get; set; }
        /// <summary>
        /// The five custom dates are nullable, but the five custom numbers are non-nullable
        /// doubles, so an unset number reads as 0 and can't be told apart from a real 0.
        /// </summary>
        public DateTime? CustomDate1 { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public DateTime? CustomDate5 { get; set; }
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
        public bool Inactive { get; set; }
        /// <summary>
        /// Holds a function that callers must invoke, and it is null until assigned.
        /// </summary>
        public Func<IEnumerable<int>> Stores { get; set; }
        /// <summary>
        /// This is an explicit implementation that is always true. It is reachable only through the
        /// interface, not through a SupplierModel reference.
        /// </summary>
        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity { get; } = true;
        /// <summary>
        /// Starts as null, so callers must check it before reading supplier fields through it.
        /// </summary>
        [IgnoreField]
        public POA_SupplierModel POASupplier { get; set; } = null;
    }
}
