/*
 * A view model raises property changes and exposes the view it drives through View.
 */
using System.ComponentModel;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public interface IViewModel : INotifyPropertyChanged
    {
        IView View { get; }
    }
}
