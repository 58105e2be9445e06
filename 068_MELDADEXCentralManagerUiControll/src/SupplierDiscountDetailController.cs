/*
 * Loads one supplier's discount rows into a view, lets the view add rows and mark rows for
 * deletion, and writes all pending changes back in a single transaction. InitializeAsync must run
 * first, because it sets the view, the context and the in-memory list that every other method
 * reads or changes. Deletions are only flagged on the list, and the save pass later deletes,
 * inserts or updates each row based on its flag and ID.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.RMS.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class SupplierDiscountDetailController : BaseDetailController<DetailContext>
    {

        /// <summary>
        /// Shared working list of discount rows. It stays null until InitializeAsync runs, which
        /// the save method checks for.
        /// </summary>
        private ObservableCollection<SupplierDiscountViewModel> suppDisList;
        private ISupplierDiscountDetailViewModel _view;
        private readonly ISupplierDiscountQueries _queries;
        private readonly IDataProvider _data;
        private readonly ISupplierDiscountCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Kept so that RefreshDataAsync can reload the same supplier and so that saving can copy
        /// its stores onto each row.
        /// </summary>
        private SupplierDiscountDetailContext _context;

        public SupplierDiscountDetailController(IDataProvider data, ISupplierDiscountQueries queries,
                                                ISupplierDiscountCommands commands, IMeldadexLogger logger,
                                                ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(ISupplierDiscountDetailViewModel view, SupplierDiscountDetailContext context)
        {
            _view = view;
            _context = context;
            SetContext(context);


            // The list starts empty, so a null query result still gives the view an empty list.
            suppDisList = new ObservableCollection<SupplierDiscountViewModel>();
            IEnumerable<SupplierDiscountViewModel> suppCollect =await _queries.GetSupplierDiscountByIdsAsync(context.ID);
            if (suppCollect != null) { suppDisList = new ObservableCollection<SupplierDiscountViewModel>(suppCollect); }

            _view.LoadSupplierDiscounts(suppDisList);
        }


        public async Task RefreshDataAsync()
        {
            // Builds a new list from the query, which drops any unsaved additions and delete
            // marks.
            await InitializeAsync(_view, _context);
        }

        public async Task<IEnumerable<IdAndName>> GetIdAndNameOfEntry()
        {
            IList<IdAndName>list = new List<IdAndName>();

            // Each entry's Id is its array index, so Id 0 pairs with the empty name and Id 5 pairs
            // with the last letter.
            string[]sourceArray =  new string[6] {"", "D", "C", "G", "M", "I" };
            for (int i = 0; i <= 5; i++)
            {
                IdAndName entry = new IdAndName { Id = i, Name = sourceArray[i] };
                list.Add(entry);
            }
            return list;
        }
        /// <summary>
        /// Tries to save the data. If a starting date lies after its ending date,
        /// the relevant error message will be returned.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (suppDisList == null)
                throw new InvalidOperationException(MELDADEX.APP.Resources.CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

            // Runs before the transaction opens, so nothing is written if any row starts after it
            // ends. Rows that lack either date pass this check.
            if (suppDisList.Any(sd =>
                                    sd.StartingDate.HasValue && sd.EndingDate.HasValue &&
                                    sd.StartingDate.Value > sd.EndingDate.Value))
            {
                return CentralResource.MSG_INVALID_STARTDATE_ENDDATE;
            }


            using (var context = await _data.StartTransactionContextAsync())
            {
                foreach (SupplierDiscountViewModel vm in suppDisList)
                {
                    vm.Stores = _context._suppModel.Stores;
                    // The delete flag is tested first, so a new row (ID 0) that was marked deleted
                    // goes to the delete command instead of being inserted.
                    if (vm.IsDeleted)
                    {
                        await _commands.DeleteSupplierDiscountAsync(context, vm);
                    }
                    else if (vm.ID == 0)
                    {
                        await _commands.InsertSupplierDiscountAsync(context, vm);
                    }
                    else
                    {
                        await _commands.UpdateSupplierDiscountAsync(context, vm);
                    }
                }

                // Reached only if every command completes. If one throws, the exception leaves the
                // using block without this call.
                await context.EndTransactionAsync();
            }

            // A null result tells the caller the save succeeded with no error.
            return null;
        }
        public void AddSupplierDiscount(SupplierDiscountViewModel newinstance)
        {
            // A null row is ignored. Otherwise the view reloads with the whole list.
            if (newinstance == null) return;
            suppDisList.Add(newinstance);
            _view.LoadSupplierDiscounts(suppDisList);
        }
        protected override bool OnDeleteDataAfterConfirm(IEnumerable<object> entries)
        {
            // Only Guid entries are used, and they are matched against each row's SyncGuid.
            IEnumerable<Guid> syncGuids = entries.OfType<Guid>();
            List<SupplierDiscountViewModel> discountsToDelete = suppDisList.Where(sl => syncGuids.Contains(sl.SyncGuid)).ToList();

            if (discountsToDelete != null && discountsToDelete.Count > 0)
            {
                // Mark the supplier discounts to be deleted.

                foreach (SupplierDiscountViewModel vm in discountsToDelete)
                {
                    vm.IsDeleted = true;
                }

                _view.RefreshSupplierDisc();
            }

            // Returns true even when no row matched.
            return true;
        }
    }
}
