// Stand-in for Telerik UI for WPF: the keyboard command providers of RadGridView.
using System.Collections.Generic;
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Gives the commands that a key runs on a grid.</summary>
    public interface IKeyboardCommandProvider
    {
        IEnumerable<ICommand> ProvideCommandsForKey(Key key);
    }

    /// <summary>Runs no commands of its own, so every key keeps the DataGrid's handling; derived providers add theirs.</summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            Grid = grid;
        }

        protected GridViewDataControl Grid { get; }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            return new List<ICommand>();
        }
    }
}
