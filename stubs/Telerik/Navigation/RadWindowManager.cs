// Stand-in for Telerik UI for WPF: RadWindowManager, the list of open stand-in windows.
using System.Collections.Generic;

namespace Telerik.Windows.Controls
{
    public class RadWindowManager
    {
        private readonly List<WindowBase> windows = new List<WindowBase>();

        public static RadWindowManager Current { get; } = new RadWindowManager();

        /// <summary>The open windows, in the order they were opened.</summary>
        public IList<WindowBase> GetWindows()
        {
            return windows.ToArray();
        }

        internal void Add(WindowBase window)
        {
            if (!windows.Contains(window))
            {
                windows.Add(window);
            }
        }

        internal void Remove(WindowBase window)
        {
            windows.Remove(window);
        }
    }
}
