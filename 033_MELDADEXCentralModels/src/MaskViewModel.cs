namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A mask for item lookup codes made by the item creation wizard.
    /// </summary>
    public class MaskViewModel
    {
    }
}
