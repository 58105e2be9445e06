namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A dimension of the item creation wizard.
    /// </summary>
    public class ICW_DimensionModel : SynchronizableModel
    {
    }
}
