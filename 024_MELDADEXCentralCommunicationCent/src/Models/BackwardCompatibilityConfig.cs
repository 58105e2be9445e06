/*
 * Persisted settings for the extension: one entry per configured store, plus a job processing
 * interval that defaults to 10.
 */
using System.Collections.Generic;
using MELDADEX.Framework.Structural.BaseClasses;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models
{
    public class BackwardCompatibilityConfig : MELDADEXPocoComponent
    {
        public List<StoreConfigModel> StoreConfigs { get; set; } = new();

        public int JobProcessInterval { get; set; } = 10;
    }
}
