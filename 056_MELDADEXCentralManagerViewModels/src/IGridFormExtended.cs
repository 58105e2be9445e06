namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The list screen's search state and grid events, for controllers that search and sort.
    /// </summary>
    public interface IGridFormExtended
    {
        bool IsSearching { get; }
        void SetIsSearching(bool isSearching);
        void RefreshSort();
        void SuppressGridEvent(string eventName, bool suppress);
    }
}
