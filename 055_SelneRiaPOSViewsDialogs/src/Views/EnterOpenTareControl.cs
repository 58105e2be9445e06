/*
 * Dialog for entering an open tare amount that keeps keyboard focus on the amount input. Focus is
 * set on init and again on Loaded. Loaded also attaches a PreviewKeyDown handler to the host
 * window, which moves focus back to the remembered control before each key press while the dialog
 * is visible.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(IEnterOpenTareControl))]
    [ExtensionMetadata("EnterOpenTareControl", "EnterOpenTareControl", "SelneRia", "EAE6C10D-0ACE-4583-BDFD-E55EA5887600", 1, 0, 1)]
    public partial class EnterOpenTareControl : BaseRHControl, IEnterOpenTareControl
    {
        public EnterOpenTareControl() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only by FocusOnAmountInput; it stays null until the amount input has been focused
        /// once.
        /// </summary>
        private IInputElement currentlyFocusedControl = null;

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EnterOpenTareViewModel();
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            this.FocusOnAmountInput();
        }

        /// <summary>
        /// Sets logical focus within this focus scope, then element focus, then keyboard focus, and
        /// remembers the target for the key handler.
        /// </summary>
        void FocusOnAmountInput()
        {
            if (this.AmountRadNumericUpDown != null)
            {
                FocusManager.SetFocusedElement(this, AmountRadNumericUpDown);
                AmountRadNumericUpDown.Focus();
                Keyboard.Focus(AmountRadNumericUpDown);
                currentlyFocusedControl = AmountRadNumericUpDown;
            }
        }

        public bool IsUserIndependent
        {
            get;
            set;
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusOnAmountInput();
            // Window.GetWindow finds the hosting window, so the handler sees key presses anywhere
            // in that window.
            Window.GetWindow(this).PreviewKeyDown += _window_PreviewKeyDown;
        }

        private void _window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The IsVisible check keeps a hidden dialog from pulling focus away.
            if (this.IsVisible)
            {
                if (currentlyFocusedControl != null)
                {
                    Keyboard.Focus(currentlyFocusedControl);
                }
            }
        }
    }
}
