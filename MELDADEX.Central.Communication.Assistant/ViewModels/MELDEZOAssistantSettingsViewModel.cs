/*
 * Keeps the settings tab's chosen extension and the view shown for it in step: setting
 * SelectedExtension asks that extension for its view and publishes the result through
 * ExtensionView. The extension list is whatever the owner assigns; this class never fills it.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    /// <summary>
    /// The settings tab: one button for each assistant extension; choosing one shows its view.
    /// </summary>
    public class MELDEZOAssistantSettingsViewModel : ViewModelBase, IRMHCAssistantSettingsViewModel
    {
        private readonly IRMHLogger logger;
        private List<IRMHFlashAssistantExtension> extensions;
        private IRMHFlashAssistantExtension selectedExtension;
        private IView extensionView;

        public MELDEZOAssistantSettingsViewModel(IRMHLogger logger)
        {
            this.logger = logger;
        }

        public List<IRMHFlashAssistantExtension> Extensions { get => extensions; set => SetProperty(ref extensions, value); }

        public IRMHFlashAssistantExtension SelectedExtension
        {
            get => selectedExtension;
            set
            {
                // The view is fetched only when the selection really changes, so picking the same
                // extension again doesn't rebuild its view; a null selection clears the view.
                if (SetProperty(ref selectedExtension, value))
                {
                    try
                    {
                        ExtensionView = value?.GetView();
                    }
                    catch (Exception ex)
                    {
                        // A failing extension is logged and leaves an empty panel, so the
                        // exception does not escape the property setter.
                        logger.Error(ex);
                        ExtensionView = null;
                    }
                }
            }
        }

        public IView ExtensionView { get => extensionView; private set => SetProperty(ref extensionView, value); }
    }
}
