
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The matrix attribute filter's context.
    /// </summary>
    public class FilterByAttributeDetailContext : DetailContext
    {

    }
}
