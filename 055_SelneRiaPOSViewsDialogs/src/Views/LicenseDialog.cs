/*
 * License dialog that is set up as an OK-or-abort dialog. It stops Alt+F4 from closing it and
 * moves focus to a default button. Focus is placed on load and again whenever ActiveLicenseGrid
 * becomes visible. The activate button is chosen while it is visible, otherwise the cancel button.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(ILicenseDialogView))]
    [ExtensionMetadata("LicenseDialog", "LicenseDialog", "SelneRia", "0de58dff-948c-43b6-88c2-d0690666391a", 1, 0, 1)]
    public partial class LicenseDialog : BaseRHControl, ILicenseDialogView
    {
        public LicenseDialog()
            : base()
        {
            this.InitializeComponent();
            // Loaded is wired once in the constructor, outside the add/remove handler pair, so it
            // stays attached for the control's lifetime.
            this.Loaded += LicenseDialog_Loaded;
            
        }

        private void LicenseDialog_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusOnDefaultButton();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new LicenseDialogViewModel();
        }

        protected override void OnInit(Core.Shared.Contracts.Arguments.InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // This is assigned after base.OnInit so it replaces whatever dialog type the base set.
            this.dialogType = DialogTypeEnum.OkOrAbortDialog;
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();

            this.ActiveLicenseGrid.IsVisibleChanged += Grid_IsVisibleChanged;
            this.PreviewKeyDown += LicenseDialog_PreviewKeyDown;
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();

            this.ActiveLicenseGrid.IsVisibleChanged -= Grid_IsVisibleChanged;
            this.PreviewKeyDown -= LicenseDialog_PreviewKeyDown;
        }
       
        /// <summary>
        /// Suppresses closing the dialog with Alt+F4
        /// </summary>
        private void LicenseDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt is read from the keyboard state because WPF reports Alt combinations as
            // Key.System with the real key in SystemKey, so e.Key alone would not show F4.
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                if (Keyboard.IsKeyDown(Key.F4))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Focuses the activate button when it is visible, otherwise the cancel button
        /// </summary>
        private void FocusOnDefaultButton()
        {
            Button OKButton = btnActive.IsVisible ? btnActive : btnCancel;

            if (OKButton != null)
            {
                // The dialog itself is focused first so the focus calls below apply within it.
                this.Focus();
                FocusManager.SetFocusedElement(this, OKButton);
                OKButton.Focus();
                Keyboard.Focus(OKButton);
            }
        }

        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible triggers refocusing; hiding the grid does nothing.
            if ((bool)e.NewValue)
            {
                FocusOnDefaultButton();
            }
        }
    }
}
