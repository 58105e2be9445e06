using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SelneRia.POS.Core.Helpers
{
    /// <summary>
    /// The keyboard command provider of the till's grids (sale lines, tenders, serials). It adds
    /// no grid commands: the till routes its own keys (Up, Down, Delete, +) in the views'
    /// PreviewKeyDown handlers, and the grid keeps its default handling of the rest.
    /// </summary>
    public class TransactionKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        public TransactionKeyboardCommandProvider(GridViewDataControl grid) : base(grid)
        {
        }
    }
}
