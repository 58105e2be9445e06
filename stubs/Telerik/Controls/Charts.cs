// Stand-in for Telerik UI for WPF: the charts, as plain controls.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadPieChart : Control
    {
    }

    public class RadCartesianChart : Control
    {
    }
}
