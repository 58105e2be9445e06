using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// One dimension of a matrix item on the screen: its name and its attribute rows.
    /// </summary>
    public interface IDimensionData
    {
        string DimensionText { get; set; }
        DataSet DimensionAttributes { get; set; }
        int SelectedDimensionAttributeID { get; }
    }
}
