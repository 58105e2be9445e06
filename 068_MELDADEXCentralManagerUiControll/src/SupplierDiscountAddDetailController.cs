using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Form for adding a supplier discount. It provides the entry types and the purchase units of
    /// measure.
    /// </summary>
    public sealed class SupplierDiscountAddDetailController
        : BaseDetailController<DetailContext>
    {
        private SupplierDiscountDetailContext _context;
        private ISupplierDiscountAddDetailViewModel _view;
        private readonly IMiscellaneousQueries _miscQueries;

        /// <summary>
        /// The entries a discount can be on, as the dialog's lookup and the discount commands take
        /// them: Department, Category, Item. Each ID is the enum's integer value, and each name is
        /// the enum member name.
        /// </summary>
        private readonly IdAndName[] _entryTypes = new[]
        {
            GetIdAndName(SupplierDiscountEntryType.Department),
            GetIdAndName(SupplierDiscountEntryType.Category),
            GetIdAndName(SupplierDiscountEntryType.Item),
        };

        public SupplierDiscountAddDetailController(
            IMiscellaneousQueries miscQueries)
        {
            _miscQueries = miscQueries;
        }

        public async Task InitializeAsync(
            ISupplierDiscountAddDetailViewModel view, SupplierDiscountDetailContext context)
        {
            _view = view;
            _context = context;

            _view.EntryTypes = _entryTypes;

            // The unit-of-measure list is queried again on every initialization.
            _view.SetUOM(await _miscQueries.GetIDCodeNameForPurchaseUOMAsync());
        }

        /// <summary>
        /// Boxing to object allows the unbox to int. That unbox succeeds only when T is an enum
        /// backed by int, or int itself; any other T throws InvalidCastException at runtime.
        /// </summary>
        private static IdAndName GetIdAndName<T>(T id) where T : struct
        {
            return new IdAndName((int)(object)id, id.ToString());
        }

        public async Task RefreshDataAsync()
        {
            await this.InitializeAsync(_view, _context);
        }
    }
}
