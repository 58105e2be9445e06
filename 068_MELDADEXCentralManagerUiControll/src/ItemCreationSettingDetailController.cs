/*
 * Edits the item creation settings, which are stored as order setting rows identified by fixed
 * IDs. InitializeAsync loads all rows into _orderSettingData and reads the item, order and matrix
 * rows. The order and matrix rows hold colon-separated text and fall back to a default string when
 * missing. TrySaveOrGetErrorMessageAsync must come after InitializeAsync: in one transaction it
 * updates each cached row that already exists for its ID and AppID, and inserts the rest. The
 * parent-grid methods only return or accept contexts built from a row ID.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Security;
using MELDADEX.Framework.Structural.Models;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;

using CentralResource = MELDADEX.APP.Resources.CentralResource;
using CryptographerModel = MELDADEX.Central.Models.Cryptographer.Cryptographer;
using RMAppResource = MELDADEX.APP.Resources.AppResource;
using ServiceFactory = MELDADEX.Central.Manager.IoC.ServiceFactory;

using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    ///  Detail controller for the item creation settings
    /// </summary>
    public class ItemCreationSettingDetailController : BaseDetailController<DetailContext>
       ,IParentGridManipulator
    {
        private IItemCreationSettingViewModel _view;
        
        private IDataProvider _data;
        private IMeldadexLogger _logger;
        private ISyncGuidGenerator _syncGuidGenerator;
        private IItemCreationSettingQueries _queries;
        private IItemCreationSettingCommand _commands;

        /// <summary>
        /// Rows loaded by InitializeAsync and written back by the save; null before the first
        /// initialization, which makes the save throw.
        /// </summary>
        private OrderSettingDataModel[] _orderSettingData;
        /// <summary>
        /// Fixed row IDs matched against OrderSettingDataModel.ID when looking up individual
        /// settings.
        /// </summary>
        private const int KEY_ITEM_OPTION = 1001;
        private const int KEY_MATRIX_OPTION = 1002;
        private const int KEY_INVOICE_OPTION = 1003;
        private const int KEY_ORDER_OPTION = 1004;
        private const int KEY_CUSTOMREPORT_OPTION = 1005;
        private const int KEY_SortEntries_OPTION = 1006;






        public ItemCreationSettingDetailController(
            IDataProvider data,
            IItemCreationSettingQueries queries,
            IItemCreationSettingCommand commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        #region InitializeAsync

        /// <summary>
        ///  Initializes Controller
        /// </summary>
        /// <param name="view"></param>
        public async Task InitializeAsync(
            ViewModels.IItemCreationSettingViewModel view)
        {
            _view = view;
            _orderSettingData = (await _queries.GetOrderSettingData()).ToArray();
            // SingleOrDefault gives null when no row has the ID and throws when more than one row
            // does.
            OrderSettingDataModel iModel = _orderSettingData.SingleOrDefault(a=>a.ID == KEY_ITEM_OPTION);
            OrderSettingDataModel oModel = _orderSettingData.SingleOrDefault(a=>a.ID == KEY_ORDER_OPTION);
            // A missing order row falls back to seven "0" fields, so the split below always yields
            // at least that many entries for the default.
            string OrderText = oModel == null ? "0:0:0:0:0:0:0" : oModel.Text;
            string[] OrderSetup= OrderText.Split(":".ToCharArray());
            OrderSettingDataModel mModel = _orderSettingData.SingleOrDefault(a=>a.ID == KEY_MATRIX_OPTION);
            string MatrixText = mModel == null ? "0:0:0:0:0:0:0" : mModel.Text;
            string[] MatrixSetup= MatrixText.Split(":".ToCharArray());
        }
        #endregion InitializeAsync

        #region TrySaveOrGetError
        private void AssignCurrentOrderSettingFieldsFromView()
        {
        }
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
           
            // Guards against saving before InitializeAsync has loaded the rows.
            if (_orderSettingData == null) { throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD); }
            AssignCurrentOrderSettingFieldsFromView();
            using (IMeldadexTransactionContext context =
                await _data.StartTransactionContextAsync())
            {
                try
                {
                    foreach (OrderSettingDataModel orderSet in _orderSettingData)
                    {
                        // Each row is looked up by both ID and AppID, one query per row, to choose
                        // between update and insert inside the same transaction.
                        if(await _queries.HasInvOrderSettingWithIDAndAppIdAsync(orderSet.ID, orderSet.AppID))
                        {
                            await _commands.UpdateOrderSetting(context, orderSet);
                        }
                        else
                        {
                            await _commands.InsertOrderSettingAsync(context, orderSet);
                        }
                        
                    }
                    
                  
                    // The commit runs only after every row is written; a failure on any row goes
                    // to the catch.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The error is attached to the transaction context and logged, then rethrown
                    // to the caller.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // Null tells the caller the save succeeded.
            return null;
        }
        #endregion TrySaveOrGetError

        public async Task RefreshDataAsync()
        {
            // Reloads the rows from storage, discarding the cached ones.
            await InitializeAsync(_view);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Builds a plain context from the row ID and copy flag, without going through a grid.
            return new DetailContext { ID = rowId, IsCopy = _IsCopy };
        }

        public void SelectRecordWithID(object currentRecordId)
        {
        }
    }
}
