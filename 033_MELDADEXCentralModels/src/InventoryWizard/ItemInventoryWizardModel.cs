/*
 * Abstract base for inventory wizard rows, holding item identity and classification fields.
 * Subclasses such as ItemOrderableModel each add a current value and a new value for one setting.
 */
namespace MELDADEX.Central.Models.InventoryWizard
{
    using System.ComponentModel.DataAnnotations;

    public abstract class ItemInventoryWizardModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public string Department { get; set; }
        public string Category { get; set; }
        public string SupplierName { get; set; }
    }
}
