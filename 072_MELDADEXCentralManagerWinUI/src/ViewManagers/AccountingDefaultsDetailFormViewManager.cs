/*
 * Opens the configuration form for the record ID in the detail context. Unlike the other two view
 * managers, it never touches the context's grid, either after opening or after an update.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class AccountingDefaultsDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public AccountingDefaultsDetailFormViewManager(AccountReceivableDetailFormController formController)
        {
            this._detailFormController = formController;
        }

        /// <summary>
        /// Stores the context and returns this for chaining; Initialize reads its ID, so this call
        /// must come first.
        /// </summary>
        public AccountingDefaultsDetailFormViewManager SetContext(DetailContext ctx)
        {
            _context = ctx;
            return this;
        }

        public void Initialize()
        {
            // No grid refresh follows, so this method is not async and returns as soon as the form
            // call returns.
            this._detailFormController.OpenCardForm<frmConfiguration>(this._context.ID, this);
        }

        /// <summary>
        /// The body is empty, so a completed update changes nothing in this manager.
        /// </summary>
        public async void onUpdateRecordCompleted(Dictionary<string, object> fields, DataRecState recordState)
        {
        }
    }
}
