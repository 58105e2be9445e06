/*
 * Backs the item price detail form. InitializeAsync fills the currency, supplier and
 * unit-of-measure choices for a new entry, and getSupplierCost reads the form's current selections
 * back as a SupplierCostViewModel. InitializeAsync has to run before getSupplierCost, which
 * otherwise dereferences a null view.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ItemPriceDetailController : BaseDetailController<DetailContext>
    {
        private IItemPriceDetailViewModel _view;
        private readonly ICurrencyQueries _currencyQueries;

        public ItemPriceDetailController(ICurrencyQueries currencyQueries)
        {
            _currencyQueries = currencyQueries;
        }    

        public async Task InitializeAsync(IItemPriceDetailViewModel view, ItemPriceDetailContext context)
        {
            _view = view;
         
            SetContext(context);

            // Choices are loaded only for a new entry; otherwise only the context is set and the
            // view is left as supplied.
            if (context.IsNew)
            {

                _view.Currency = await GetIdAndNameOfCurrency();

                // Suppliers from the context become IdAndName pairs, with SupplierId as Id and
                // SupplierCode as Name.
                _view.Supplier = context.lstSuppliers.Select(d => new IdAndName {
                                                            Id = d.SupplierId,
                                                            Name=d.SupplierCode
                                                     }).ToArray();

                _view.UOM = context.lstUOM.ToArray();
                 
            } 
        }

        /// <summary>
        /// Passes the currency list from the query service through unchanged.
        /// </summary>
        public async Task<IEnumerable<CurrencyModel>> GetIdAndNameOfCurrency()
        {
            return await _currencyQueries.GetCurrenciesAsync();
        }

        /// <summary>
        /// Each read builds a new object from the view, so later edits in the form do not show up
        /// in a result taken earlier.
        /// </summary>
        public SupplierCostViewModel getSupplierCost
        {
            get 
            {
                SupplierCostViewModel CMDtl = getCurrentModel();
                return CMDtl;
            }
        }

        private SupplierCostViewModel getCurrentModel()
        {

            SupplierCostViewModel currency = new SupplierCostViewModel();
            currency.SupplierID = this._view.SupplierID;
            currency.SupplierCode = this._view.SupplierCode;
            currency.CurrencyID = this._view.CurrencyID;
            currency.CurrencyCode = this._view.CurrencyCode;
            currency.UOMID = this._view.UOMID;
            currency.UOMCode = this._view.UOMCode;
            currency.StartingDate = this._view.dtStartDate;
            currency.EndingDate = this._view.dtEndDate;
            currency.UnitCost = this._view.cost;
            currency.MinQuantity = this._view.MinQty;

            return currency;
        }
    }
}
