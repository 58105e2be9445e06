using System;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Communication.Flash.Components.Services.Extensions
{
    /// <summary>
    /// An extension the assistant shows in its settings: a button (DisplayName, Description) that
    /// opens the extension's view.
    /// </summary>
    public interface IRMHFlashAssistantExtension
    {
        string Name { get; }

        Guid ExtensionGuid { get; }

        string DisplayName { get; }

        string Description { get; }

        void Initialize(MELDADEXFlashExtensionInitArgument argument);

        IView GetView();
    }
}
