using SelneRia.CustomExtension.Framework.MVVM;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    /// <summary>
    /// The main window's view model. The window's tabs create their own view models; the central
    /// manager's shell view model derives from this one.
    /// </summary>
    public class ShellViewModel : ViewModelBase
    {
        public ShellViewModel(IView view)
            : base(view)
        {
        }
    }
}
