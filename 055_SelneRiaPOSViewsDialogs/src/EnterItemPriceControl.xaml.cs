/*
 * Dialog view for price entry that puts keyboard focus on the txtPrice box when the dialog is
 * initialised. While the control is visible, each key press anywhere in its window first puts
 * keyboard focus back on that box. The window-level key handler is attached and detached through
 * the base class's add and remove hooks, so it lives only as long as those hooks keep it.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for EnterItemPriceControl.xaml
    /// </summary>
    [Export(typeof(IEnterItemPriceControl))]
    [ExtensionMetadata(nameof(EnterItemPriceControl), "EnterItemPriceControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class EnterItemPriceControl : BaseRHControl, IEnterItemPriceControl
    {
        /// <summary>
        /// Only FocusOnPriceInput sets this, so it is either null or txtPrice.
        /// </summary>
        private IInputElement currentlyFocusedControl;

        public EnterItemPriceControl()
        {
            this.InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EnterItemPriceViewModel();
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            this.FocusOnPriceInput();
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            // Window.GetWindow returns null while the control is not yet hosted in a window; in
            // that case no handler is attached and focus is never pulled back.
            var currentWindow = Window.GetWindow(this);
            if (currentWindow != null)
            {
                currentWindow.PreviewKeyDown += this.Window_PreviewKeyDown;
            }
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            var currentWindow = Window.GetWindow(this);
            if (currentWindow != null)
            {
                currentWindow.PreviewKeyDown -= this.Window_PreviewKeyDown;
            }
        }

        private void FocusOnPriceInput()
        {
            if (this.txtPrice != null)
            {
                // Logical focus within this control and keyboard focus are both set, so the text
                // box is the focused element by either measure.
                FocusManager.SetFocusedElement(this, this.txtPrice);
                this.txtPrice.Focus();
                Keyboard.Focus(this.txtPrice);
                this.currentlyFocusedControl = this.txtPrice;
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels down from the window, so this runs before the key reaches its
        /// target. Focus is restored only while the dialog is visible and a focus target has been
        /// recorded.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsVisible && this.currentlyFocusedControl != null)
            {
                Keyboard.Focus(this.currentlyFocusedControl);
            }
        }
    }
}
