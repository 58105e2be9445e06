/*
 * Discount entry dialog, exported as IDiscountControl, that creates and keeps its own
 * DiscountViewModel. After both initialisation and setup it moves keyboard focus to the percent
 * input or the amount input, depending on the view model's IsPercent. It also forwards the input's
 * text changes to the view model.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(IDiscountControl))]
    [ExtensionMetadata("DiscountControl", "DiscountControl", "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class DiscountControl : BaseRHControl, IDiscountControl
    {
        /// <summary>
        /// Settable through the interface; nothing in this class reads it.
        /// </summary>
        public bool IsUserIndependent { get; set; }

        /// <summary>
        /// Holds the same instance that is returned to the base, typed so the text handler can call
        /// the view model directly.
        /// </summary>
        private DiscountViewModel _vm;

        public DiscountControl()
        {
            this.InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            this._vm = new DiscountViewModel();
            return this._vm;
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Focus is set after the base call, so the choice of input uses the view model as it
            // stands once base initialisation has run.
            FocusOnInput();
        }

        protected override void SetupControl()
        {
            base.SetupControl();
            // Focus is requested again after setup; FocusOnInput skips any input that is still
            // null.
            FocusOnInput();
        }

        private void FocusOnInput()
        {
            // Percent mode focuses the percent field; every other case focuses the amount field.
            if ((this.ViewModel as DiscountViewModel).IsPercent)
            {
                if (this.PercentDiscountRadMaskedNumericInput != null)
                {
                    // Sets logical focus in this focus scope, element focus and keyboard focus in
                    // turn, so the chosen field both shows focus and receives keystrokes.
                    FocusManager.SetFocusedElement(this, this.PercentDiscountRadMaskedNumericInput);
                    this.PercentDiscountRadMaskedNumericInput.Focus();
                    Keyboard.Focus(this.PercentDiscountRadMaskedNumericInput);
                }
            }

            else
            {
                if (this.AmountDiscountRadMaskedNumericInput != null)
                {
                    this.AmountDiscountRadMaskedNumericInput.Focus();
                    FocusManager.SetFocusedElement(this, this.AmountDiscountRadMaskedNumericInput);
                    this.AmountDiscountRadMaskedNumericInput.Focus();
                    Keyboard.Focus(this.AmountDiscountRadMaskedNumericInput);
                }
            }
        }

        private void Input_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes that arrive before the view model is created are ignored.
            if (this._vm != null)
            {
                var tb = sender as TextBox;
                this._vm.OnInputTextChanged(tb.Text);
            }
        }
    }
}
