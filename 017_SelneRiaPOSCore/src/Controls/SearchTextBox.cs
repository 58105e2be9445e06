using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// The search box of the look-up dialogs (PART_SearchTextBox): the text the look-up filters on.
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
