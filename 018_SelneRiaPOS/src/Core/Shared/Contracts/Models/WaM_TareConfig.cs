/*
 * Tare setting with Weight and Percent as nullable doubles, so either can be absent. It also has a
 * Label, a get-only formatted TareWeight string and a settable ITransactionItem link.
 * ITransactionItem itself exposes TareWeightCalculated and IsTared.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("WaM_TareConfig", "WaM_TareConfig", "FFB057B5-23D7-486A-A697-5C68480D1499", true, false, "Model")]
    public interface WaM_TareConfig : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int ID { get; set; }
        double? Weight { get; set; }
        double? Percent { get; set; }
        string Label { get; set; }
        string TareWeight { get; } //Custom Format Weight Amount and Unit
        ITransactionItem Item { get; set; }
        DateTime LastUpdated {get;set;}

        #endregion
    }
}
