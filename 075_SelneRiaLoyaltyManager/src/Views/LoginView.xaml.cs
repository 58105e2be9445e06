/*
 * Login dialog code-behind that handles keyboard flow and passes input to its LoginViewModel data
 * context. Enter in the user-name box moves to the password box, and Enter in the password box
 * runs LoginCommand. Each password change is copied into the view model, and closing is handed to
 * PreviewClosed. Every handler casts DataContext to LoginViewModel, so the dialog needs that type
 * as its data context. On load, focus goes to the user-name box.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Manager.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
  /// <summary>
  /// Interaction logic for LoginView.xaml
  /// </summary>
  public partial class LoginView : Telerik.Windows.Controls.RadWindow, IDialogView, IView
  {
    private IInputElement currentlyFocusedControl;

    public LoginView()
    {
      InitializeComponent();
    }

    private void UserNameTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        this.txtNormalLoginPassword.Focus();
        // Marking Enter handled stops it from reaching other handlers after focus moves.
        e.Handled = true;
      }
    }

    private void PasswordTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      // Shift+Enter keeps focus in the password box and is swallowed, so it does not log in.
      if ( Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Return )
      {
        this.txtNormalLoginPassword.Focus();
        e.Handled = true;
        return;
      }

      if (e.Key == Key.Return)
      {
        (this.DataContext as LoginViewModel).LoginCommand.Execute(null);
        e.Handled = true;
      }
    }

    /// <summary>
    /// A PasswordBox's password cannot be bound, so it is handed to the view model as it is typed.
    /// </summary>
    private void PasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
      (this.DataContext as LoginViewModel).Password = this.txtNormalLoginPassword.Password;
    }

    private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
    {
      (this.DataContext as LoginViewModel).PreviewClosed();
    }

    private void RadWindow_Loaded(object sender, RoutedEventArgs e)
    {
      FocusOnUserNameInput();
    }

    public void FocusOnUserNameInput()
    {
      if (this.txtNormalLoginUserID != null)
      {
        // Focus is set logically through FocusManager and also through the keyboard, so the
        // user-name box gets the caret when the window opens.
        this.Focus();
        FocusManager.SetFocusedElement(this, txtNormalLoginUserID);
        this.txtNormalLoginUserID.Focus();
        Keyboard.Focus(this.txtNormalLoginUserID);
        this.currentlyFocusedControl = this.txtNormalLoginUserID;
      }
    }
  }
}
