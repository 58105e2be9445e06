/*
 * Opens the account card form for the record in the supplied context and then reloads that
 * context's grid. SetContext must run before Initialize, because Initialize reads both the ID and
 * the grid controller from the context.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class AccountDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public AccountDetailFormViewManager(AccountReceivableDetailFormController formController)
        {
            _detailFormController = formController;
        }

        /// <summary>
        /// Returns this, so construction, SetContext and Initialize can be chained in one
        /// expression.
        /// </summary>
        public AccountDetailFormViewManager SetContext(DetailContext ctx)
        {
            _context = ctx;
            return this;
        }

        public async Task Initialize()
        {
            _detailFormController.OpenCardForm<frmAccountCard>(_context.ID, this);
            await _context.GridController.RefreshDataAsync();
        }

    }
}
