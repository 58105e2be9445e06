using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item creation wizard's dimension context: how many dimensions, the dimensions, their attribute lists, and the controller that manages them.
    /// </summary>
    public class DimensionsICWContext : DetailContext
    {
        public short Dimensions { get; set; }
        public List<ICW_DimensionModel> DimensionList { get; set; }
        public List<ICW_DimDetailModel>[] DimensionsDetailsList { get; set; }
        public IDimensionsICWManagingController DimensionsController { get; set; }
    }
}
