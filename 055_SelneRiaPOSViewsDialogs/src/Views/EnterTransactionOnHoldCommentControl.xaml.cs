/*
 * Dialog view that keeps keyboard focus on the txtComment text box. SetupControl gives the box
 * focus and records it in currentlyFocusedControl, then hooks the host window's PreviewKeyDown and
 * this control's PreviewLostKeyboardFocus. Each key press while the control is visible pushes
 * focus back to the recorded element. TeardownControl detaches both handlers.
 */
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for EnterTransactionOnHoldCommentControl.xaml
    /// </summary>
    public partial class EnterTransactionOnHoldCommentControl : BaseRHControl, IEnterTransactionOnHoldCommentControl
    {
        /// <summary>
        /// The element that focus is restored to on key presses; it stays null until
        /// FocusOnCommentInput finds txtComment.
        /// </summary>
        private IInputElement currentlyFocusedControl;
        
        public EnterTransactionOnHoldCommentControl()
        {
            InitializeComponent();
        }
       
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EnterTransactionOnHoldCommentViewModel();
        }

        protected override void SetupControl()
        {
            base.SetupControl();

            // Focus is set before the handlers are attached, so the first key press already has
            // txtComment to restore.
            FocusOnCommentInput();

            // Monitor keyboard focus events so we can recover from lost focus
            Window.GetWindow(this).PreviewKeyDown += _window_PreviewKeyDown;
            PreviewLostKeyboardFocus += Dialog_PreviewLostKeyboardFocus;
        }

        protected override void TeardownControl()
        {
            base.TeardownControl();

            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.PreviewKeyDown -= _window_PreviewKeyDown;
                PreviewLostKeyboardFocus -= Dialog_PreviewLostKeyboardFocus;
            }
        }
        
        private void FocusOnCommentInput()
        {
            if (this.txtComment != null)
            {
                FocusManager.SetFocusedElement(this, this.txtComment);
                this.txtComment.Focus();
                Keyboard.Focus(this.txtComment);
                currentlyFocusedControl = this.txtComment;
            }
        }

        private void _window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsVisible && (currentlyFocusedControl != null))
            {
                // Restores focus on every key press while the control is visible, so typing
                // returns to the comment box after focus has wandered; the IsVisible check keeps a
                // hidden dialog from taking focus.
                Keyboard.Focus(currentlyFocusedControl);
            }
        }

        private void Dialog_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

            // Only a move to txtComment updates the remembered element; focus moving anywhere else
            // leaves it unchanged, so the next key press pulls focus back.
            if ((e.NewFocus == this.txtComment ) ||
                (e.NewFocus == this.txtComment))
            {
                currentlyFocusedControl = e.NewFocus;
                return;
            }
        }
    }
}
