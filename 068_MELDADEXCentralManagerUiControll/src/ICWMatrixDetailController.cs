/*
 * Detail controller for a matrix of up to three dimensions. InitializeAsync keeps the view and the
 * dimensions context. Saving a dimension copies the selected text, ID and attributes into the
 * view's dimension slot and into the public name and ID arrays, indexed by context.ID - 1.
 * Cancelling always succeeds.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ICWMatrixDetailController : BaseDetailController<DetailContext>,
    IDimensionsICWManagingController
    {
        /// <summary>
        /// Parallel arrays with three slots, filled by TrySaveDimensionAsync; context.ID 1 to 3
        /// maps to index 0 to 2.
        /// </summary>
        public string[] DimNameArry = new string[3];
        public int[] DimIDArry = new int[3];
        private readonly IDimentionMatrixICWQueries _queries;
        private readonly IDimentionMatrixICWCommands _commands;
        private readonly IDataProvider _data;
        private ICWMatrixDetailViewModel _view;

        private DimensionsICWContext _Context;


        public ICWMatrixDetailController(
            IDimentionMatrixICWQueries queries,
            IDimentionMatrixICWCommands commands,
            IDataProvider data)
        {
            _queries = queries;
            _commands = commands;
            _data = data;
        }

      

        public async Task InitializeAsync(
            ViewModels.ICWMatrixDetailViewModel view,
            DimensionsICWContext context)
        {
            _view = view;
            _Context = context;
        }

        Task<bool> IDimensionsICWManagingController.TryCancelDimensionAsync(IDimensionICWDetailsViewModel view, DimensionsICWContext context)
        {
            return Task.FromResult(true);
        }

        Task<bool> IDimensionsICWManagingController.TrySaveDimensionAsync(IDimensionICWDetailsViewModel view, DimensionsICWContext context)
        {
            // Context.ID is 1-based: ID 1 updates _view.Dimensions[0] and slot 0 of both arrays,
            // and an ID above 3 throws IndexOutOfRangeException on the arrays.
            IDimensionData dim = _view.Dimensions[context.ID - 1];
            dim.DimensionText = view.SelectedText;
            DimNameArry[context.ID - 1] = view.SelectedText;
            DimIDArry[context.ID - 1] = view.SelectedID;
            dim.DimensionAttributes = view.DimensionDetailsSelected;
            // Accepts the change at once; no storage is written.
            return Task.FromResult(true);
        }
    }
}
