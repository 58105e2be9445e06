/*
 * Wizard row that pairs an item's web-item text with a new integer value.
 */
namespace MELDADEX.Central.Models.InventoryWizard
{
    public class ItemWebAvailableModel : ItemInventoryWizardModel
    {
        public string WebItem { get; set; }
        public int NewWebItem { get; set; }
    }
}
