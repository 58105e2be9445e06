/*
 * Declares a get-only SelectedItemType of the ItemType enum and a read-write flag for whether the
 * OK button is enabled.
 */
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemTypeViewModel
    {
        ItemType SelectedItemType { get; }
        bool IsOkButtonEnabled { get; set; }
    }
}
