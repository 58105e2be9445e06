/*
 * Contract for a grid manager that attaches to a parent form and grid controller and sets up the
 * grid layout. It then adds, edits, copies and deletes rows, which are passed as string-keyed
 * dictionaries.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
  public interface IGridSubViewManger
  {
    void Initialize(Form parentForm, IGridController controller);
    Task OnListGridInitializeLayoutAsync(UltraGridLayout layout);
    /// <summary>
    /// Returns the same rrListLayout type that the GridLayoutReader delegate yields.
    /// </summary>
    rrListLayout GetGridLayout();
    void EditRecord(IDictionary<string, object> rowData);
    void CopyRecord(IDictionary<string, object> rowData);
    void AddRecord();
    void DeleteRecord(IDictionary<string, object> rowData);
  }
}
