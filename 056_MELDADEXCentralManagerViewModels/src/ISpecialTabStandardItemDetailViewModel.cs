/*
 * Declares the special tab contract on top of IBaseToolbarViewModel and IBaseViewModel. It holds a
 * tag-along item, a parent item and an item message, each as a name and an id, with double
 * quantities for the first two. It also has a bin location, a weight, notes and a picture string.
 */
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISpecialTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        string TagAlongItemName { get; set; }
        int TagAlongItemId { get; set; }
        double TagAlongQuantity { get; set; }
        string ParentItemName { get; set; }
        int ParentItemId { get; set; }
        double ParentQuantity { get; set; }
        string ItemMessageName { get; set; }
        int ItemMessageId { get; set; }
        string BinLocation { get; set; }
        double Weight { get; set; }
        string Notes { get; set; }
        string Picture { get; set; }
    }
}
