/*
 * Marks view models as INotifyPropertyChanged sources while adding no members of their own.
 */
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IViewModel : INotifyPropertyChanged
    {
    }
}
