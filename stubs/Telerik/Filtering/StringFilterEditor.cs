// Stand-in for Telerik UI for WPF: the text editor of a grid column's filter.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Filtering.Editors
{
    public class StringFilterEditor : TextBox
    {
    }
}
