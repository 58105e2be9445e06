using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Adds a SynchRecord overload that takes a list of string parameters instead of one integer.
    /// </summary>
    public interface IParentFormV2 : IParentForm
    {
        void SynchRecord(int ID, List<string> param);
    }
}
