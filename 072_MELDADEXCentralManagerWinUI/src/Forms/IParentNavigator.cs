/*
 * Lets a card form ask its parent to carry out an integer-coded navigation action.
 */
namespace MELDADEX.Central.Manager.WinUI.Forms
{
  public interface IParentNavigator
  {
    void Navigate(int action, frmBaseCard cardForm);
  }
}
