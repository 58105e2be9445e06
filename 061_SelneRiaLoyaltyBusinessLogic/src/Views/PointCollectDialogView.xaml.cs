/*
 * Code-behind for the point-collection dialog view: it builds the XAML content and meets
 * IRHControl and IView. Init and ShowDialog do nothing here, and DialogResult only stores a value.
 * ContentControl returns Content when it is a UIElement, otherwise null.
 */
using System.Windows.Controls;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using IView = SelneRia.CustomExtension.Framework.MVVM.IView;
using System.Windows;

namespace SelneRia.Loyalty.BusinessLogic.Views
{
    public partial class PointCollectDialogView : UserControl, IRHControl, IView
    {
        #region [Construction]

        public PointCollectDialogView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region [Public properties]

        public UIElement ContentControl
        {
            get { return this.Content as UIElement; }
        }

        public object DialogResult { get; set; }

        #endregion

        #region [Methods]

        public void Init(InitRHDialogArgument argument)
        {
        }

        public void ShowDialog()
        {
        }
        #endregion

        #region [IView]

        /// <summary>
        /// Explicit IView member that forwards to the control's own DataContext, so a view model
        /// set through IView is the one the XAML bindings use.
        /// </summary>
        object IView.DataContext { get { return base.DataContext; } set { base.DataContext = value; } }
        #endregion
    }
}
