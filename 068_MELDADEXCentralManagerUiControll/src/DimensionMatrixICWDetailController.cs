/*
 * Loads dimension headers and their detail rows through the query interface and publishes them to
 * a details view model as data sets. It also deletes dimensions or detail rows, each inside a
 * transaction from the data provider. InitializeAsync must run first, because it stores the view
 * that SetDetailedDimensionbyID and SetData write to. Each delete opens its own transaction
 * context and ends it after the command. On failure it records the exception on the context and
 * rethrows it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class DimensionMatrixICWDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDimentionMatrixICWQueries _queries;
        private readonly IDimentionMatrixICWCommands _commands;
        private readonly IDataProvider _data;
        IDimensionICWDetailsViewModel _view;
        /// <summary>
        /// Dimension headers from the last InitializeAsync call, replaced on each call.
        /// </summary>
        private ICW_DimensionModel[] _dimensionList;
        /// <summary>
        /// Detail rows for the dimension last requested, replaced on each SetDetailedDimensionbyID
        /// call.
        /// </summary>
        private ICW_DimDetailModel[] _dimensionDetailsList;

        public DimensionMatrixICWDetailController(
            IDimentionMatrixICWQueries queries,
            IDimentionMatrixICWCommands commands,
            IDataProvider data)
        {
            _queries = queries;
            _commands = commands;
            _data = data;
        }

        public async Task InitializeAsync(IDimensionICWDetailsViewModel view)
        {
            _view = view;
            _dimensionList = (await _queries.GetDimAsync()).ToArray();

            if (_dimensionList == null)
                _dimensionList = new ICW_DimensionModel[0];

            // Only ID, Title and Type are projected, so the view's Dimension table has exactly
            // these three columns.
            _view.Dimension = _dimensionList.Select(c => new { c.ID, c.Title, c.Type }).ToDataSet();
            // Loads details for DimID 0 right after the headers. The call is not awaited, so the
            // details table may be set after InitializeAsync has already returned.
            SetDetailedDimensionbyID(0);


        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and the view's DimensionDetails is
        /// replaced only when the query completes.
        /// </summary>
        public async void SetDetailedDimensionbyID(int DimID)
        {
            _dimensionDetailsList = (await _queries.GetDimDetailsByIDAsync(DimID)).ToArray();

            if (_dimensionDetailsList == null)
                _dimensionDetailsList = new ICW_DimDetailModel[0];
            _view.DimensionDetails = _dimensionDetailsList
                .Select(c => new
                {
                    c.ID,
                    c.Detail,
                    c.Sequence,
                    c.Code,
                    c.Description,
                    c.DimID,
                })
                .ToDataSet();
        }

        public async Task DeleteDimension(int DID)
        {

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // A DID of 0 skips the delete command, but the transaction is still ended
                    // normally.
                    if (DID != 0)
                    {

                        await _commands.DeleteDimAsync(context, DID);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The exception is stored on the context before rethrowing, so it is attached
                    // when the using block disposes the context.
                    context.Error = ex;
                    throw;
                }
            }
        }

        public async Task DeleteDimensionDetails(ICW_DimDetailModel DimDetail)
        {

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // The detail is deleted when either its own ID or its DimID is non-zero. Only
                    // when both are 0 is no command sent.
                    if (DimDetail.ID != 0 || DimDetail.DimID != 0)
                    {
                        await _commands.DeleteDimDetailsByIDAsync(context, DimDetail);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces the Dimension table with a single row built from the awaited entry, using the
        /// same three columns as InitializeAsync.
        /// </summary>
        public async void SetData(Task<ICW_DimensionModel> Entry)
        {
            var entry = await Entry;
            _view.Dimension = new[] { entry }.Select(c => new { c.ID, c.Title, c.Type }).ToDataSet();
        }
    }
}
