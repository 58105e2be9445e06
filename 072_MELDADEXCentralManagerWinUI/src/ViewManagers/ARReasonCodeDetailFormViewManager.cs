/*
 * Opens the reason code card form for the record in the current detail context, and keeps that
 * context's grid in step by reloading it after opening and after each completed record update.
 * SetContext must run before Initialize, because both other methods read the stored context.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class ARReasonCodeDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public ARReasonCodeDetailFormViewManager(AccountReceivableDetailFormController formController)
        {
            this._detailFormController = formController;
        }

        /// <summary>
        /// Returns the same instance, so construction, SetContext and Initialize can be chained in
        /// one expression.
        /// </summary>
        public ARReasonCodeDetailFormViewManager SetContext(DetailContext ctx)
        {
            _context = ctx;
            return this;
        }

        public async void Initialize()
        {
            // The card is opened with the context's record ID and this instance as its
            // IAccountDetailFormViewModel.
            this._detailFormController.OpenCardForm<frmReasonCodeCard>(this._context.ID, this);
            await _context.GridController.RefreshDataAsync();
        }

        /// <summary>
        /// Whatever the changed fields and record state are, a completed update just reloads the
        /// grid.
        /// </summary>
        public async void onUpdateRecordCompleted(Dictionary<string, object> fields, DataRecState recordState)
        {
            await _context.GridController.RefreshDataAsync();
        }
    }
}
