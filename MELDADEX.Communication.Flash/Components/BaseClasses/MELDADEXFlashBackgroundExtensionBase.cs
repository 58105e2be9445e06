/*
 * Gives background extensions a fixed shape. The host calls Initialize, then ExecuteAsync and
 * FeedbackBoGroupStatus, and each one passes the call to a protected On method that does nothing
 * by default. The init argument is kept whole, and the convenience properties read through it.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Components.BaseClasses
{
    /// <summary>
    /// Base of the background extensions: the host gives it the hub's database, logger, context,
    /// proxy and the extension's own settings, then calls OnExecuteAsync every ProcessInterval
    /// milliseconds (one second unless the extension says otherwise).
    /// </summary>
    public abstract class MELDADEXFlashBackgroundExtensionBase : IRMHFlashBackgroundExtension
    {
        public abstract string Name { get; }

        public abstract Guid ExtensionGuid { get; }

        public virtual int ProcessInterval => 1000;

        public virtual bool UseCustomConfig => false;

        /// <summary>
        /// Null before Initialize, so every property that reads through it gives null until then.
        /// </summary>
        public MELDADEXFlashExtensionInitArgument InitArgument { get; private set; }

        public string ConnectionString => InitArgument?.ConnectionString;

        public IRMHLogger Logger => InitArgument?.Logger;

        public IRMHFlashContext FlashContext => InitArgument?.FlashContext;

        public IRMHFlashHubProxy HubProxy => InitArgument?.HubProxy;

        public MELDADEXFlashExtensionConfiguration ExtensionConfig => InitArgument?.ExtensionConfig;

        public void Initialize(MELDADEXFlashExtensionInitArgument argument)
        {
            // Stored before OnInitialize, so overrides can already use ConnectionString,
            // FlashContext and the other properties.
            InitArgument = argument;
            OnInitialize(argument);
        }

        public Task ExecuteAsync()
        {
            return OnExecuteAsync();
        }

        public void FeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            OnFeedbackBoGroupStatus(package);
        }

        protected virtual void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
        }

        protected virtual Task OnExecuteAsync()
        {
            // The default run does nothing and completes at once.
            return Task.CompletedTask;
        }

        protected virtual void OnFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
        }
    }
}
