using System;

namespace SelneRia.POS.Core.Shared.Helpers.SuppressiblePropertyChanged
{
    /// <summary>
    /// Sets IsSuppressibleNotifyPropertyChanged on the model for the life of the object, as
    /// DeferObject does for IsInDeferValidation.
    /// </summary>
    public class SuppressibleNotifyPropertyChangedObject : IDisposable
    {
        readonly ISuppressibleNotifyPropertyChanged model;

        public SuppressibleNotifyPropertyChangedObject(ISuppressibleNotifyPropertyChanged model)
        {
            this.model = model;
            model.IsSuppressibleNotifyPropertyChanged = true;
        }

        public void Dispose()
        {
            model.IsSuppressibleNotifyPropertyChanged = false;
        }
    }
}
