/*
 * Builds a per-store table of general-ledger account rows for batch totals, department, tax and
 * tender lines, and loads a list of invoice account rows. InitializeAsync calls
 * FillEmptyAccountingTable once for each store with a nonzero ID. That call upserts every expected
 * row inside a transaction and reads the store's rows back into a dictionary keyed by store ID.
 * DisplayAccountingDetails shows one store's cached rows, and CopyStoreAccounts copies debit and
 * credit accounts between cached stores in memory. TrySaveOrGetErrorMessageAsync writes all cached
 * rows back in one transaction. InitializeAsync must run first, because the other methods read the
 * dictionary it creates.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Detail controller for the account-mapping screen; all state lives in the fields below and is
    /// filled by InitializeAsync.
    /// </summary>
    public class GLAccountDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        /// <summary>
        /// View that receives the batch and invoice row lists; it is set in InitializeAsync, so
        /// DisplayAccountingDetails needs that call to have run first.
        /// </summary>
        private IGLAccountViewModel _view;
        /// <summary>
        /// Per-store cache of account rows keyed by store ID; CopyStoreAccounts edits these rows
        /// and TrySaveOrGetErrorMessageAsync saves them.
        /// </summary>
        private Dictionary<int, List<Batch_GLAccountModel>> _lstbatch_GLAccountModel;
        /// <summary>
        /// Every invoice account row as queried, including deleted ones; the view only gets the
        /// rows not marked deleted.
        /// </summary>
        private List<Invoice_GLAccountModel> _lstInvoice_GLAccountModel = new List<Invoice_GLAccountModel>();
        private Invoice_GLAccountModel _invoice_GLAccountModel;
        private readonly IDataProvider _data;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IGLAccountQueries _queries;
        private readonly IGLAccountCommand _commands;

        public GLAccountDetailController(IDataProvider data, IGLAccountQueries queries, IGLAccountCommand commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        /// <summary>
        /// Initialize form - FORM LOAD
        /// </summary>
        /// <param name="view">reference to current view, need this for access to some view props and its binding lists</param>
        public async Task InitializeAsync(IGLAccountViewModel view, StoreAndStoreGroupListModel[] StoreList)
        {
            // A fresh dictionary is created on each call, so calling InitializeAsync again drops
            // any unsaved in-memory edits from an earlier load.
            _lstbatch_GLAccountModel = new Dictionary<int, List<Batch_GLAccountModel>>();
            _view = view;
            int index = 0;
            // Stores with ID 0 are skipped. Stores are processed one after another, each in its
            // own transaction. A repeated store ID makes Dictionary.Add throw ArgumentException,
            // and the stores before it stay upserted.
            foreach (StoreAndStoreGroupListModel accountingmodel in StoreList.Where(a=>a.ID!=0 ))
            {
                _lstbatch_GLAccountModel.Add(accountingmodel.ID, await FillEmptyAccountingTable(accountingmodel.ID));
                index++;

            }
            _lstInvoice_GLAccountModel = (await _queries.GetInvoiceGLAccountDataAsync()).ToList();
            // The view gets a filtered copy holding only rows whose IsDeleted is false, while the
            // field keeps the full list.
            _view.invoice_GLAccount = _lstInvoice_GLAccountModel.Where<Invoice_GLAccountModel>(a => a.IsDeleted == false).ToList();
            // Runs only after every store has been filled and the invoice rows loaded; an
            // exception from any store skips this call.
            _view.LoadingFinished();
        }

        /// <summary>
        /// The argument is a store ID used as a dictionary key, not a list position. An ID that was
        /// skipped or never loaded throws KeyNotFoundException.
        /// </summary>
        public async Task DisplayAccountingDetails(int index)
        {
            _view.batch_GLAccount = _lstbatch_GLAccountModel[index];

        } //End of DisplayAccountingDetails

        /// <summary>
        /// Makes sure every expected account row exists for one store, then returns what the query
        /// gives back for that store. Each row is offered to UpdateAccountingAsync first and
        /// inserted only when the update reports zero affected rows, so existing rows are kept
        /// rather than duplicated. DisplayPosition sets the screen order: fixed rows take 2 to 4,
        /// department rows start at 5, and each later section advances the counter.
        /// </summary>
        private async Task<List<Batch_GLAccountModel>> FillEmptyAccountingTable(int StoreId)
        {
            // These locals are reused from one section to the next, so a value not reset in a
            // section carries over from the one before.
            int _DetailID = 0;
            string _TableName = "";
            string _Description = "";
            string _FieldName = "";
            int _DisplayPosition = 0;


            int _StoreID = StoreId;

            Batch_GLAccountModel _batch_GLAccountModel;

            // All upserts and deletes share this one transaction context, which is ended only
            // after the last row has been written.
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // These three store-level rows come first, at positions 2, 3 and 4, with
                    // DetailID 0.
                    List<Batch_GLAccountModel> emptyBatchGLAccData = new List<Batch_GLAccountModel>()
                    {
                        new Batch_GLAccountModel() { TableName = "Batch", DetailID = 0, Description = "Account: Paid To", FieldName = "PaidToAccount", DisplayPosition = 2, StoreID = _StoreID, SyncGuid=_syncGuidGenerator.GenerateSyncGuid(0)},
                        new Batch_GLAccountModel() { TableName = "Batch", DetailID = 0, Description = "Account: Paid On", FieldName = "PaidOnAccount", DisplayPosition = 3, StoreID = _StoreID, SyncGuid=_syncGuidGenerator.GenerateSyncGuid(0)},
                        new Batch_GLAccountModel() { TableName = "Batch", DetailID = 0, Description = "COGS: Total", FieldName = "CostOfGoods", DisplayPosition = 4, StoreID = _StoreID, SyncGuid=_syncGuidGenerator.GenerateSyncGuid(0)},

                    };
                    foreach (Batch_GLAccountModel batch_GLAcc in emptyBatchGLAccData)
                    {
                        if (await _commands.UpdateAccountingAsync(context, batch_GLAcc) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, batch_GLAcc);
                        }
                    }
                    #region Department Registers

                    //Insert Dept Registers
                    await _commands.DeleteDepartmentFromAccounting(context);
                    // The department list is read once and reused by the COGS, Sales and
                    // Commission sections, so all three get the same departments in the same
                    // order.
                    IEnumerable<DepartmentModel> lstDept = await _queries.SelectDepartment(StoreId);
                    // The rows below are read by the names ID and Name given in this projection,
                    // so renaming a projected property breaks those lookups.
                    DataSet dsDepartment = lstDept.Select(s => new { ID = s.ID, Name = s.Name, Code = s.Code }).ToDataSet();
                    for (int i = 0; i <= dsDepartment.Tables[0].Rows.Count; i++)
                    {
                        if (i == dsDepartment.Tables[0].Rows.Count)
                        {
                            _Description = "COGS: Dept. <none>";
                            _DetailID = 0;
                        }
                        else
                        {
                            _Description = "COGS: Dept. " + dsDepartment.Tables[0].Rows[i]["Name"];
                            _DetailID = Convert.ToInt32(dsDepartment.Tables[0].Rows[i]["ID"]);
                        }
                        _TableName = "Department";
                        _FieldName = "Cost";
                        _DisplayPosition = 5 + i;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }


                    // The postfix ++ gives this row the counter's current value and advances the
                    // counter after it is read.
                    _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = "Batch", FieldName = "Tax", DetailID = 0, Description = "Tax Collected: Total", DisplayPosition = _DisplayPosition++, StoreID = _StoreID,SyncGuid= _syncGuidGenerator.GenerateSyncGuid(0) };
                    if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                    {
                        await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                    }


                    await _commands.DeleteTaxFromAccounting(context);
                    // Tax rows come from the store's tax list; an empty list adds no per-tax rows,
                    // and the total row above is still written.
                    IEnumerable<ItemTaxModel> lstTaxTotal = await _queries.SelectTax(StoreId);
                    DataSet dsTaxTotal = lstTaxTotal.Select(s => new { ID = s.ID, Description = s.Description, Code = s.Code }).ToDataSet();
                    for (int i = 0; i < dsTaxTotal.Tables[0].Rows.Count; i++)
                    {
                        _TableName = "TaxTotals";
                        _FieldName = "Total";
                        _DetailID = Convert.ToInt32(dsTaxTotal.Tables[0].Rows[i]["ID"]);
                        _Description = "Tax Collected: " + dsTaxTotal.Tables[0].Rows[i]["Description"];
                        // From here on each row advances the counter before using it, so each
                        // row's position is one higher than the previous row's.
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }
                    //Insert Batch Totals
                    for (int i = 0; i < 5; i++)
                    {
                        _TableName = "Batch";
                        if (i == 0)
                        {
                            _FieldName = "Dropped";
                            _Description = "Tender Dropped";
                        }
                        else if (i == 1)
                        {
                            _FieldName = "PaidOut";
                            _Description = "Tender Paid Out";
                        }
                        else if (i == 2)
                        {
                            _FieldName = "Vouchers";
                            _Description = "Vouchers";
                        }
                        else if (i == 3)
                        {
                            _FieldName = "Sales";
                            _Description = "Sales: Total";
                        }
                        else if (i == 4)
                        {
                            _FieldName = "SalesPlusTax";
                            _Description = "Sales: Total + Tax";
                        }
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = 0, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) }; ;
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }

                    //Insert Sales by Dept
                    for (int i = 0; i <= dsDepartment.Tables[0].Rows.Count; i++)
                    {
                        if (i == dsDepartment.Tables[0].Rows.Count)
                        {
                            _Description = "Sales: Dept. <none>";
                            _DetailID = 0;
                        }
                        else
                        {
                            _Description = "Sales: Dept. " + dsDepartment.Tables[0].Rows[i]["Name"];
                            _DetailID = Convert.ToInt32(dsDepartment.Tables[0].Rows[i]["ID"]);
                        }
                        _TableName = "Department";
                        _FieldName = "Sales";
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }

                    //Insert Batch Totals
                    for (int i = 0; i < 7; i++)
                    {
                        _TableName = "Batch";
                        if (i == 0)
                        {
                            _FieldName = "Shipping";
                            _Description = "Shipping Charge: Total";
                        }
                        else if (i == 1)
                        {
                            _FieldName = "DebitSurcharge";
                            _Description = "Surcharges: Debit";
                            _DetailID = 0;
                        }
                        else if (i == 2)
                        {
                            _FieldName = "CashBackSurcharge";
                            _Description = "Surcharges: Cash Back";
                            _DetailID = 0;
                        }
                        else if (i == 3)
                        {
                            _FieldName = "TenderRoundingError";
                            _Description = "Tender Rounding Error: Total";
                            _DetailID = 0;
                        }
                        else if (i == 4)
                        {
                            _FieldName = "LayawayClosed";
                            _Description = "Layaway: Closed";
                            _DetailID = 0;
                        }
                        else if (i == 5)
                        {
                            _FieldName = "LayawayPaid";
                            _Description = "Layaway: Paid";
                            _DetailID = 0;
                        }
                        else if (i == 6)
                        {
                            _FieldName = "Commission";
                            _Description = "Commission: Total";
                            // Commission is the only fixed row here with DetailID -1. The value
                            // stays in _DetailID until the next department loop sets it again.
                            _DetailID = -1;
                        }
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID ,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }

                    }

                    //Insert Commissions
                    for (int i = 0; i <= dsDepartment.Tables[0].Rows.Count; i++)
                    {
                        if (i == dsDepartment.Tables[0].Rows.Count)
                        {
                            _Description = "Commission: Dept. <none>";
                            _DetailID = 0;
                        }
                        else
                        {
                            _Description = "Commission: Dept. " + dsDepartment.Tables[0].Rows[i]["Name"];
                            _DetailID = Convert.ToInt32(dsDepartment.Tables[0].Rows[i]["ID"]);
                        }

                        _DisplayPosition++;
                        _TableName = "Department";
                        _FieldName = "Commission";
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }

                    }

                    //Insert Customer Deposits
                    for (int i = 0; i < 2; i++)
                    {
                        _TableName = "Batch";
                        if (i == 0)
                        {
                            _FieldName = "CustomerDepositMade";
                            _Description = "Customer Deposit: Made";
                        }
                        else if (i == 1)
                        {
                            _FieldName = "CustomerDepositRedeemed";
                            _Description = "Customer Deposit: Redeemed";
                        }
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = 0, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }
                    #endregion

                    #region Tender Insert
                    await _commands.DeleteTenderFromAccounting(context);
                    // Opening-amount rows come from SelectTenderOpen, which takes no store ID. So
                    // every store gets the same opening tender rows, unlike the closing rows
                    // below.
                    IEnumerable<TenderModel> lstTenderOpen = await _queries.SelectTenderOpen();
                    DataSet dsTenderOpen = lstTenderOpen.Select(s => new { ID = s.ID, Description = s.Description, AdditionalDetailType = s.AdditionalDetailType }).ToDataSet();
                    for (int i = 0; i < dsTenderOpen.Tables[0].Rows.Count; i++)
                    {
                        _TableName = "TenderTotals";
                        _FieldName = "Open";
                        _DetailID = Convert.ToInt32(dsTenderOpen.Tables[0].Rows[i]["ID"]);
                        _Description = "Tender Opening Amounts: " + dsTenderOpen.Tables[0].Rows[i]["Description"];
                        _DisplayPosition++;
                        _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = _Description, DisplayPosition = _DisplayPosition, StoreID = _StoreID,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                        if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                        {
                            await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                        }
                    }

                    // The closing tender list is read per store and drives the five-field loop
                    // that follows.
                    IEnumerable<TenderModel> lstTender = await _queries.SelectTender(StoreId);
                    DataSet dsTender = lstTender.Select(s => new { ID = s.ID, Description = s.Description, AdditionalDetailType = s.AdditionalDetailType }).ToDataSet();
                    // The outer loop chooses the field and label, and the inner loop adds one row
                    // per tender. All tenders come under "Close", then all under "Collected", and
                    // so on. With 3 tenders this writes 15 rows at 15 consecutive positions.
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 0)
                        { _FieldName = "Close"; _Description = "Tender Closing Amounts: "; }
                        else if (i == 1)
                        { _FieldName = "Collected"; _Description = "Tender Received: "; }
                        else if (i == 2)
                        { _FieldName = "OverShort"; _Description = "Tender Over/Short: "; }
                        else if (i == 3)
                        { _FieldName = "Over"; _Description = "Tender Over: "; }
                        else if (i == 4)
                        { _FieldName = "Short"; _Description = "Tender Short: "; }

                        for (int j = 0; j < dsTender.Tables[0].Rows.Count; j++)
                        {
                            _DisplayPosition++;
                            _TableName = "TenderTotals";
                            _DetailID = Convert.ToInt32(dsTender.Tables[0].Rows[j]["ID"]);
                            // A per-row string is built so the shared _Description prefix stays
                            // unchanged for the next tender under the same field.
                            string tenderDescription = _Description + dsTender.Tables[0].Rows[j]["Description"];
                            _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = _TableName, FieldName = _FieldName, DetailID = _DetailID, Description = tenderDescription, DisplayPosition = _DisplayPosition, StoreID = _StoreID ,SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                            if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                            {
                                await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                            }
                        }
                    }
                    #endregion

                    //Insert Dept Tax Rounding
                    _DisplayPosition++;
                    // The department tax rounding row is always written last and so takes the
                    // highest position.
                    _batch_GLAccountModel = new Batch_GLAccountModel() { TableName = "TaxRounding", FieldName = "Amount", DetailID = 0, Description = "Department Tax Rounding", DisplayPosition = _DisplayPosition, StoreID = _StoreID, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                    if (await _commands.UpdateAccountingAsync(context, _batch_GLAccountModel) == 0)
                    {
                        await _commands.InsertAccountingAsync(context, _batch_GLAccountModel);
                    }

                    // The transaction ends before the read-back, so the query runs after every row
                    // in this method has been upserted.
                    await context.EndTransactionAsync();

                    List<Batch_GLAccountModel> batchGLAcc = new List<Batch_GLAccountModel>();
                    // The returned list is what SelectAccountingDataAsync gives for this store,
                    // not the models built above. Values already stored, such as assigned
                    // accounts, come back with the rows.
                    batchGLAcc = (await _queries.SelectAccountingDataAsync(StoreId)).ToList();

                    return batchGLAcc;
                }
                catch (System.Exception ex)
                {
                    // The failure is recorded on the context before it is disposed, then logged
                    // and rethrown. InitializeAsync stops at the first store that fails.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        } //End of Fill Empty Data

        /// <summary>
        /// Copies account assignments from the store CopyStoreID to each store in copyStoreList, in
        /// memory only; nothing is written until TrySaveOrGetErrorMessageAsync runs.
        /// </summary>
        public async Task CopyStoreAccounts(IdAndName[] copyStoreList, int CopyStoreID)
        {
            new Dictionary<int, List<Batch_GLAccountModel>>();
            foreach (var cs in copyStoreList)
            {
                // Either store ID missing from the cache throws KeyNotFoundException, and stores
                // already processed keep their copied values.
                foreach (Batch_GLAccountModel tp in _lstbatch_GLAccountModel[cs.Id])
                {
                    // Rows match on FieldName, TableName and Description together. So
                    // "Department/Sales/Sales: Dept. Produce" copies only to a target row with
                    // that same description. A target row with no match keeps its accounts, and
                    // when several source rows match, the last one's values stay.
                    foreach (var ba in _lstbatch_GLAccountModel[CopyStoreID].Where(a => a.FieldName == tp.FieldName && a.TableName == tp.TableName && a.Description == tp.Description))
                    {
                        tp.DebitAccount = ba.DebitAccount;
                        tp.CreditAccount = ba.CreditAccount;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every cached row of every store through UpdateAccountingAmountAsync in one
        /// transaction. It returns null when the transaction ends without an exception; any
        /// exception is logged and rethrown instead of being returned as a message.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_lstInvoice_GLAccountModel == null && _lstbatch_GLAccountModel == null) throw new InvalidOperationException("Please first call controller InitializeAsync method");
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {

                    // Rows are saved store by store in dictionary order. A failure partway leaves
                    // the error on the context and rethrows, so the caller sees the exception.
                    foreach (var acc in _lstbatch_GLAccountModel)
                    {
                        foreach (Batch_GLAccountModel ba in acc.Value)
                        {
                            await _commands.UpdateAccountingAmountAsync(context, ba);
                        }
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            return null;
        } //End of Save

        /// <summary>
        /// Not implemented
        /// </summary>
        public Task RefreshDataAsync()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void SelectRecordWithID(object currentRecordId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new NotImplementedException();
        }
    }
}
