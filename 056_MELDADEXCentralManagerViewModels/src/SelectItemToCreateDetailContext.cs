
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item creation wizard's item picker context.
    /// </summary>
    public class SelectItemToCreateDetailContext : DetailContext
    {

    }
}
