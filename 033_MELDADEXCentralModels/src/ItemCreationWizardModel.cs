namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item being made by the item creation wizard.
    /// </summary>
    public class ItemCreationWizardModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
