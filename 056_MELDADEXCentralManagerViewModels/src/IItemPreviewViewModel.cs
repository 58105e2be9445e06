/*
 * Declares one read-write DataSet property, PreviewItemsGrd, for the item preview view.
 */
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemPreviewViewModel
    {
        DataSet PreviewItemsGrd { get; set; }
    }
}
