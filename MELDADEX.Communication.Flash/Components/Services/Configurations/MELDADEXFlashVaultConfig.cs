using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    /// <summary>
    /// The vault a hub keeps for one destination (a store, or central).
    /// </summary>
    public class MELDADEXFlashVaultConfig
    {
        public Destination Destination { get; set; }
    }
}
