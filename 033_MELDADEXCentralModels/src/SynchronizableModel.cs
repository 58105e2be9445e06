using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models {
  /// <summary>
  /// SyncGuid is virtual so derived models can override it.
  /// </summary>
  public abstract class SynchronizableModel : NotifyPropertyChangedBase {
    public virtual Guid SyncGuid { get; set; }
  }
}
