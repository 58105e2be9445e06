/*
 * Opens the account manager card form for the record ID held in the detail context. It reloads
 * that context's grid once after opening and again whenever a record update completes. Both steps
 * read the context stored by SetContext, so it has to be set first.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class AccountManagerDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public AccountManagerDetailFormViewManager(AccountReceivableDetailFormController formController)
        {
            this._detailFormController = formController;
        }

        /// <summary>
        /// Returns this, so callers can chain it between the constructor and Initialize.
        /// </summary>
        public AccountManagerDetailFormViewManager SetContext(DetailContext ctx)
        {
            _context = ctx;
            return this;
        }

        public async void Initialize()
        {
            // If SetContext was never called, _context is null here and the call throws before the
            // form opens.
            this._detailFormController.OpenCardForm<frmAccountManagerCard>(this._context.ID, this);
            await _context.GridController.RefreshDataAsync();
        }

        /// <summary>
        /// Any completed update, whatever its fields and state, triggers the same full grid
        /// refresh.
        /// </summary>
        public async void onUpdateRecordCompleted(Dictionary<string, object> fields, DataRecState recordState)
        {
            await _context.GridController.RefreshDataAsync();
        }
    }
}
