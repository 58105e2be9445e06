/*
 * Fills a wizard view with the worksheets held in the wizard state, one row per worksheet,
 * filtered by a status typed into the view's lookup filter. InitializeAsync must run first,
 * because it stores the view and context that ApplyFilterAsync reads; it then calls
 * ApplyFilterAsync once itself. For most data sources each worksheet is joined to the active
 * stores by store ID and shown with its store name and status. For the item price update and item
 * transfer scheduler sources, the rows instead carry fields of the concrete worksheet model and
 * are not filtered.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ListOfWorksheetsController
    {
        private readonly IWorksheetQueries _queries;
        private readonly IStoreQueries _storeQueries;

        private IListOfWorksheetsViewModel _view;
        private WizardDetailContext _context;

        /// <summary>
        /// Row shape for the general case: ID and Ref both hold the worksheet ID, and Store holds
        /// the active store's name.
        /// </summary>
        private class StoreSummary
        {
            public int ID { get; set; }
            public WorksheetStatus Status { get; set; }
            public int Ref { get; set; }
            public string Store { get; set; }
        }

        public ListOfWorksheetsController(IWorksheetQueries queries, IStoreQueries storeQueries)
        {
            _queries = queries;
            _storeQueries = storeQueries;
        }

        public async Task InitializeAsync(IListOfWorksheetsViewModel view, WizardDetailContext context)
        {
            _view = view;
            _context = context;

            await ApplyFilterAsync();
        }

        private async Task<StoreSummary[]> GetStoreSummaryAsync()
        {
            var stores = await _storeQueries.GetActiveStoresAsync();

            // Store IDs from GetActiveStoresAsync must be distinct, because ToDictionary throws on
            // a repeated key.
            var storeNameById = stores.ToDictionary(s => s.Id, s => s.Name);

            return
                (from t in _context.WizardState.WorksheetsAndStores
                 where storeNameById.ContainsKey(t.Item2.StoreID)
                 select new StoreSummary
                 {
                     ID = t.Item1.ID,
                     Status = (WorksheetStatus)t.Item2.Status,
                     Ref = t.Item1.ID,
                     Store = storeNameById[t.Item2.StoreID]
                 }
                 ).ToArray();
        }

        public async Task ApplyFilterAsync()
        {
            int filterAsInt;

            // Text that is not a whole number, an empty filter included, becomes -1, which shows
            // every status.
            if (!int.TryParse(_view.LookupFilter, out filterAsInt))
            {
                filterAsInt = -1;
            }

            if (!_context.DataSource.IsKindOfWorksheet(DataSourceKind.ItemPriceUpdate, DataSourceKind.ItemTransferScheduler))
            {
                // Any negative filter keeps every row; otherwise only rows whose status as an int
                // equals the filter remain, so a filter of "2" keeps status value 2 only.
                var filteredWs = (await GetStoreSummaryAsync()).Where(ws => filterAsInt < 0 || filterAsInt == (int)ws.Status);

                _view.WorksheetStores = filteredWs.Select(ws => new { ws.ID, Status = System.Convert.ToInt16(ws.Status), ws.Ref, ws.Store }).ToDataSet();
            }
            else
            {
                switch (_context.DataSource)
                {
                    case DataSourceKind.ItemPriceUpdate:
                        _view.WorksheetStores = _context.WizardState.WorksheetsAndStores
                            .Select(ws =>
                            {
                                // Each worksheet must be a WorksheetPOModel here, or the cast
                                // throws; the lookup filter is ignored and every row is shown as
                                // Editable.
                                var worksheet = (WorksheetPOModel)ws.Item1;
                                return new
                                {
                                    ID = ws.Item1.ID,
                                    Status = System.Convert.ToInt16(WorksheetStatus.Editable),
                                    Ref = ws.Item1.ID,
                                    MasterRef = worksheet.MasterRef,
                                    Supplier = worksheet.Supplier,
                                    Items = worksheet.Items,
                                    Quantity = worksheet.Quantity
                                };
                            })
                            .ToDataSet();
                        break;
                    case DataSourceKind.ItemTransferScheduler:
                        _view.WorksheetStores = _context.WizardState.WorksheetsAndStores
                             .Select(ws =>
                             {
                                 // Same shape as the price update rows, with source and
                                 // destination stores from WorksheetInvTransferModel in place of
                                 // master ref and supplier.
                                 var worksheet = (WorksheetInvTransferModel)ws.Item1;
                                 return new
                                 {
                                     ID = ws.Item1.ID,
                                     Status = System.Convert.ToInt16(WorksheetStatus.Editable),
                                     Ref = ws.Item1.ID,
                                     SourceStore = worksheet.SourceStore,
                                     DestinationStore = worksheet.DestinationStore,
                                     Items = worksheet.Items,
                                     Quantity = worksheet.Quantity
                                 };
                             })
                             .ToDataSet();
                        break;
                }
            }
        }
    }
}
