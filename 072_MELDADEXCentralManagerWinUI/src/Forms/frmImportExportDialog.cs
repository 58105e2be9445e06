/*
 * Form shell for an import/export dialog whose layout and behaviour come from an
 * ImportExportFileSpecificationFormViewManager resolved from ServiceFactory. The constructor
 * stores the grid and data source kind in public properties. It then passes the dialog type, the
 * form, the WorksheetDetailController and a new Container to the manager.
 */
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Framework.Logger;
using System.ComponentModel;

using MELDADEX.Central.Models;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmImportExportDialog : Form
    {
        public Infragistics.Win.UltraWinGrid.UltraGrid ContentGrid { get; set; }
        public DataSourceKind DataSourceKind { get; set; }
        private IContainer components;

        private ImportExportFileSpecificationFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ImportExportFileSpecificationFormViewManager>();

        public frmImportExportDialog(DialogType dialogType, UltraGrid grid, DataSourceKind dataSourceKind, WorksheetDetailController controller)
        {
            // Both properties are set before Initialize runs, so they already hold the caller's
            // values while the manager sets the form up.
            ContentGrid = grid;
            DataSourceKind = dataSourceKind;

            // Assigning components within the call means Dispose releases the same Container the
            // manager was given.
            ViewManager.SetContext(dialogType).Initialize(this, controller, this.components = new Container());
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 264);
            this.Name = "frmImportExportDialog";
            this.Text = "frmImportExportDialog";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
