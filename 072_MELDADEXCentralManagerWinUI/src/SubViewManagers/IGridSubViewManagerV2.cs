/*
 * Contract for a grid sub-view that initializes individual grid rows and opens a drill-down from a
 * field value.
 */
using Infragistics.Win.UltraWinGrid;
using System.Windows;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
  public interface IGridSubViewManagerV2
  {
    void InitialzeRow(UltraGridRow row);
    void OpenByDrillDown(object field);
  }
}
