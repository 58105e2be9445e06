/*
 * Declares a read-write Seperator string and a DataTable named _dtMask for the mask order view.
 */
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IMaskOrderViewModel
    {
        string Seperator { get; set; }

        DataTable _dtMask { get; set; }
    }
}
