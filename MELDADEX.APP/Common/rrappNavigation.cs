using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The application's navigation as its config file lays it out: the menus, and the order
    /// and tab of the navigation itself.
    /// </summary>
    public class rrappNavigation
    {
        public rrappNavigation(List<rrappMenu> menus, int order, int tab)
        {
            Menus = menus;
            Order = order;
            Tab = tab;
        }

        public List<rrappMenu> Menus { get; }

        public int Order { get; }

        public int Tab { get; }
    }
}
