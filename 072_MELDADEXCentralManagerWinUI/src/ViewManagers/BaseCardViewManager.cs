/*
 * Builds the store-group section of a card form for an entity record and keeps it refreshed.
 * InitialiseStoreGroupsAsync must run first: it resolves the store-group view manager, hands it to
 * the detail controller and remembers the key field name that RefreshStoreGroupsAsync reuses.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using IoC;
    using Models;
    using MELDADEX.Central.WinUI.Shared.ViewManager;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using UiControllers;
    using ViewModels;
    using WinBase;

    public class BaseCardViewManager : BaseCardViewManagerShared, IViewManager<Form>
    {
        /// <summary>
        /// Set by InitialiseStoreGroupsAsync and passed back on every refresh.
        /// </summary>
        private string _primaryField;
        private EntityStoreGroupsViewManager _storeGroupsVM;

        public IEnumerable<EntityStoreGroupModel> StoreGroups
        {
            // The null-conditional cast yields null until InitialiseStoreGroupsAsync has assigned
            // _storeGroupsVM.
            get
                    => ((IEntityStoreGroupsViewModel) _storeGroupsVM)?.StoreGroups;
        }

        /// <summary>
        /// Precondition: InitialiseStoreGroupsAsync must have run, since _storeGroupsVM is
        /// dereferenced without a null check.
        /// </summary>
        public async Task RefreshStoreGroupsAsync()
        {
            await _storeGroupsVM.RefreshStoreGroupsAsync(_primaryField);
        }

        public async Task InitialiseStoreGroupsAsync<T>(BaseDetailController<T> detailController, int recId,
                                                        string tableName = null, string pkFieldName = "ID",
                                                        DetailContext detailContext = null)
            where T : DetailContext
        {
            _primaryField = pkFieldName;

            _storeGroupsVM =
                ServiceFactory.Default.Resolve<EntityStoreGroupsViewManager>();

            // Gives the controller the same instance this class refreshes, so both work on one
            // store-group state.
            detailController.EntityStoreGroupsViewManager = _storeGroupsVM;
            await
                    _storeGroupsVM.SetContext(_form)
                                  .InitialiseStoreGroupsAsync(detailController, recId, tableName, pkFieldName,
                                                              detailContext);

            // Skipped when changeTracking is null; otherwise re-registers the store-group control
            // after it has been populated.
            changeTracking?.RefreshControls(_storeGroupsVM.StoreGroupControl);
        }
    }
}
