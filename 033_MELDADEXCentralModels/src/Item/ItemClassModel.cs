/*
 * Item class record keyed by ID. It holds the class's own pricing, department, category, supplier,
 * tax and barcode settings alongside its description, three titles and three sub-descriptions.
 * Stores is public, while IsPrimaryEntity is explicit and always true.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class ItemClassModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public int Dimensions { get; set; }
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public ClassType ClassType { get; set; }
        public bool UseComponentPrice { get; set; }
        public int HQID { get; set; }
        public string ItemLookupCode { get; set; }
        public string Notes { get; set; }
        public int DepartmentID { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// Price and Cost are double here, while BaseItemModel uses decimal for both, so copying
        /// between the two needs an explicit conversion and can pick up binary rounding.
        /// </summary>
        public double Price { get; set; }
        public double Cost { get; set; }
        public int SupplierID { get; set; }
        public BarcodeFormat BarcodeFormat { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public int TaxID { get; set; }
        public bool Status { get; set; }

        public Func<IEnumerable<int>> Stores { get; set; }
        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }
    }
}
