/*
 * Wizard row that holds an item's quantity discount as text, plus a new discount ID.
 */
namespace MELDADEX.Central.Models.InventoryWizard
{
    public class ItemDiscountableModel : ItemInventoryWizardModel
    {
        public string QuantityDiscount { get; set; }
        public int NewQuantityDiscountID { get; set; }
    }
}
