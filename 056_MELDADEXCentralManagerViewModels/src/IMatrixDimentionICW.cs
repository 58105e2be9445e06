/*
 * Declares a DimensionText string, a get-only SelectedDimensionID, and two DataSets that hold
 * dimensions and their attributes.
 */
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IMatrixDimentionICW
    {
        string DimensionText { get; set; }
        int SelectedDimensionID { get; }
        DataSet Dimensions { get; set; }
        DataSet DimensionAttributes { get; set; }
    }
}
