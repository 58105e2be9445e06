using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class MatrixDimDetailsPropForm : Form
    {
        private MatrixDimDetailsPropFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<MatrixDimDetailsPropFormViewManager>();

        public MatrixDimDetailsPropForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>The dimension detail the dialog edits; its callers set it before showing it.</summary>
        public Models.ICW_DimDetailModel Result { get; set; }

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
