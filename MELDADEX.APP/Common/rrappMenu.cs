namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A menu of the application's navigation: its number, title, order and the tab it is on.
    /// </summary>
    public class rrappMenu
    {
        public rrappMenu(int number, string title, int order, int tab)
        {
            Number = number;
            Title = title;
            Order = order;
            Tab = tab;
        }

        public int Number { get; }

        public string Title { get; }

        public int Order { get; }

        public int Tab { get; }
    }
}
