/*
 * Describes an item class: its dimension count and titles, class type, component-price flag, and
 * item defaults such as lookup code, department, category, supplier, price, cost, barcode format,
 * sub-descriptions and tax. MEF exports it as IItemClass under the name ItemClassModel. It
 * inherits from BaseValidationModel and adds no rules of its own.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    [Export("ItemClassModel", typeof(IItemClass))]
    public class ItemClassModel : BaseValidationModel, IItemClass
    {
        // Private Fields
      
        // Public Properties

        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public int Dimensions { get; set; }
        /// <summary>
        /// Title1 to Title3 and SubDescription1 to SubDescription3 are three fixed slots, and
        /// nothing here ties how many are used to Dimensions.
        /// </summary>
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
        /// Price and Cost are double, not decimal, so amounts such as 0.1 are not held exactly.
        /// </summary>
        public double Price { get; set; }
        public double Cost { get; set; }
        public int SupplierID { get; set; }
        public int BarcodeFormat { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public int TaxID { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
