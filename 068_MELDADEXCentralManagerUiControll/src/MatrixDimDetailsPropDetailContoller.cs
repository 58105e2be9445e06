/*
 * Edits one dimension detail record in a detail view: the load fills the view from the model,
 * including the title of the dimension it belongs to, and a save copies the view back, checks it
 * and writes it. The model passed to InitializeAsync is edited in place, so the caller's instance
 * holds the saved values. An ID of 0 marks a new record, giving it a SyncGuid on load and the
 * insert path on save.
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
    public sealed class MatrixDimDetailsPropDetailContoller : BaseDetailController<DetailContext>
    {
        private IMatrixDimDetailsPropDetailViewModel _view;
        private readonly IDimentionMatrixICWQueries _queries;
        private readonly IDataProvider _data;
        private readonly IDimentionMatrixICWCommands _commands;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// The caller's instance; null until InitializeAsync runs, and the save throws in that
        /// case.
        /// </summary>
        ICW_DimDetailModel _DimDetails;

        public MatrixDimDetailsPropDetailContoller(IDataProvider data, IDimentionMatrixICWQueries queries, IDimentionMatrixICWCommands commands, ISyncGuidGenerator syncGuidGenerator)
        {           
            _data = data;
            _queries = queries;
            _commands = commands;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IMatrixDimDetailsPropDetailViewModel view, ICW_DimDetailModel DimDetails)
        {
            _view = view;
            _DimDetails = DimDetails;
            // Filling the view is awaited, so the dimension title is set before InitializeAsync returns.
            await AssingDatatoViewManager();

            // A new record gets its SyncGuid only after the view is filled.
            if (_DimDetails.ID == 0)
            {
                _DimDetails.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
            }
        }

        private async Task AssingDatatoViewManager()
        {
            _view.Details = _DimDetails.Detail;
            _view.Sequence = _DimDetails.Sequence;

            _view.Code = _DimDetails.Code;
            _view.Description = _DimDetails.Description;
            _view.DimID = _DimDetails.DimID;
            // The title is looked up from the DimID just placed in the view, so it follows the
            // model's DimID.
            ICW_DimensionModel dim = await _queries.GetDimByIDAsync(_view.DimID);
            _view.Title = Convert.ToString(dim.Title);
        }
        private void AssignCurrentFieldsFromView()
        {
            _DimDetails.Detail = _view.Details;
            _DimDetails.Sequence = _view.Sequence;

            _DimDetails.Code = _view.Code;
            _DimDetails.Description = _view.Description;
            _DimDetails.DimID = _view.DimID;

        }
        /// <summary>
        /// Returns null when saved or a message when Detail is empty; a failure is recorded on the
        /// transaction context and rethrown without logging.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_DimDetails == null)
            {
                throw new InvalidOperationException("Please first call controller InitializeAsync method");
            }

            AssignCurrentFieldsFromView();

            string errMsg = "";

            if (string.IsNullOrEmpty(_DimDetails.Detail))
            {
                errMsg += "Please specify Detail.";
            }

            if (errMsg != "")
            {
                return errMsg;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // The branch follows the model's ID, the same check the load used to decide on
                    // a new SyncGuid.
                    if (_DimDetails.ID == 0)
                    {
                        await _commands.InsertDimDetailsAsync(context, _DimDetails);
                    }
                    else
                    {
                        await _commands.UpdateDimDetailsAsync(context, _DimDetails);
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
