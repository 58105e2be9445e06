/*
 * Declares a read-write LookupFilter string and a WorksheetStores DataSet for the worksheet list
 * view.
 */
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IListOfWorksheetsViewModel
    {
        string LookupFilter { get; set; }
        DataSet WorksheetStores { get; set; }
    }
}
