using System.Collections.Concurrent;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Models;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// What the parts of a running hub share: the other hubs it has shaken hands with.
    /// </summary>
    public interface IRMHFlashContext
    {
        void Initialize(MELDADEXFlashContextInitArgument argument);

        ConcurrentDictionary<Destination, MELDADEXFlashHubStatus> OverseaHubStatuses { get; }

        void GotDisconnectedSignal(Destination destination);
    }
}
