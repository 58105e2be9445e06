/*
 * Declares two view-manager contracts: one set up from a data source kind and subtype, with
 * asynchronous drill-down opening, and one bound to a form and its container.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.WinBase {
  public interface IViewManagerV2 {
    void Initialize(DataSourceKind dsk, string datasourceKindSubType);
    Task OpenByDrillDown(object field);
  }

  public interface IViewManager<in T> where T : Form {
    void Initialize(T form, IContainer container);
  }
}
