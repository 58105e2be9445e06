/*
 * Shows an account record. Its only logic closes the account group combo box's drop-down whenever
 * either of two grids changes its selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.ComponentModel.DataAnnotations;
using ARAddin.ViewModels;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Contracts.Views;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for AccountRecordControl.xaml
    /// </summary>
    public partial class AccountRecordControl : UserControl
    {        
        #region Constructors
        public AccountRecordControl()
        {
            InitializeComponent();
        }
        #endregion Constructors
        #region Events

        private void RadGridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Closing the drop-down after a row is picked keeps the group list from staying open
            // over a changed selection.
            cmbAccGrp.IsDropDownOpen = false;
        }

        private void grdAccMgr_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Same action as the handler above, so both grids behave alike.
            cmbAccGrp.IsDropDownOpen = false;
        }

        private void RadGridView_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        #endregion Events


    }



}
