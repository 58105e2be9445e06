/*
 * Loads the inventory order settings into the view and saves them back. InitializeAsync reads the
 * setting rows into _orderSettingData and splits each row's Text into numbered fields for the
 * view. TrySaveOrGetErrorMessageAsync writes the view back into the same fields, then stores every
 * row and every mask inside one transaction context. InitializeAsync must run first, since it sets
 * both _view and _orderSettingData, which the save reuses.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

using CentralResource = MELDADEX.APP.Resources.CentralResource;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Detail controller for the inventory order settings: three MELDADEX_OrderSetting rows of
    /// application 1020, each a colon-separated list of numbers in its Text (the item options
    /// 1001, the matrix layout 1002 and the order options 1004, whose fields 7, 8 and 9 are the
    /// hide-cost flags the purchase order card reads), and the document number masks (POP_Mask,
    /// one a Type 0 to 4).
    /// </summary>
    public class InventoryOrderSettingDetailController : BaseDetailController<DetailContext>
    {
        /// <summary>
        /// Every row that Row touches is tagged with this application id before saving.
        /// </summary>
        private const int AppId = 1020;
        private const int KEY_ITEM_OPTION = 1001;
        private const int KEY_MATRIX_OPTION = 1002;
        private const int KEY_ORDER_OPTION = 1004;
        /// <summary>
        /// Mask types run from 0 to 4, and the view always gets exactly one mask per type.
        /// </summary>
        private const int MaskTypes = 5;

        private readonly IDataProvider _data;
        private readonly IInventoryOrderSettingQueries _queries;
        private readonly IInventoryOrderSettingCommand _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        private IInventoryOrderSettingViewModel _view;
        /// <summary>
        /// Held between load and save. SetFields edits these rows in place and may append missing
        /// ones, and the save loop stores all of them, including loaded rows with other ids that
        /// this screen never touches.
        /// </summary>
        private List<OrderSettingDataModel> _orderSettingData;

        public InventoryOrderSettingDetailController(
            IDataProvider data,
            IInventoryOrderSettingQueries queries,
            IInventoryOrderSettingCommand commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        /// <summary>
        /// Reads the three setting rows and the masks into the view; a missing row reads as all
        /// zeros, a missing mask as an empty one of its Type.
        /// </summary>
        public async Task InitializeAsync(IInventoryOrderSettingViewModel view)
        {
            _view = view;
            _orderSettingData = (await _queries.GetOrderSettingData()).ToList();

            // Fields pads short rows with zeros, so indexes 0 to count - 1 always exist, even when
            // the row is missing or short. For example, Text "1:0" with count 3 yields [1, 0, 0].
            int[] item = Fields(KEY_ITEM_OPTION, 3);
            _view.ItemChildReorder = item[0] == 1;
            _view.ItemKitReorder = item[1] == 1;
            _view.ItemCheckMPQ = item[2] == 1;

            int[] matrix = Fields(KEY_MATRIX_OPTION, 4);
            // The column count is raised to at least 2: a stored 0 or 1 shows as 2, while a stored
            // 5 stays 5. The raised value is what a later save writes back.
            _view.MatixLayoutCol = Math.Max(matrix[0], 2);
            _view.MatixLayout2 = matrix[1];
            _view.MatixLayout3 = matrix[2];
            _view.HideMatrixGeader = matrix[3] == 1;

            int[] order = Fields(KEY_ORDER_OPTION, 11);
            _view.PlaceOrderOnRelease = order[0] == 1;
            _view.SortEntries = order[1];
            _view.BlockShippingTO = order[2] == 1;
            _view.DisableOrderNumberEditing = order[3] == 1;
            _view.BlockPurchaseOrder = order[4] == 1;
            // Inverted: field 5 holds 0 for ascending, and the save writes Flag(!Ascending) to
            // keep that meaning.
            _view.Ascending = order[5] == 0;
            _view.IsEnableAdvPOP = order[6] == 1;
            _view.HideCostInformationInPurchaseOrder = order[7] == 1;
            _view.HideCostInformationInTransferIn = order[8] == 1;
            _view.HideCostInformationInTransferOut = order[9] == 1;
            _view.DoNotAllowChangePOWhenShipped = order[10] == 1;

            var masks = (await _queries.GetMaskOrderData()).ToList();
            // Masks are listed by type in order 0 to 4. Where the query returns no mask for a
            // type, a new empty mask of that type is used, and where it returns several, the first
            // is used.
            _view.Mask = Enumerable.Range(0, MaskTypes)
                .Select(type => masks.FirstOrDefault(m => m.Type == type) ?? new MaskViewModel { Type = type, Mask = string.Empty })
                .ToList();
        }

        /// <summary>
        /// Writes the view's values back into the three rows (fields this screen does not know
        /// keep their value) and the masks, each row updated where it stands and inserted where it
        /// does not, in one transaction. Null when saved.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // A save before InitializeAsync would have neither rows nor a view, so it throws
            // instead.
            if (_orderSettingData == null) { throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD); }

            // Values are written by position, so their order must match the indexes
            // InitializeAsync reads, including the inverted Ascending at position 5 of the order
            // row.
            SetFields(KEY_ITEM_OPTION, Flag(_view.ItemChildReorder), Flag(_view.ItemKitReorder), Flag(_view.ItemCheckMPQ));
            SetFields(KEY_MATRIX_OPTION, _view.MatixLayoutCol, _view.MatixLayout2, _view.MatixLayout3, Flag(_view.HideMatrixGeader));
            SetFields(KEY_ORDER_OPTION, Flag(_view.PlaceOrderOnRelease), _view.SortEntries, Flag(_view.BlockShippingTO),
                Flag(_view.DisableOrderNumberEditing), Flag(_view.BlockPurchaseOrder), Flag(!_view.Ascending), Flag(_view.IsEnableAdvPOP),
                Flag(_view.HideCostInformationInPurchaseOrder), Flag(_view.HideCostInformationInTransferIn),
                Flag(_view.HideCostInformationInTransferOut), Flag(_view.DoNotAllowChangePOWhenShipped));

            // EndTransactionAsync is reached only when every row and mask was written. On an
            // exception, the error is recorded on the context and logged, and its message is
            // returned instead of being thrown.
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    foreach (OrderSettingDataModel orderSet in _orderSettingData)
                    {
                        // Each row is checked by both ID and AppID to choose update or insert. The
                        // check goes through _queries, not through the transaction context.
                        if (await _queries.HasInvOrderSettingWithIDAndAppIdAsync(orderSet.ID, orderSet.AppID))
                            await _commands.UpdateOrderSetting(context, orderSet);
                        else
                            await _commands.InsertOrderSettingAsync(context, orderSet);
                    }
                    // A null mask list saves no masks, while the setting rows above are still
                    // written.
                    foreach (MaskViewModel mask in _view.Mask ?? new List<MaskViewModel>())
                    {
                        if (await _queries.HasMaskAync(mask.Type))
                            await _commands.UpdateMask(context, mask);
                        else
                        {
                            // A new mask without a sync GUID gets one before insert; existing
                            // masks are updated with whatever GUID they carry.
                            if (mask.SyncGuid == Guid.Empty) mask.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
                            await _commands.InsertMaskAsync(context, mask);
                        }
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    return ex.Message;
                }
            }
            // Null means the save succeeded; error text comes only from the catch above.
            return null;
        }

        private static int Flag(bool value) => value ? 1 : 0;

        /// <summary>
        /// Finds the setting row with this ID, or appends a new one with empty Text and Data and a
        /// fresh sync GUID. Either way it sets AppID to 1020, so a row that was missing at load
        /// gets inserted at save.
        /// </summary>
        private OrderSettingDataModel Row(int id)
        {
            var row = _orderSettingData.FirstOrDefault(s => s.ID == id);
            if (row == null)
            {
                row = new OrderSettingDataModel { ID = id, Text = string.Empty, Data = string.Empty, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                _orderSettingData.Add(row);
            }
            row.AppID = AppId;
            return row;
        }

        /// <summary>
        /// Splits the row's Text on ':' into integers, turns a field that does not parse into 0,
        /// and pads with zeros up to count. Fields beyond count are kept. For example, a missing
        /// row gives "", so count 4 yields [0, 0, 0, 0]; "2:x:3:1:9" with count 4 yields [2, 0, 3,
        /// 1, 9].
        /// </summary>
        private int[] Fields(int id, int count)
        {
            var text = _orderSettingData.FirstOrDefault(s => s.ID == id)?.Text ?? string.Empty;
            var fields = text.Split(':').Select(f => { int.TryParse(f, out int v); return v; }).ToList();
            while (fields.Count < count) fields.Add(0);
            return fields.ToArray();
        }

        private void SetFields(int id, params int[] values)
        {
            var row = Row(id);
            // Splitting "" gives one empty field, which is dropped so that an empty row does not
            // keep a blank first entry.
            var fields = (row.Text ?? string.Empty).Split(':').ToList();
            if (fields.Count == 1 && fields[0].Length == 0) fields.Clear();
            // Positions past values.Length keep their old text, so fields this screen does not
            // know survive. For example, Text "1:0:0:7" with values (0, 1, 1) becomes "0:1:1:7",
            // and "5" becomes "0:1:1".
            for (int i = 0; i < values.Length; i++)
            {
                if (i < fields.Count) fields[i] = values[i].ToString();
                else fields.Add(values[i].ToString());
            }
            row.Text = string.Join(":", fields);
        }
    }
}
