/*
 * Record of a preset tare: int BaseType and BaseID, an AllowOpenTare flag, an int Rounding and a
 * LastUpdated time. WaM_PresetTareDetails holds an int PresetTareID of the same type as this ID.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("WaM_PresetTare", "PresetTare", "31223A92-0DBF-45E0-857A-8E849174B444", true, false, "Model")]
    public interface WaM_PresetTare : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int ID { get; set; }
        int BaseType { get; set; }
        int BaseID { get; set; }
        bool AllowOpenTare { get; set; }
        int Rounding { get; set; }

        DateTime LastUpdated { get; set; }

        #endregion
    }
}
