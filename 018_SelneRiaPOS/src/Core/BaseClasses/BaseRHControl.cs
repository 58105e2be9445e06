/*
 * Hosts a dialog's content and ties a view model's life to WPF load and unload. Init stores the
 * argument and runs OnInit, which asks a subclass for a view model, initialises it and makes it
 * the DataContext. Each Loaded event subscribes to Unloaded and runs SetupControl, and Unloaded
 * removes handlers and disposes the view model. When an unloaded control loads again, the stored
 * argument rebuilds a fresh view model, but only if Init ran first. ShowDialog creates the dialog
 * window from a type name and copies back its result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public class BaseRHControl : UserControl, IView, IRHControl
    {
        #region IRHControl Instance Fields

        /// <summary>
        /// Resolved lazily by Transaction; it stays null, and is looked up again on each get, while
        /// no ITransaction is registered.
        /// </summary>
        private ITransaction transaction;
        private RHDialogViewModelBase viewModel;
        private InitRHDialogArgument initArgument;
        /// <summary>
        /// True between OnUnloaded and the next load; Loaded checks it together with initArgument
        /// to decide whether to rebuild the view model, so a first load never rebuilds.
        /// </summary>
        private bool viewModelDisposed;
        protected DialogTypeEnum dialogType;

        #endregion
        #region Constructors
        public BaseRHControl()
        {
            this.Loaded += this.BaseRHControl_Loaded;
        }
        #endregion

        public ITransaction Transaction
        {
            get
            {
                if (this.transaction == null && this.ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    this.transaction = (ITransaction)this.ServiceProvider.GetService(typeof(ITransaction));
                }

                return this.transaction;
            }
        }

        #region Static Public Members

        public ServiceProvider ServiceProvider
        {
            get
            {
                return ServiceProvider.Instance;
            }
        }

        #endregion

        #region Implements IRHControl

        public UIElement ContentControl
        {
            get
            {
                return Content as UIElement;
            }
        }

        public object DialogResult
        {
            get;
            set;
        }


        public RHDialogViewModelBase ViewModel
        {
            get
            {
                return this.viewModel;
            }
                set
            {
                if (this.viewModel != value)
                {
                    this.viewModel = value;
                }
            }
        }

        public void Init(InitRHDialogArgument argument)
        {
            this.initArgument = argument;
            this.viewModelDisposed = false;
            this.OnInit(argument);
        }

        /// <summary>
        /// Type.GetType is told to throw, so a missing type or assembly fails with an exception
        /// rather than a null dialog.
        /// </summary>
        public void ShowDialog()
        {
            // RHDialog lives in SelneRia.POS.Core, which builds on this assembly.
            var dialog = (IRHDialog)Activator.CreateInstance(Type.GetType("SelneRia.POS.Core.BaseDialogs.RHDialog, SelneRia.POS.Core", true));

            // dialogType is a protected field that a subclass sets; if it never does, the enum's
            // default value is passed.
            dialog.DialogType = this.dialogType;
            dialog.ShowDialog(this);
            this.DialogResult = dialog.DialogResult;
            GC.Collect();
        }

        #endregion

        #region Protected Methods

        protected internal virtual void SetupControl()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.DialogLoaded();
            }

            // Removing before adding keeps a subclass's handlers from being attached twice when
            // the control is loaded more than once.
            this.OnRemoveEventHandlers();
            this.OnAddEventHandlers();
        }

        protected internal virtual void TeardownControl()
        {
            this.OnRemoveEventHandlers();
        }

        protected virtual void OnAddEventHandlers()
        {
        }

        protected virtual void OnRemoveEventHandlers()
        {
        }

        

        protected virtual void OnUnloaded()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Dispose();
                this.viewModelDisposed = true;
                GC.Collect();
            }
        }

        protected virtual void OnInit(InitRHDialogArgument argument)
        {
            this.ViewModel = this.OnCreateViewModel();
            if (this.ViewModel != null)
            {
                this.ViewModel.Init(argument);
                // With no view model the DataContext is left as it was, so bindings keep whatever
                // it already held or inherited.
                this.DataContext = this.ViewModel;
            }
        }

        protected virtual RHDialogViewModelBase OnCreateViewModel()
        {
            return null;
        }
        #endregion
        #region Event Handlers

        private void BaseRHControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on each load and removed again in the Unloaded handler, so each unload is
            // paired with the load before it.
            this.Unloaded += this.BaseRHControl_Unloaded;
            if (this.viewModelDisposed && this.initArgument != null)
            {
                this.viewModelDisposed = false;
                this.OnInit(this.initArgument);
            }

            this.SetupControl();
        }

        private void BaseRHControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= this.BaseRHControl_Unloaded;
            this.TeardownControl();
            // Teardown runs first, so subclass handlers are detached while the view model still
            // exists; then OnUnloaded disposes it.
            this.OnUnloaded();
        }
        #endregion

        #region IView Implementation
        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion;
    }
}
