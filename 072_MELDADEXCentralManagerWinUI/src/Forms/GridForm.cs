using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it, for the
    /// kind (and subtype) it lists.
    /// </summary>
    public partial class GridForm : Form
    {
        private GridFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<GridFormViewManager>();

        public GridForm(DataSourceKind dsk, string dataSourceKindSubType = null)
        {
            this.DataSourceKindSubType = dataSourceKindSubType;
            this.dataSourceKind = dsk;
            ((IViewManagerV2)this.ViewManager).Initialize(dsk, dataSourceKindSubType);
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        public string DataSourceKindSubType { get; }

        private readonly DataSourceKind dataSourceKind;

        /// <summary>
        /// Lists the window's rows again under another subtype (the worksheets grid after its wizard: the style of
        /// the worksheets just made, pending approval); the window's own kind and controller list them.
        /// </summary>
        public void ReloadDataAsync(DataSourceKind dsk, string dataSourceKindSubType)
        {
            ((IViewManagerV2)this.ViewManager).Initialize(this.dataSourceKind, dataSourceKindSubType);
            this.ViewManager.ReloadDataAsync();
        }

        /// <summary>
        /// The window's ribbon (the sub view managers add their buttons to it) and its list.
        /// </summary>
        public Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolBar => this.ViewManager.ToolBar;

        public Infragistics.Win.UltraWinGrid.UltraGrid Grid => this.ViewManager.Grid;

        /// <summary>
        /// The active row (column key to value), or null without one.
        /// </summary>
        public IDictionary<string, object> GetSelectedRow => this.ViewManager.GetSelectedRow();

        /// <summary>
        /// Opens the detail of the record with the given id, as a double-click on its row would.
        /// </summary>
        public void OpenByDrillDown(DataSourceKind dsk, string dataSourceKindSubType, object id)
        {
            ((IViewManagerV2)this.ViewManager).OpenByDrillDown(id);
        }

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
