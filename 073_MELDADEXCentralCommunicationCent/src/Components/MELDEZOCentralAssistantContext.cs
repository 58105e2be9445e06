/*
 * Lazily created singleton subclass of MELDEZOAssistantContext that adds no members of its own.
 * The controller initializes this one instance and registers it under both IRMHFlashContext and
 * MELDEZOAssistantContext.
 */
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework;

namespace MELDADEX.Central.Communication.Central.Assistant.Components
{
    public class MELDEZOCentralAssistantContext : MELDEZOAssistantContext
    {
        #region Constants
        /// <summary>
        /// The first access creates the instance, and every later access returns that same object.
        /// </summary>
        public static MELDEZOCentralAssistantContext Instance => instance ?? (instance = new MELDEZOCentralAssistantContext());
        private static MELDEZOCentralAssistantContext instance = null;
        #endregion

        #region Ctor
        /// <summary>
        /// The constructor is public, so calling `new` gives a separate object, not the one
        /// returned by Instance.
        /// </summary>
        public MELDEZOCentralAssistantContext() : base()
        {
        }
        #endregion
    }
}
