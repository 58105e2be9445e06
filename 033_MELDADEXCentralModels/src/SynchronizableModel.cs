using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models {
  /// <summary>
  /// SyncGuid is virtual so derived models can override it.
  /// </summary>
  public abstract class SynchronizableModel : NotifyPropertyChangedBase {
    public virtual Guid SyncGuid { get; set; }
    /// <summary>A row removed on a screen but kept (hidden) until the screen saves.</summary>
    public bool IsDeleted { get; set; }
  }
}
