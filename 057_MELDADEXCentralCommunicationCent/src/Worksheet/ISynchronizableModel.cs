/*
 * Gives a model a settable GUID identity used for synchronization.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    using System;

    public interface ISynchronizableModel
    {
        Guid SyncGuid { get; set; }
    }
}
