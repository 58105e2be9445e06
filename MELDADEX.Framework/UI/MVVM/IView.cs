namespace MELDADEX.Framework.UI.MVVM
{
    /// <summary>
    /// A view (a WPF element): the view model it shows is its DataContext.
    /// </summary>
    public interface IView
    {
        object DataContext { get; set; }
    }
}
