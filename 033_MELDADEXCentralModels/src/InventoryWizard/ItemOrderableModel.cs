/*
 * Wizard row that pairs an item's do-not-order text with a new integer value.
 */
namespace MELDADEX.Central.Models.InventoryWizard
{
    public class ItemOrderableModel : ItemInventoryWizardModel
    {
        public string DoNotOrder { get; set; }
        public int NewDoNotOrder { get; set; }
    }
}
