/*
 * Selects between standard and matrix modes for the item creation settings form.
 */
namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
  public enum enumMode
  {
    Standard = 0,
    Matrix = 1
  }
}
