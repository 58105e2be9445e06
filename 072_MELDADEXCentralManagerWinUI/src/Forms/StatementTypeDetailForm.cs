using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// Opens the statement type card of the AR module for the context's record once it is shown,
    /// and closes when the card does.
    /// </summary>
    public class StatementTypeDetailForm : Form
    {
        private StatementTypesDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<StatementTypesDetailFormViewManager>();
        private readonly DetailContext _context;

        public StatementTypeDetailForm(DetailContext context)
        {
            _context = context;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.ViewManager.SetContext(_context).Initialize();
            Close();
        }
    }
}
