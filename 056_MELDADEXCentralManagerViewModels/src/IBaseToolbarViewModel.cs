namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The detail screen's toolbar as its controller sees it: groups and icons by key.
    /// </summary>
    public interface IBaseToolbarViewModel
    {
        void SetGroupVisibility(string groupKey, bool isVisible);
        void SetIconVisibility(string iconKey, bool isVisible);
        void SetIconEnable(string iconKey, bool isEnable);
    }
}
