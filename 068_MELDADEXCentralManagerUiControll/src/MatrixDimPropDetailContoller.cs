/*
 * Edits one matrix dimension in a detail view. A row ID of 0 opens a new dimension with its own
 * SyncGuid and the Add caption; any other ID loads the stored dimension and shows the OK caption.
 * The type list offers only Normal, while the shown type comes from the stored Type value. Saving
 * copies the title and type back, requires a title and inserts or updates in one transaction,
 * choosing by the row ID given at load.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class MatrixDimPropDetailContoller : BaseDetailController<DetailContext>
    {
        private IMatrixDimPropDetailViewModel _view;
        private readonly IDimentionMatrixICWQueries _queries;
        private readonly IDataProvider _data;
        private readonly IDimentionMatrixICWCommands _commands;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        int _rowID;
        ICW_DimensionModel _Dim;

        /// <summary>
        /// A single entry built from DimensionType.Normal, so the view offers one type.
        /// </summary>
        public static readonly IdAndName[]
           Default_Type = new[] {
                GetIdAndName( DimensionType.Normal)
            };

        public MatrixDimPropDetailContoller(IDataProvider data, IDimentionMatrixICWQueries queries, IDimentionMatrixICWCommands commands, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IMatrixDimPropDetailViewModel view, int RowID)
        {
            _view = view;
            _rowID = RowID;
            _view.Types = Default_Type; // for now we have only one option.

            if (_rowID == 0)
            {
                _view.btnAdd_Caption = AppResource.MNU_REC_ADD;
                _Dim = new ICW_DimensionModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                };
            }
            else
            {
                _view.btnAdd_Caption = AppResource.CMD_OK;
                _Dim = await _queries.GetDimByIDAsync(_rowID);
            }
            _view.Title = _Dim.Title;

            // A stored Type of "A" shows as Numeric; any other value, including null, shows as
            // Normal.
            if (_Dim.Type == "A")
            {
                _view.Type = DimensionType.Numeric;
            }
            else
            {
                _view.Type = DimensionType.Normal;
            }
        }

        /// <summary>
        /// The double cast from object to int only succeeds when T is int or an enum based on int;
        /// any other struct throws InvalidCastException. The name is the value's ToString, e.g.
        /// "Normal".
        /// </summary>
        static IdAndName GetIdAndName<T>(T id) where T : struct
        {
            return new IdAndName((int)(object)id
                , id.ToString()
                );
        }
        private void AssignCurrentFieldsFromView()
        {
            _Dim.Title = _view.Title;
            // The type is stored as the number the load reads back: 1 for Normal (read as "D"),
            // 2 for Numeric (any other number is read as "A").
            _Dim.Type = Convert.ToString((int)_view.Type + 1);

        }
        /// <summary>
        /// Returns null when saved or a message when the title is empty; a failure is recorded on
        /// the transaction context and rethrown without logging.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_Dim == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            AssignCurrentFieldsFromView();

            string errMsg = "";

            if (string.IsNullOrEmpty(_Dim.Title))
            {
                errMsg = string.Format(AppResource.MSG_ENTRY_REQ, AppResource.RECEIPTFORMAT_LBL_TITLE);
            }

            if (errMsg != "")
            {
                return errMsg;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {

                    // The branch uses the row ID from the load, not the model's ID, and an update
                    // writes that row ID into the model first.
                    if (_rowID == 0)
                    {
                        await _commands.InsertDimAsync(context, _Dim);
                    }
                    else
                    {
                        _Dim.ID = _rowID;
                        await _commands.UpdateDimAsync(context, _Dim);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    throw;
                }
            }
            return null;
        }
    }
}
