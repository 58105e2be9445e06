using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Models.DTOPackages;

namespace MELDADEX.Communication.Flash.Components.Services.Extensions
{
    /// <summary>
    /// An extension the hub runs in the background: ExecuteAsync every ProcessInterval
    /// milliseconds, and FeedbackBoGroupStatus when another hub reports on a group of business
    /// objects whose feedback path names the extension.
    /// </summary>
    public interface IRMHFlashBackgroundExtension
    {
        string Name { get; }

        Guid ExtensionGuid { get; }

        int ProcessInterval { get; }

        bool UseCustomConfig { get; }

        void Initialize(MELDADEXFlashExtensionInitArgument argument);

        Task ExecuteAsync();

        void FeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package);
    }
}
