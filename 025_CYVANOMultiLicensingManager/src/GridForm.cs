using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.ViewModels;
using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.ViewManagers;

namespace CYVANO.MultiLicensingManager
{
    /// <summary>
    /// The list window of one data source kind: GridFormViewManager builds it in code, and the
    /// kind's sub view manager handles its toolbar and grid. A change of store is reported to the
    /// main window through NotifyParentEvent.
    /// </summary>
    public class GridForm : Form
    {
        private IContainer components;

        private GridFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<GridFormViewManager>();

        public GridForm(DataSourceKind dsk, string dataSourceKindSubType)
        {
            DataSourceKind = dsk;
            DataSourceKindSubType = dataSourceKindSubType;
            ViewManager.ForDataKind(dsk, dataSourceKindSubType).Initialize(this, components = new Container());
        }

        public DataSourceKind DataSourceKind { get; }

        public string DataSourceKindSubType { get; }

        public event MainFormViewManager.NotifyParentDelegate NotifyParentEvent;

        public UltraToolbarsManager ToolBar => (UltraToolbarsManager)((IGridFormWithBasicFilterViewModel)ViewManager).Toolbar;

        public UltraGrid Grid => (UltraGrid)((IGridFormWithBasicFilterViewModel)ViewManager).Grid;

        public void RaiseStoreChangeDetails()
        {
            NotifyParentEvent?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }
    }
}
