/*
 * Opens the finance-charge card for the context's record, passing itself as the view model, and
 * refreshes the context's grid both after opening and whenever the card reports an update.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class FinanceChargeDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;
        public FinanceChargeDetailFormViewManager(
            AccountReceivableDetailFormController formController)
        {
            _detailFormController = formController;
        }

        public FinanceChargeDetailFormViewManager SetContext(
            DetailContext context)
        {
            _context = context;

            return this;
        }

        /// <summary>
        /// SetContext must run first, because both the record ID and the grid controller come from
        /// _context.
        /// </summary>
        public async void Initialize()
        {
            _detailFormController.OpenCardForm<frmFinanceChargeCard>(
                _context.ID, this);

            await _context.GridController.RefreshDataAsync();
        }

        /// <summary>
        /// The fields and the record state are not used; every completed update only refreshes the
        /// grid.
        /// </summary>
        public async void onUpdateRecordCompleted(
           Dictionary<string, object> fields,
           DataRecState recordState)
        {
            await _context.GridController.RefreshDataAsync();
        }
    }
}
