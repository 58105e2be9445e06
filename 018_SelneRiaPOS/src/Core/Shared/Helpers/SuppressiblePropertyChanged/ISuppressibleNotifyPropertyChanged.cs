/*
 * Contract for objects whose property-changed notifications can be suppressed, either by a flag or
 * through a returned object.
 */
namespace SelneRia.POS.Core.Shared.Helpers.SuppressiblePropertyChanged
{
    public interface ISuppressibleNotifyPropertyChanged
    {
        bool IsSuppressibleNotifyPropertyChanged { get; set; }

        SuppressibleNotifyPropertyChangedObject SuppressNotifyPropertyChanged();
    }
}
