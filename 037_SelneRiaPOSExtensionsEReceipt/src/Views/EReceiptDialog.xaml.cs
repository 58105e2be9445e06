using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;

using Telerik.Windows.Controls;
using SelneRia.POS.Extensions.EReceipt.ViewModels;

namespace SelneRia.POS.Extensions.EReceipt.Views
{
    /// <summary>
    /// Interaction logic for EReceiptDialog.xaml
    /// </summary>
    public partial class EReceiptDialog : Telerik.Windows.Controls.RadWindow
    {
        private IPOSMainWindow _mainWindow;

        private ServiceProvider serviceProvider = null;

        private eReceiptViewModel Model;

        public EReceiptDialog()
        {
            InitializeComponent();

            
            #region Register Service Provider
            serviceProvider = ServiceProvider.Instance;

            // The main window is looked up only when registered. Otherwise no owner is set below.
            if (this._mainWindow == null && serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                this._mainWindow = (IPOSMainWindow)serviceProvider.GetService(typeof(IPOSMainWindow));
            }
            #endregion

            if (this._mainWindow != null)
            {
                var cc = this._mainWindow as ContentControl;

                // The owner is assigned only after the main window has loaded. Before that the
                // dialog opens without an owner, and CenterOwner has nothing to centre on.
                if (cc.IsLoaded == true)
                {
                    //Since this is always called from the MainWindow, just
                    //bind the view owner directly to the cc
                    this.Owner = cc;
				}
            }

            // A failure to subscribe is logged, not thrown, so the window is still constructed.
            try
            {
                //The control inside the edit window contains the view model once Init sets its
                //Data context on Loaded. Use the Data context to get the viewmodel and set the
                //close  value.
                this.eReceiptControl.DataContextChanged += (object s, DependencyPropertyChangedEventArgs d) =>
                {
                    (d.NewValue as eReceiptViewModel).RequestClose += (object i, object ex) =>
                    {
                        //Close the edit window
                        this.Close();

                    };
                };
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }

            Telerik.Windows.Controls.Navigation.RadWindowInteropHelper.SetAllowTransparency(this, false);
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Init creates the view model that the embedded control binds to, so it has to run before
        /// the commands are used.
        /// </summary>
        private void eReceiptDialogWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.eReceiptControl.Init();
        }


    }
}
