/*
 * Settings view model that the controller registers for IRMHCAssistantSettingsViewModel; it only
 * passes the logger to its base.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Central.Communication.Central.Assistant.ViewModels
{
    public class MELDEZOCentralAssistantSettingsViewModel : MELDEZOAssistantSettingsViewModel
    {
        public MELDEZOCentralAssistantSettingsViewModel(IRMHLogger logger) : base(logger)
        {  
            
        }
    }
}
