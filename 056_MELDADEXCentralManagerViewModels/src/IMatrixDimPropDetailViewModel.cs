/*
 * Declares the dimension property contract: Title, a DimensionType Type with its IdAndName choices
 * in Types, and a set-only caption for the add button.
 */
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IMatrixDimPropDetailViewModel
    {
        string Title { get; set; }
        DimensionType Type { get; set; }
        IdAndName[] Types { get; set; }
        string btnAdd_Caption { set; }
    }
}
