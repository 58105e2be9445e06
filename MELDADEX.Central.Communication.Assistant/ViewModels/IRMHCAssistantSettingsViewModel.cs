/*
 * Contract for the settings tab: the extensions offered, the chosen one, and the view that the
 * chosen extension supplies, which callers can only read.
 */
using System.Collections.Generic;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    public interface IRMHCAssistantSettingsViewModel
    {
        List<IRMHFlashAssistantExtension> Extensions { get; set; }

        IRMHFlashAssistantExtension SelectedExtension { get; set; }

        IView ExtensionView { get; }
    }
}
