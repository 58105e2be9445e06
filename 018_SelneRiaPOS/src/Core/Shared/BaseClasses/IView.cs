/*
 * A view that exposes a settable DataContext, as WPF elements do.
 */
namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
