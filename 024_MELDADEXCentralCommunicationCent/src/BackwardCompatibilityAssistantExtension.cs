using System;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.ViewModels;
using System.Composition;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Views;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility
{
    /// <summary>
    /// Exported through System.Composition so the host can discover this class as an assistant
    /// extension.
    /// </summary>
    [Export(typeof(IRMHFlashAssistantExtension))]
    public class BackwardCompatibilityAssistantExtension : MELDADEXFlashAssistantExtensionBase
    {
        /// <summary>
        /// Gets the display name of the extension. This name will be shown in the user interface. Return empty to keep it out from user interface.
        /// </summary>
        /// <value>
        /// The name of the DisplayName of usr visible element.
        /// </value>
        public override string DisplayName => "MELDADEX Flash Backward Compatibility Extension";

        public override string Description => "Use this button to configure the backward compatibile stores";

        /// <summary>
        /// Gets the name of the extension.
        /// </summary>
        /// <returns>
        /// The name of the extension.
        /// </returns>
        public override string Name
        {
            get
            {
                return "BackwardCompatibility";
            }
        }

        /// <summary>
        /// Gets the setting view model.
        /// </summary>
        /// <value>
        /// The setting view model.
        /// </value>
        public SettingViewModel SettingViewModel { get; private set; }

        /// <summary>
        /// A new Guid is built on every access, but always from the same literal, so the value
        /// never changes.
        /// </summary>
        public override Guid ExtensionGuid => new("{7d844591-1853-4C2D-9F12-459D74E5B3B5}");

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        /// <param name="argument">The argument.</param>
        protected override void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
            base.OnInitialize(argument);
            // The view model takes these values once, here; if the extension's properties are
            // later given new values, it keeps the old ones.
            this.SettingViewModel = new SettingViewModel()
            {
                ConnectionString = this.ConnectionString,
                HubConfig = this.FlashContext.Config,
                ExtensionConfig = this.ExtensionConfig,
                FlashContext = this.FlashContext
            };
        }

        /// <summary>
        /// Called when [GetView].
        /// </summary>
        protected override IView OnGetView()
        {
            // Each call makes a new view bound to the view model from OnInitialize, so this must
            // not run before initialization, when SettingViewModel is still null.
            SettingView view = new()
            {
                DataContext = SettingViewModel
            };
            // Runs on every view request, so the store list is rebuilt and saved each time the
            // screen opens.
            SettingViewModel.ReloadConfig();
            return view;
        }
    }
}
