/*
 * Uses the same flow as the account manager, but for account groups. Initialize opens the group
 * card form for the context's ID and reloads the grid, and the grid is reloaded again each time
 * the form reports a finished record update. SetContext must run before either method, because
 * both read the context.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class AccountGroupsDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public AccountGroupsDetailFormViewManager(AccountReceivableDetailFormController formController)
        {
            _detailFormController = formController;
        }

        public AccountGroupsDetailFormViewManager SetContext(DetailContext ctx)
        {
            _context = ctx;
            return this;
        }

        /// <summary>
        /// Declared async void, so callers cannot await the grid refresh or observe its exceptions.
        /// </summary>
        public async void Initialize()
        {
            _detailFormController.OpenCardForm<frmAccountGroupCard>(_context.ID, this);

            await _context.GridController.RefreshDataAsync();
        }

        /// <summary>
        /// The fields and record state are ignored, so any completed update simply reloads the
        /// whole grid.
        /// </summary>
        public async void onUpdateRecordCompleted(Dictionary<String, Object> fields, DataRecState recordState)
        {
            await _context.GridController.RefreshDataAsync();
        }
    }
}
