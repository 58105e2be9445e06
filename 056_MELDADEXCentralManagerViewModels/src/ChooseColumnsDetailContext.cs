
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The column chooser's context.
    /// </summary>
    public class ChooseColumnsDetailContext : DetailContext
    {

    }
}
