/*
 * After SetContext, First, Prev, Next and Last work out a target row index and pass it to
 * InitializeByDataRowAsync, which each subclass must override to load that row. A context whose
 * index is below zero, as for a new record, turns navigation off. SetContext also registers a new
 * change-tracking manager in the shared container, so each opened screen replaces the one
 * registered before it.
 */
using System;
using Unity;
using MELDADEX.Central.Manager.Services.Helpers;

namespace MELDADEX.Central.Manager.UiControllers
{
	using System.Collections.Generic;
	using System.Windows.Forms;

	using APP.Resources;
	using Central.Manager.Interfaces;
	using Central.Manager.IoC;
	using Central.Manager.ViewModels;
    using System.Threading.Tasks;

    /// <summary>
    /// Base for detail screens that step through the grid rows held in bgp. The controller is a
    /// context itself: SetContext copies the opening context's record, rows and grid controller
    /// into it, and a controller can hand itself on as the context of its next record.
    /// </summary>
    public abstract class BaseDetailController<T> : DetailContext where T : DetailContext
    {
        /// <summary>
        /// Shared by every navigation method. It is null until SetContext runs, so calling those
        /// methods earlier fails.
        /// </summary>
        protected T bgp;

        /// <summary>
        /// The context the screen was opened with (set by SetContext).
        /// </summary>
        protected T Context => bgp;

        protected T context => bgp;

        protected T GridModel => bgp;

        public IEntityStoreGroupsViewModel EntityStoreGroupsViewManager { get; set; }

        protected virtual void SetContext(T context)
        {
            bgp = context;
            // When a controller passes itself as its context, copying would copy onto itself, so
            // SetFrom is skipped.
            if (!ReferenceEquals(context, this))
            {
                SetFrom(context);
            }

            var changeTrackingManager = new ChangeTrackingManager();
            // Copies count as new, so change tracking treats a copied record as unsaved.
            changeTrackingManager.IsNew = bgp.IsNew || bgp.IsCopy;
            // RegisterInstance replaces the container's instance for this interface, so the latest
            // SetContext call wins.
            ServiceFactory.Default.Container.RegisterInstance(typeof (IChangeTrackingManager),changeTrackingManager);
            if (EntityStoreGroupsViewManager != null) {
                EntityStoreGroupsViewManager.RefreshStoreGroupsAsync("ID");
            }
        }

        protected virtual Task InitializeByDataRowAsync(int rowIndex)
        {
            throw new NotImplementedException("You need to override method InitializeByDataRowAsync if you inherit from BaseDetailController<T>");
        }

        public virtual Task PrevAsync()
        {
            if (bgp.CurrentRowIndex < 0)
            {
                return Task.FromResult(0);
            }

            // Bounds are not checked here. Prev at index 0 passes -1 and Next on the last row
            // passes Length, and the override decides what to do with them.
            return InitializeByDataRowAsync(bgp.CurrentRowIndex - 1);
        }

        public virtual Task NextAsync()
        {
            if (bgp.CurrentRowIndex < 0)
            {
                return Task.FromResult(0);
            }

            return InitializeByDataRowAsync(bgp.CurrentRowIndex + 1);
        }

        public virtual Task FirstAsync()
        {
            if (bgp.CurrentRowIndex < 0)
            {
                return Task.FromResult(0);
            }

            return InitializeByDataRowAsync(0);
        }

        public virtual Task LastAsync()
        {
            if (bgp.CurrentRowIndex < 0)
            {
                return Task.FromResult(0);
            }

            // An empty row array gives -1 here.
            return InitializeByDataRowAsync(bgp.GridRows.Length - 1);
        }

        public virtual bool DeleteData(IEnumerable<object> entries) {
            var confirmDeleteResult = MessageBox.Show(
                CentralResource.MSG_DELETE_ENTRY,
                CentralResource.TITLE_DELETE_ENTRY,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            // The && short-circuits, so the delete hook runs only after the user answers Yes. The
            // base hook returns false, so DeleteData reports false unless a subclass overrides it.
            return (confirmDeleteResult == DialogResult.Yes) && OnDeleteDataAfterConfirm(entries);
        }

        protected virtual bool OnDeleteDataAfterConfirm(IEnumerable<object> entries) {
            return false;
        }

        /// <summary>
        /// Resolved from the default service factory when the instance is constructed.
        /// </summary>
        protected virtual IDistributedDataOperationManager DataOperationManager {
            get;
        } = ServiceFactory.Default.Resolve<IDistributedDataOperationManager>();
    }
}
