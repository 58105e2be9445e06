/*
 * Backs the worksheet grid of items queued for creation. GetDataAsync fetches the queued entries
 * and projects them into a DataSet sorted ascending by ItemLookupCode. Rows of certain item types
 * are not selectable, and GenerateDataContextForRowWithId hands the detail form a
 * MaskDetailContex. Committing and clearing the batch are delegated to an
 * ItemsCreationWizardControllerBase resolved from the service factory. GetItemCreationWizardAsync
 * returns the first queued entry.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemCreationWizardGridController : BaseGridController
    {
        #region Services Injetion

        readonly IItemCreationWizardQueries _itemCreationWizardQueries;
        readonly IItemCreationWizardCommands _itemCommands;
        readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Resolved from ServiceFactory in the constructor rather than passed in. Both batch
        /// operations go through it.
        /// </summary>
        ItemsCreationWizardControllerBase _ICWBase;
        ItemCreationWizardModel _oItem;

        #endregion

        #region Constructors

        public ItemCreationWizardGridController(IItemCreationWizardQueries itemCreationWizardQueries, IItemCreationWizardCommands itemCommands,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _ICWBase = ServiceFactory.Default.Resolve<ItemsCreationWizardControllerBase>(); // Central Manager base controller

            _itemCreationWizardQueries = itemCreationWizardQueries;

            _itemCommands = itemCommands;
            _syncGuidGenerator = syncGuidGenerator;
        }

        #endregion

        #region Views - things that view interacts with
        public override string Title { get { return APP.Resources.AppResource.MERCH_NEW_ITEM_WKSH; } }
        public override string RowIdKey { get { return "ID"; } }

        #endregion

        #region Abstract implements

        protected override string DefaultSelectedColumnKey { get { return "ItemLookupCode"; } }
        protected override bool DefaultSelectedIsDesc { get { return false; } }

        #endregion

        /// <summary>
        /// Get data
        /// </summary>
        /// <returns></returns>
        public override async Task<DataSet> GetDataAsync()
        {
            var oData = await _itemCreationWizardQueries.GetItemCreationWizardAsync();

            // The projection fixes the grid's columns. ID and ItemType are read back by
            // GenerateDataContextForRowWithId and IsRowSelectable.
            return _dataSet = oData.Select(d => new
            {
                d.ID, d.ItemLookupCode, d.Description, d.Cost, d.Price,
                d.ExtendedDescription, d.ItemType, d.SubDescription1, d.SubDescription2, d.SubDescription3, d.ReplacementCost,
                d.PriceA, d.PriceB, d.PriceC, d.ReorderPoint, d.RestockLevel, d.Weight,
                d.BinLocation, d.ItemClassID, d.ItemClassDetail1, d.ItemClassDetail2, d.ItemClassDetail3
            }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // With an empty row only creation is offered. With a row, viewing, updating and
            // creating are all allowed.
            return rowData.Count <= 0 ? OperationPermission.Create : OperationPermission.View | OperationPermission.Update | OperationPermission.Create;
        }
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var currentRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Pairs each row with its position and takes the first pair whose ID matches. Example:
            // rows with IDs 7, 9 and 12 and rowId 9 give index 1. rowId 99 finds no pair, so the
            // index below falls back to -1.
            var currentTuple = currentRows.Select((r, i) => Tuple.Create(i, r)).FirstOrDefault(t => (int)t.Item2["ID"] == rowId);

            // Returns a MaskDetailContex rather than a plain DetailContext, filled the same way as
            // in the other grids.
            return new MaskDetailContex
            {
                GridRows = currentRows,
                CurrentRowIndex = currentTuple?.Item1 ?? -1,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        /// <summary>
        /// Select row behavior
        /// </summary>
        public override bool IsRowSelectable(IDictionary<string, object> rowData)
        {
            // The ItemType cell is unboxed as int and converted to the enum. Rows whose type is
            // AkanBook or TripCouponKit cannot be selected, and every other type can.
            return !((ItemType)(int)rowData["ItemType"]).IsOneOf(ItemType.AkanBook, ItemType.TripCouponKit);
        }

        /// <summary>
        /// Committing events
        /// </summary>
        /// <returns></returns>
        public async Task _CommitEvent()
        {
            try{
                // Commits the batch through the base controller with a null argument. Any failure
                // reaches the caller.
                await _ICWBase.CommitBatch(null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Cleaning Batch
        /// </summary>
        /// <returns></returns>
        public async Task _clearBatch()
        {
            // Clears the batch through the base controller, passing true.
            await _ICWBase.ClearBatch(true);
        }

        /// <summary>
        /// Pulling data
        /// </summary>
        /// <returns></returns>
        public async Task<ItemCreationWizardModel> GetItemCreationWizardAsync()
        {
            // Runs the same query as GetDataAsync but keeps only its first entry.
            var oData = await _itemCreationWizardQueries.GetItemCreationWizardAsync();
            // The first entry of the batch, or null when it is empty. The result is kept in _oItem
            // as well as returned.
            _oItem = oData.FirstOrDefault();
            return _oItem;
        }
    }
}
