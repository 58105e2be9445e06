/*
 * Opens the payment-term card through the accounts-receivable form controller, passing itself as
 * the card's view model. It refreshes the grid controller held in the context after opening and
 * again whenever a record update completes. SetContext must run before Initialize.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.RMS.AR.Forms;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	public class PaymentTermsDetailFormViewManager : IAccountDetailFormViewModel
	{
		private AccountReceivableDetailFormController _detailFormController;
		private DetailContext _context;

		public PaymentTermsDetailFormViewManager(AccountReceivableDetailFormController formController)
		{
			_detailFormController = formController;
		}

		public PaymentTermsDetailFormViewManager SetContext(DetailContext ctx)
		{
			_context = ctx;
			return this;
		}

		public async void Initialize()
		{
			// The context ID selects the record, and this instance is passed so its
			// onUpdateRecordCompleted can refresh the grid.
			_detailFormController.OpenCardForm<frmPaymentTermCard>(_context.ID, this);
			await _context.GridController.RefreshDataAsync();
		}

#pragma warning disable RCS1163
		public async void onUpdateRecordCompleted(Dictionary<string, object> fields, DataRecState recordState)
#pragma warning restore RCS1163
		{
			await _context.GridController.RefreshDataAsync();
		}
	}
}
