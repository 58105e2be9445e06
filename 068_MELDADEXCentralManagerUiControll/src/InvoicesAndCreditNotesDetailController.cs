/*
 * Loads one existing invoice or credit note into a detail view for display. InitializeAsync stores
 * the view and context and highlights the record's row in the parent grid. It then fetches the
 * header by the context ID and builds the form title from the grid's title and the document
 * number. Next it copies the header fields onto the view and, last, loads the item and charge
 * entry lists by the header's ID. For a new record nothing is fetched and the view keeps its
 * current values.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Invoice_CreditNote;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Invoice_CreditNotes;
namespace MELDADEX.Central.Manager.UiControllers
{
    public class InvoicesAndCreditNotesDetailController : BaseDetailController<DetailContext>
    {
        #region Services Injection

        private readonly IDataProvider _data;
        private readonly IInvoice_CreditNotesQueries _invoiceQuery;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        #endregion

        /// <summary>
        /// Set by InitializeAsync. Every header field and both entry lists are written to it.
        /// </summary>
        private IInvoiceDetailViewModel _view;
        /// <summary>
        /// Header of the open document. It is only fetched when the context is not new.
        /// </summary>
        private InvoiceModel _currentItem;

        #region Instantiation

        public InvoicesAndCreditNotesDetailController(
            IDataProvider data,
            IInvoice_CreditNotesQueries poMgr,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _invoiceQuery = poMgr;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }
        #endregion

        #region Actions methods

        public async Task InitializeAsync(IInvoiceDetailViewModel viewModel, DetailContext context)
        {
            _view = viewModel;
            SetContext(context);

            if (!context.IsNew)
            {
                // Highlights the record's row in the grid before the header is fetched.
                bgp.GridController.SelectRecordWithID(context.ID);

                _currentItem = await _invoiceQuery.GetInvoice_CreditNoteByIDAsync(context.ID);

                // The context's grid controller must be an InvoicesAndCreditNotesGridController,
                // or the cast throws. Example: a grid title of X and number 1001 give "X : 1001".
                // With an empty title, " : 1001" is trimmed to ": 1001".
                _view.FormTitle = (((InvoicesAndCreditNotesGridController)context.GridController).Title + " : " +
                                    _currentItem.Number).Trim();
            }

            // New documents stop here, so none of the fields or lists below are written.
            if (context.IsNew)
                return;

            _view.DocType = _currentItem.DocType;
            _view.DocOption = _currentItem.DocOption;
            _view.Number = _currentItem.Number;
            _view.Status = _currentItem.Status;
            _view.OrderID = _currentItem.OrderID;
            _view.OrderNo = _currentItem.OrderNo;
            _view.SupplierID = _currentItem.SupplierID;
            _view.SupplierCode = _currentItem.SupplierCode;
            _view.SupplierTaxID = _currentItem.SupplierTaxID;
            _view.UserID = _currentItem.UserID;
            _view.DateCreated = _currentItem.DateCreated;
            _view.DatePosted = _currentItem.DatePosted;
            _view.Reference = _currentItem.Reference;
            _view.AddrTo = _currentItem.AddrTo;
            _view.ShipTo = _currentItem.ShipTo;
            _view.PurchaserID = _currentItem.PurchaserID;
            _view.PurchaserCode = _currentItem.PurchaserCode;
            _view.PurchaserName = _currentItem.PurchaserName;
            _view.PayTermID = _currentItem.PayTermID;
            _view.PayTermCode = _currentItem.PayTermCode;
            _view.PayTermName = _currentItem.PayTermName;
            _view.CurrencyID = _currentItem.CurrencyID;
            _view.ExchangeRate = _currentItem.ExchangeRate;
            _view.InvDiscMode = _currentItem.InvDiscMode;
            _view.InvDiscValue = _currentItem.InvDiscValue;
            _view.ExternalDocNo = _currentItem.ExternalDocNo;
            _view.SupplierInvNo = _currentItem.SupplierInvNo;
            _view.SupplierInvDate = _currentItem.SupplierInvDate;
            _view.SupplierInvAmt = _currentItem.SupplierInvAmt;
            _view.Comment = _currentItem.Comment;
            _view.TotalAmount = _currentItem.TotalAmount;
            _view.TotalTax = _currentItem.TotalTax;
            _view.StoreID = _currentItem.StoreID;

            // Both lists are keyed by the header's own ID, fetched one after the other and copied
            // into arrays.
            _view.lstItemEntry = (await _invoiceQuery.GetItemEntryByIdAsync(_currentItem.ID)).ToArray();
            _view.lstChargeEntry = (await _invoiceQuery.GetChargeEntryByIdAsync(_currentItem.ID)).ToArray();
        }

        #endregion
    }
}
