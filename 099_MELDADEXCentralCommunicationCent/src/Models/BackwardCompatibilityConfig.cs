/*
 * Holds the extension's settings: the per-store entries and the run interval in seconds.
 */
namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;

using MELDADEX.Framework.Structural.BaseClasses;
using System.Collections.Generic;

public class BackwardCompatibilityConfig : MELDADEXPocoComponent
{
    public List<StoreConfigModel> StoreConfigs { get; set; } = new();

    public int JobProcessInterval { get; set; } = 10; // Seconds
}
