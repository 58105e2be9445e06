/*
 * Base for view models that ask their host to close or dispose them through events. Close disposes
 * the view model, raises RequestClose with the result, and then closes the matching open Telerik
 * dialog window on the UI thread.
 */
using System;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class BaseViewModel : UIBase, IViewModel
    {
        #region Events

        public event EventHandler<object> RequestClose;

        public event EventHandler RequestDispose;

        #endregion

        #region Constructors

        protected BaseViewModel()
        {
        }

        /// <summary>
        /// A view model that goes by the given name.
        /// </summary>
        protected BaseViewModel(string viewModelName)
        {
            ViewModelName = viewModelName;
        }

        public string ViewModelName { get; }

        #endregion

        #region Protected Methods

        protected virtual void Close(object dialogResult = null)
        {
            this.Dispose();
            // Dispose runs before listeners hear RequestClose, so handlers see a view model that
            // is already disposed.
            if (this.RequestClose != null)
            {
                this.RequestClose(this, dialogResult);
            }

            Application.Current.Dispatcher.Invoke(
                () =>
                {
                    // Reverse makes the window listed last by GetWindows the first one checked,
                    // and only an open dialog whose ViewModelType is this runtime type matches;
                    // with none open, nothing more happens.
                    var currentDialog =
                        RadWindowManager.Current.GetWindows()
                            .OfType<IRHDialog>()
                            .Reverse()
                            .FirstOrDefault(d => d != null && d.ViewModelType == this.GetType() &&
                                                 d.GetDialogWindow().IsOpen);
                    if (currentDialog != null)
                    {
                        currentDialog.Close(dialogResult);
                        // Runs DoEvents on the window's dispatcher right after Close, still inside
                        // the synchronous Invoke.
                        currentDialog.GetDialogWindow().Dispatcher.DoEvents();
                    }
                });
        }

        protected virtual void OnRequestDispose()
        {
            if (this.RequestDispose != null)
            {
                this.RequestDispose(this, null);
            }
        }
        #endregion
    }
}
