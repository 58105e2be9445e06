/*
 * Base class that raises PropertyChanged for a named property; the null-conditional call skips
 * raising it when no handler is attached.
 */
using System.ComponentModel;

namespace MELDADEX.Central.Models {
  public abstract class NotifyPropertyChangedBase {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void NotifyPropertyChanged(string propertyName) {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
