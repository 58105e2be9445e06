/*
 * Opens the statement-type card for the record in the context and keeps that context's grid
 * current. SetContext must be called before Initialize, which opens the card through the
 * controller, passing this object, and then reloads the grid. The grid is reloaded again each time
 * onUpdateRecordCompleted runs.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class StatementTypesDetailFormViewManager : IAccountDetailFormViewModel
    {
        private AccountReceivableDetailFormController _detailFormController;
        private DetailContext _context;

        public StatementTypesDetailFormViewManager(
            AccountReceivableDetailFormController formController)
        {
            this._detailFormController = formController;
        }

        public StatementTypesDetailFormViewManager SetContext(DetailContext ctx)
        {
            this._context = ctx;
            return this;
        }

        public async void Initialize()
        {
            // This view manager is passed as the card's IAccountDetailFormViewModel, so the
            // controller can call onUpdateRecordCompleted on it.
            this._detailFormController.OpenCardForm<frmStatementTypeCard>(this._context.ID, this);
            await this._context.GridController.RefreshDataAsync();
        }

        /// <summary>
        /// The fields and record state that come in are not examined; every completed update just
        /// reloads the grid.
        /// </summary>
        public async void onUpdateRecordCompleted(Dictionary<string, object> fields, DataRecState recordState)
        {
            await this._context.GridController.RefreshDataAsync();
        }
    }
}
