/*
 * Wizard row that pairs an item's current state with a new state.
 */
namespace MELDADEX.Central.Models.InventoryWizard
{
    public class ItemActiveableModel : ItemInventoryWizardModel
    {
        public int CurrentState { get; set; }
        public int State { get; set; }
    }
}
