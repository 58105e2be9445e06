/*
 * Dialog view implementing ILotMatrixSelectionControl that loads its XAML layout and supplies a
 * LotMatrixSelectionViewModel via OnCreateViewModel. Its OnInit override adds nothing beyond the
 * base call.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for LotMatrixSelectionControl.xaml
    /// </summary>
    public partial class LotMatrixSelectionControl : BaseRHControl, ILotMatrixSelectionControl
    {
        #region Fields
        private IItemClass _matrixItemClass = null;
        private LotMatrixSelectionViewModel _lotMatrixSelectionViewModel = null;
        #endregion Fields

        #region Constructors
        public LotMatrixSelectionControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Does no more than call the base implementation; that call must stay so the base
        /// initialisation still receives the argument.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            
        }
        /// <summary>
        /// A fresh view model is built on every call.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new LotMatrixSelectionViewModel();
        }
        #endregion Methods
    }
}
