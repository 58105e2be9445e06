/*
 * Item tax record keyed by ID that groups up to ten tax IDs, each paired with a ShowOnReceipt
 * flag, alongside a code, description, options and a stored total percentage. IsNoTax is derived
 * from ID, and both interface members are explicit, with IsPrimaryEntity always true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Models.Item
{
    public class ItemTaxModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        /// <summary>
        /// ID -1 is the only value that makes this true; ID 0 or any positive ID gives false. It
        /// has no setter and raises no notification.
        /// </summary>
        public bool IsNoTax
        {
            get { return ID == -1; }
        }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public int Options { get; set; }
        public bool ComputeTaxOnPriceMinusCost { get; set; }
        public int TaxID01 { get; set; }
        public bool ShowOnReceipt01 { get; set; }
        public int TaxID02 { get; set; }
        public bool ShowOnReceipt02 { get; set; }
        public int TaxID03 { get; set; }
        public bool ShowOnReceipt03 { get; set; }
        public int TaxID04 { get; set; }
        public bool ShowOnReceipt04 { get; set; }
        public int TaxID05 { get; set; }
        public bool ShowOnReceipt05 { get; set; }
        public int TaxID06 { get; set; }
        public bool ShowOnReceipt06 { get; set; }
        public int TaxID07 { get; set; }
        public bool ShowOnReceipt07 { get; set; }
        public int TaxID08 { get; set; }
        public bool ShowOnReceipt08 { get; set; }
        public int TaxID09 { get; set; }
        public bool ShowOnReceipt09 { get; set; }
        public int TaxID10 { get; set; }
        public bool ShowOnReceipt10 { get; set; }
		public string Code { get; set; }
		/// <summary>
		/// TotalTaxPercentage is a stored float. Nothing in this class computes it from the ten
		/// TaxID slots, so it changes only when assigned.
		/// </summary>
		public float TotalTaxPercentage { get; set; }

        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }

        Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }

        /// <summary>
        /// The names of the grid columns that show this model.
        /// </summary>
        public static class Property
        {
            /// <summary>
            /// Only three columns are named; the tax slots have no constants here.
            /// </summary>
            public const string ID = "ID";
            public const string Code = "Code";
            public const string Description = "Description";
        }
    }
}
