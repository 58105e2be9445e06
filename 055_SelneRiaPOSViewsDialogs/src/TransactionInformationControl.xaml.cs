/*
 * Code-behind for the transaction information dialog that traps keyboard focus in its reference
 * number and comment inputs. Adding handlers hooks PreviewKeyDown on the hosting window and
 * PreviewLostKeyboardFocus on this control, then focuses txtRefNumber. The two handlers share
 * currentlyFocusedControl: the focus handler records which input is receiving focus, and the key
 * handler moves keyboard focus back there before each key is routed. OnRemoveEventHandlers
 * detaches both handlers.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ITransactionInformationControl))]
    [ExtensionMetadata("TransactionInformationControl",
        "TransactionInformationControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    public partial class TransactionInformationControl : BaseRHControl, ITransactionInformationControl
    {
        private IInputElement currentlyFocusedControl;

        public TransactionInformationControl() : base()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new TransactionInformationViewModel();
        }
        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();

            // GetWindow returns null while the control is not hosted in a window, and then the key
            // trap is not installed by this call.
            var parentWindow = Window.GetWindow(this);
            if(parentWindow != null)
            {
                //RPO-4022 - Implement a keyboard focus trap for the Reference Number input field
                //Add preview key handlers so that the reference number input field retains focus after hitting a key on a secondary keyboard
                parentWindow.PreviewKeyDown += Window_PreviewKeyDown;
            }

            PreviewLostKeyboardFocus += Dialog_PreviewLostKeyboardFocus;

            // Focus is placed last, after both handlers are attached, so the first key press
            // already has an input to return to.
            FocusOnRefNumberInput();
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();

            // The window is looked up again here, so the -= only detaches the handler if this
            // finds the same window that OnAddEventHandlers used.
            var parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.PreviewKeyDown -= Window_PreviewKeyDown;
            }
            PreviewLostKeyboardFocus -= Dialog_PreviewLostKeyboardFocus;
        }

        private void FocusOnRefNumberInput()
        {
            // Sets the logical focused element for this control, then requests keyboard focus, and
            // records the input as the target for Window_PreviewKeyDown.
            FocusManager.SetFocusedElement(this, (IInputElement)txtRefNumber);
            txtRefNumber.Focus();
            Keyboard.Focus((IInputElement)txtRefNumber);
            currentlyFocusedControl = txtRefNumber;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels before the key reaches its target, so refocusing here makes
            // the key land in the recorded input; while the dialog is hidden, nothing is changed.
            if (IsVisible && currentlyFocusedControl != null)
            {
                Keyboard.Focus(currentlyFocusedControl);
            }
        }

        private void Dialog_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only these two inputs are recorded. If focus moves to any other element, the
            // previous input stays recorded and the next key press pulls focus back to it. Tabbing
            // from txtRefNumber to txtComment records txtComment.
            if (e.NewFocus == txtRefNumber || e.NewFocus == txtComment)
            {
                currentlyFocusedControl = e.NewFocus;
            }
        }
    }
}
