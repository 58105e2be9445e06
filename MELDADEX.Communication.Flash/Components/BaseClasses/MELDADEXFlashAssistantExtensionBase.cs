using System;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Communication.Flash.Components.BaseClasses
{
    /// <summary>
    /// Base of the assistant extensions: the assistant gives it the hub's database, logger,
    /// context and the extension's own settings, and asks it for its view when the user opens it.
    /// </summary>
    public abstract class MELDADEXFlashAssistantExtensionBase : IRMHFlashAssistantExtension
    {
        public abstract string Name { get; }

        public abstract Guid ExtensionGuid { get; }

        public virtual string DisplayName => Name;

        public virtual string Description => string.Empty;

        public MELDADEXFlashExtensionInitArgument InitArgument { get; private set; }

        public string ConnectionString => InitArgument?.ConnectionString;

        public IRMHLogger Logger => InitArgument?.Logger;

        public IRMHFlashContext FlashContext => InitArgument?.FlashContext;

        public MELDADEXFlashExtensionConfiguration ExtensionConfig => InitArgument?.ExtensionConfig;

        public void Initialize(MELDADEXFlashExtensionInitArgument argument)
        {
            InitArgument = argument;
            OnInitialize(argument);
        }

        public IView GetView()
        {
            return OnGetView();
        }

        protected virtual void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
        }

        protected abstract IView OnGetView();
    }
}
