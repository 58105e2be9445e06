/*
 * Fills the purchase or transfer order detail form from a stored order and works out its tax and
 * totals. InitializeAsync stores the view model and context, selects the order in the parent grid,
 * loads it by ID, builds the form title and resolves the other store's code.
 * AssignViewFromPOFields then copies the header fields, loads entries and charges and computes
 * tax. Finally the view builds its UI for the order's document type. CanViewCostAsync relies on
 * the order loaded by InitializeAsync and on a cost-view setting cached in _orderSetting.
 */
using System;

using System.Collections.Generic;


using System.Linq;

using System.Threading.Tasks;

using MELDADEX.Central.Manager.Interfaces;

using MELDADEX.Central.Manager.Interfaces.Data;

using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;

using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;

using MELDADEX.Central.Manager.ViewModels;

using MELDADEX.Central.Models;

using MELDADEX.Central.Models.Enums;

using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers

{
    public class PurchaseOrderDetailController : BaseDetailController<DetailContext>

    {

        private readonly ISecurityManager _securityManager;

        private readonly IInventoryOrderSettingQueries _orderSettingsQueries;



        private readonly IDataProvider _data;

        private readonly IPurchaseOrderManager _poMgr;

        private readonly IMeldadexLogger _logger;

        private readonly ISyncGuidGenerator _syncGuidGenerator;

        private readonly IStoreQueries _storeQueries;

        private IPurchaseOrderDetailViewModel _view;

        public string FormTitle;

        /// <summary>
        /// Text of the cost-view order setting, loaded once per controller by CanViewCostAsync and
        /// reused after that.
        /// </summary>
        private string _orderSetting = null;

        /// <summary>
        /// The order shown on the form; InitializeAsync sets it and the later methods read it.
        /// </summary>
        private PurchaseOrderModel _currentOrder = null;



        public PurchaseOrderDetailController(IDataProvider data, IPurchaseOrderManager poMgr, IMeldadexLogger logger,

            ISyncGuidGenerator syncGuidGenerator, IStoreQueries storeQueries, ISecurityManager securityManager,

            IInventoryOrderSettingQueries orderSettingsQueries)

        {

            _data           = data;

            _poMgr          = poMgr;

            _logger         = logger;

            _syncGuidGenerator = syncGuidGenerator;

            _storeQueries   = storeQueries;

            _securityManager  = securityManager;

            _orderSettingsQueries = orderSettingsQueries;

        }



        public async Task InitializeAsync(IPurchaseOrderDetailViewModel viewModel, DetailContext context)

        {

            this._view = viewModel;

            SetContext(context);

            if (!context.IsNew)

            {

                this.Context.GridController.SelectRecordWithID(context.ID);

                _currentOrder = await _poMgr.GetPurchaseOrderByIdAsync(context.ID);

                // The title is the grid caption plus the order number, e.g. caption "X" and number
                // 1001 give "X : 1001".
                _view.FormTitle = (((IGridController)context.GridController).Title + " : " + _currentOrder.Number).Trim();

                // Only a positive other-store ID is looked up, and its store code is copied onto
                // the order.
                if (_currentOrder.OtherStoreId > 0)

                {

                    var store = await _storeQueries.GetStoreByIdAsync(_currentOrder.OtherStoreId);

                    _currentOrder.OtherStoreCode = store.StoreCode;

                }

            }

            await AssignViewFromPOFields(context);

            // Runs after all fields are set and passes the order's document type to the view.
            await _view.InitializeUIAsync((PurchaseOrderType)_currentOrder.DocType);

        }



        public async Task<bool> CanViewCostAsync()

        {

            // Users with admin privileges, or with that one role ID, always see costs and the
            // setting is never read.
            if (((Models.Security.IUserPrivileges)_securityManager.LoggedUser).AdminPrivileges || _securityManager.LoggedUser.UserRoleID == -91933321) return true;



            if (_orderSetting == null)

            {

                var dataModels = await _orderSettingsQueries.GetOrderSettingData();

                // A missing setting list or a missing cost-view entry also means costs are
                // visible; a null text is cached as empty.
                if (dataModels == null || dataModels.Count() == 0) return true;



                var data = dataModels.FirstOrDefault(x => x.ID == (int)OrderSetting.ORD_COST_VIEW);

                if(data == null) return true;



                _orderSetting = data.Text ?? string.Empty;

            }



            // The setting is a colon-separated list.
            var archvs = _orderSetting.Split(':');





            // With fewer than ten fields, costs are visible; an empty text gives one field. Fields
            // 7, 8 and 9 apply to POs, transfer-ins and transfer-outs, and 0 there means visible.
            // For example, "0:0:0:0:0:0:0:0:1:0" hides costs only on transfer-ins.
            if (archvs.Length < 10) return true; //Something went wrong, set default

            switch ((PurchaseOrderType)_currentOrder.DocType)

            {

                case PurchaseOrderType.PO: return Convert.ToInt16(archvs[7]) == 0;

                case PurchaseOrderType.TO_In: return Convert.ToInt16(archvs[8]) == 0;

                case PurchaseOrderType.TO_Out: return Convert.ToInt16(archvs[9]) == 0;

                default: return true;

            }

        }



        private async Task AssignViewFromPOFields(DetailContext context)

        {

            this._view.Number = _currentOrder.Number;

            this._view.AddrTo = _currentOrder.AddrTo;



            this._view.Comment = _currentOrder.Comment;

            this._view.CurrencyCode = _currentOrder.CurrencyCode;

            this._view.DatePlaced = _currentOrder.DatePlaced;

            this._view.DelStatus = _currentOrder.DelStatus;

            this._view.DocSource = _currentOrder.DocSource;

            this._view.ExchangeRate = _currentOrder.ExchangeRate;

            this._view.FOBPoint = _currentOrder.FOBPoint;

            this._view.InvDiscMode = _currentOrder.InvDiscMode;

            this._view.InvDiscValue = _currentOrder.InvDiscValue;

            this._view.InvStatus = _currentOrder.InvStatus;

            this._view.LocationCode = _currentOrder.LocationCode;

            this._view.LocationType = _currentOrder.LocationType;

            this._view.MatrixLayout = _currentOrder.MatrixLayout;

            this._view.minOrderAmt = _currentOrder.minOrderAmt;

            this._view.OrderDate = _currentOrder.OrderDate;

            this._view.PayTermCode = _currentOrder.PayTermCode;

            this._view.PayTermName = _currentOrder.PayTermName;

            this._view.PurchaserCode = _currentOrder.PurchaserCode;

            this._view.PurchaserName = _currentOrder.PurchaserName;

            this._view.Reference = _currentOrder.Reference;

            this._view.RequiredDate = _currentOrder.RequiredDate;

            this._view.Requisitioner = _currentOrder.Requisitioner;

            this._view.ShipTo = _currentOrder.ShipTo;

            this._view.ShipViaCode = _currentOrder.ShipViaCode;

            this._view.ShipViaName = _currentOrder.ShipViaName;

            this._view.Status = _currentOrder.Status;

            this._view.SubTotal = _currentOrder.SubTotal;

            this._view.SupplierCode = _currentOrder.SupplierCode;

            this._view.SupplierDocNo = _currentOrder.SupplierDocNo;

            this._view.Freight = _currentOrder.Freight;

            this._view.InvDiscMode = _currentOrder.InvDiscMode;



            var entriesView = _view;

            entriesView.OrderEntries = await GetCurrentOrderEntries(_currentOrder);



            var orderCharges = _view;

            orderCharges.OrderCharges = await _poMgr.GetCurrentOrderChargesAsync(_currentOrder);



            // Charge tax is each charge's Extended times its percent rate, rounded per charge,
            // e.g. 20.00 at 8 gives 1.60.
            var totalTax = orderCharges.OrderCharges.Sum(ch => Math.Round(ch.Extended * ch.TaxRate / 100, Rounding.AMOUNT));

            _view.TotalCharges = orderCharges.OrderCharges.Sum(c => c.Extended);

            var calculateInvDiscValue = _currentOrder.InvDiscValue;

            // In percent mode, the stored TotalAmount minus charges is taken as the
            // already-discounted entry total, and the discount amount is worked back from it. With
            // TotalAmount 110, charges 20 and a 10 percent rate: 90 / (100 - 10) * 10 = 10.
            if (_currentOrder.InvDiscMode == InvoiceDiscountMode.Percent)

                calculateInvDiscValue = (Convert.ToDouble(_currentOrder.TotalAmount - _view.TotalCharges) / (100 - _currentOrder.InvDiscValue)) * _currentOrder.InvDiscValue;

            // The discount is spread evenly over the entries, e.g. 10 over 4 entries gives 2.5
            // each; with no entries the share is 0.
            var baseDiscount = entriesView.OrderEntries.Count() != 0 ? (decimal) calculateInvDiscValue / entriesView.OrderEntries.Count() : 0;

            // Each entry is taxed on its Extended less that share, rounded per entry.
            var totalEntriesTax = entriesView.OrderEntries.Sum(entry => Math.Round((entry.Extended - baseDiscount) * entry.TaxRate / 100, Rounding.AMOUNT));

            this._view.TotalTax = Math.Round(totalEntriesTax + totalTax, Rounding.AMOUNT);



            // SubTotal leaves out charges, and TotalAmount adds the rounded tax to the stored
            // total, e.g. 110 with tax 7.20 gives 117.20.
            this._view.SubTotal = Math.Round(_currentOrder.TotalAmount - _view.TotalCharges, Rounding.AMOUNT);

            this._view.TotalAmount = Math.Round(_currentOrder.TotalAmount + _view.TotalTax, Rounding.AMOUNT);

        }



        private async Task<IEnumerable<Models.TransferOrders.TransferOrderEntryModel>> GetCurrentOrderEntries(PurchaseOrderModel orderModel)

        {

            return await _poMgr.GetCurrentOrderEntriesAsync(orderModel);

        }



        protected override Task InitializeByDataRowAsync(int rowIndex)

        {

            // An index outside the grid rows is ignored and a completed task is returned.
            // Otherwise that row becomes current, its AutoID becomes the context ID and the form
            // is reloaded.
            if (rowIndex < 0 || rowIndex >= this.Context.GridRows.Length) return Task.FromResult(0);

            var row = Context.GridRows[this.Context.CurrentRowIndex = rowIndex];

            this.Context.ID = (int)row["AutoID"];

            return this.InitializeAsync(_view, this.Context);

        }

    }

}
