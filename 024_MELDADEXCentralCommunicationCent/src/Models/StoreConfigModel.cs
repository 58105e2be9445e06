/*
 * Per-store settings entry. Only the store ID, name and upgraded flag are written to JSON, while
 * the vault config and flash version are filled in at load time.
 */
using System.Text.Json.Serialization;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework.Structural.BaseClasses;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models
{
    public class StoreConfigModel : MELDADEXPocoComponent
    {
        public int StoreId { get; set; }

        public string StoreName { get; set; }

        public bool Upgraded { get; set; }

        [JsonIgnore]
        public MELDADEXFlashVaultConfig VaultConfig { get; set; }

        [JsonIgnore]
        public string FlashVersion { get; set; }
    }
}
