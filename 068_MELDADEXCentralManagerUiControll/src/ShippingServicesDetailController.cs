/*
 * Edits one shipping service held in memory inside a ShippingServiceDetailContext. InitializeAsync
 * must run first: with no Model in the context it creates one with a new sync GUID and adds it to
 * context.Models; otherwise it edits the given Model. Either way it fills the view with the name,
 * two flags and fifteen charge/value pairs. TrySave copies the view back into that model, and
 * paging moves through context.Models by index rather than through grid rows.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ShippingServicesDetailController : BaseDetailController<ShippingServiceDetailContext>, IParentGridManipulator
    {
        #region Fields

        public const int AdminPrivilegesIndex = 6;

        private IShippingServiceDetailViewModel _view;
        private readonly IDataProvider _data;
        private readonly IShippingServiceQueries _queries;
        private readonly IShippingServiceCommand _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// The model being edited. The same instance sits in context.Models, so TrySave's edits
        /// appear in that list.
        /// </summary>
        private ShippingServiceModel user;

        #endregion

        public ShippingServicesDetailController(IDataProvider data, IShippingServiceQueries queries, IShippingServiceCommand commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IShippingServiceDetailViewModel view, ShippingServiceDetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.Model == null)
            {
                user = new ShippingServiceModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };

                // The new model joins context.Models at once, so it can be paged to. TrySave takes
                // it out again when its name is blank.
                context.Model = user;
                context.Models.Add(user);
            }
            else
            {
                user = context.Model;
            }

            _view.Name = user.Name;
            _view.ChargeByWeight = user.ChargeByWeight;
            _view.Interpolate = user.Interpolate;

            List<ShippingServiceCharge> scList = new List<ShippingServiceCharge>();
            // Slots run from 1 to 15; slot i's charge and value become the view entry at position
            // i - 1.
            for (int i = 1; i <= 15; i++)
            {
                scList.Add(new ShippingServiceCharge(user.GetCharge(i), user.GetValue(i)));
            }
            _view.Charges = scList;
        }

        private string ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(user.Name))
            {
                return "Shipping Service Name cannot be blank";
            }

            return null;
        }

        private void AssignCurrentItemFieldsFromView()
        {
            user.Name = _view.Name;
            user.ChargeByWeight = _view.ChargeByWeight;
            user.Interpolate = _view.Interpolate;

            // View entry i fills slot i + 1, and a null charge or value is stored as 0. With 3
            // entries, slots 1 to 3 take the view values and the loop below zeroes slots 4 to 15.
            for (int i = 0; i < _view.Charges.Count; i++)
            {
                user.SetCharge(i + 1, _view.Charges[i].Charge.GetValueOrDefault());
                user.SetValue(i + 1, _view.Charges[i].Value.GetValueOrDefault());
            }

            // Fill the rest with zero values, there are 15 fields available
            for (int i = _view.Charges.Count + 1; i <= 15; i++)
            {
                user.SetCharge(i, 0);
                user.SetValue(i, 0);
            }
        }

        /// <summary>
        /// Throws until InitializeAsync has run. Returns the same model instance with the view
        /// values applied, or null when the name is blank, and writes nothing to the store.
        /// </summary>
        public ShippingServiceModel TrySave()
        {
            if (user == null)
            {
                throw new System.InvalidOperationException("Please first call controller InitializeAsync method");
            }

            AssignCurrentItemFieldsFromView();
            // Only a blank name fails. Its message text is not passed on; callers see a null
            // result.
            if (ValidateOrGetErrorMessageAsync() != null)
            {
                // A nameless service leaves the carrier's list, so the carrier screen does not
                // store it.
                context.Models.Remove(user);
                return null;
            }

            return user;
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return null;
        }

        public async Task RefreshDataAsync()
        {
            // Re-runs InitializeAsync on the current context, so the view is refilled from
            // context.Model without querying the store.
            await InitializeAsync(_view, context);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // Bounds are checked against context.Models, not GridRows; an index outside it returns
            // a completed task and changes nothing.
            if (rowIndex < 0 || rowIndex >= context.Models.Count)
            {
                return Task.FromResult(0);
            }

            // Setting Model before InitializeAsync makes it take the existing-model branch.
            context.Model = context.Models[rowIndex];
            context.CurrentRowIndex = rowIndex;
            return InitializeAsync(_view, context);
        }

        public virtual Task LastAsync()
        {
            // A negative current index returns at once; otherwise the last entry of context.Models
            // is shown.
            if (CurrentRowIndex < 0)
            {
                return Task.FromResult(0);
            }

            return InitializeByDataRowAsync(context.Models.Count - 1);
        }
    }
}
