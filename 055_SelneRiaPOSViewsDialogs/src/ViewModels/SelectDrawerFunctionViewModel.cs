/*
 * Backs a picker where the operator chooses a drawer function from two fixed message strings. Init
 * must run before binding to fill DrawerFunctionItemSource. OK becomes enabled once
 * SelectedDrawerFunction holds a non-empty string and closes the view with true; Cancel closes it
 * with false. TransactionType and XmlValue are stored values without change notification.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    class SelectDrawerFunctionViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the ServiceProvider singleton once for each instance.
        /// </summary>
        ServiceProvider serviceProvider = ServiceProvider.Instance;
        IConfiguration configuration;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the list null; Init fills it.
        /// </summary>
        public SelectDrawerFunctionViewModel() { }

        #endregion

        public void Init()
        {
            // Replaces the whole list on each call, so calling Init again does not duplicate
            // entries, and the setter's notification refreshes a bound list.
            DrawerFunctionItemSource = new List<string>();
            DrawerFunctionItemSource.Add(SharedConstants.TRANSACTION_ACTION_ENTERCASHDROP_MESSAGE);
            DrawerFunctionItemSource.Add(SharedConstants.TRANSACTION_ACTION_ENTERCASHPAYOUT_MESSAGE);
        }
        #region Command

        private List<string> _drawerFunctionItemSource;
        public List<string> DrawerFunctionItemSource
        {
            get { return _drawerFunctionItemSource; }
            set
            {
                _drawerFunctionItemSource = value;
                NotifyPropertyChanged("DrawerFunctionItemSource");
            }
        }


        private RelayCommand _okCommand;
        string selectedDrawerFunction;
        public ICommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    // Created on first access. Its can-execute check reads the selection field, so
                    // whether OK is enabled follows SelectedDrawerFunction.
                    _okCommand = new RelayCommand(this.OnOK, this.CanExecuteOK);
                }
                return _okCommand;
            }
        }

        public string SelectedDrawerFunction
        {
            get { return selectedDrawerFunction; }
            set 
            { 
                selectedDrawerFunction = value;
                NotifyPropertyChanged("SelectedDrawerFunction");
            }
        }

        public void OnOK(object parameter)
        {
            try
            {
                // IConfiguration is fetched only when it is registered; otherwise configuration
                // stays null.
                if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                }

                // Close(true) is inside the try. If resolving the service throws, the exception is
                // logged and the view stays open.
                Close(true);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        private bool CanExecuteOK(object parameter)
        {
            // Null or empty disables OK; any other string, including whitespace, enables it.
            return string.IsNullOrEmpty(selectedDrawerFunction) ? false : true;
        }

        private TransactionType _transactionType;
        public TransactionType TransactionType
        {
            get
            {
                return _transactionType;
            }
            set
            {
                // Has no change notification, so bindings do not see later updates.
                _transactionType = value;
            }
        }
               
        private string _xmlValue;
        public string XmlValue
        {
            get
            {
                return _xmlValue;
            }
            set
            {
                _xmlValue = value;
            }
        }


        #endregion
        #region Command

        private RelayCommand cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Created on first access; cancel is always enabled.
                    cancelCommand = new RelayCommand(this.OnCancel, this.CanExecuteCancel);
                }

                return cancelCommand;
            }
        }

        public void OnCancel(object parameter)
        {
            Close(false);
        }

        private bool CanExecuteCancel(object parameter)
        {
            return true;
        }
        #endregion
    }
}
