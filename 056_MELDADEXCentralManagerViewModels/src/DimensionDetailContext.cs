using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A matrix item dimension's context: its name, its attribute rows, and the controller that manages the dimensions.
    /// </summary>
    public class DimensionDetailContext : DetailContext
    {
        public string DimensionText { get; set; }
        public DataSet DimensionAttributes { get; set; }
        public IDimensionsManagingController DimensionsController { get; set; }
    }
}
