/*
 * One store's entry; Upgraded chooses the copy direction, and the fields marked with
 * System.Text.Json's JsonIgnore are left out by that serializer.
 */
namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;

using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework.Structural.BaseClasses;
using System.Text.Json.Serialization;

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
