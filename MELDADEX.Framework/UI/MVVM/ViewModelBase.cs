using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MELDADEX.Framework.UI.MVVM
{
    /// <summary>
    /// Base of the view models: tells bindings of each property that SetProperty changes, and has
    /// the name a screen shows for it.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name shown for the view model (a tab header, a button); the type name unless a view
        /// model says otherwise.
        /// </summary>
        public virtual string DisplayName => GetType().Name;

        /// <summary>
        /// Sets the field and tells of the change; does nothing when the value is the same.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
