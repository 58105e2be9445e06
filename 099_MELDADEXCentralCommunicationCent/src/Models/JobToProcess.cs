namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;

using System;

/// <summary>
/// One row of CentralHolderUpstream. The property names match the columns the query selects.
/// </summary>
internal class JobToProcess
{
    public Guid SyncGuid { get; set; }

    public string Job { get; set; }

    public int StoreId { get; set; }

    /// <summary>
    /// Gets or sets the date.
    /// </summary>
    public DateTime? Date { get; internal set; }
}
