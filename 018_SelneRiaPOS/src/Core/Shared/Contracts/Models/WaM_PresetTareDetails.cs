/*
 * Record with its own ID, plus an int PresetTareID and TareConfigID of the same type as
 * WaM_PresetTare.ID and WaM_TareConfig.ID. Its time property is spelled Lastupdated with a
 * lower-case u, unlike LastUpdated in its neighbours.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("WaM_PresetTareDetails", "WaM_PresetTareDetails", "3105FBF3-807E-443E-A600-15C52B1AD41A", true, false, "Model")]
    public interface WaM_PresetTareDetails : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int ID { get; set; }
        int PresetTareID { get; set; }
        int TareConfigID { get; set; }
        DateTime Lastupdated { get; set; }
        #endregion
    }
}
