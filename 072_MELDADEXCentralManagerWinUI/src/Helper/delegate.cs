/*
 * Delegate types for a parameterless grid view callback and for reading a list layout by integer
 * index.
 */
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
  public delegate void GridViewHandler();
  public delegate rrListLayout GridLayoutReader(int index);
}
