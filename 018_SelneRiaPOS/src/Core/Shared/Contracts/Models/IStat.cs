using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the stat entity
    /// </summary>
    public interface IStat : IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///stat property Hour
        /// </summary>
        DateTime Hour { get; set; }
        /// <summary>
        /// Hour above is a DateTime, unlike the int Hour on IReportHour, so convert when combining
        /// the two.
        /// </summary>
        string Label { get; set; }
        decimal Value { get; set; }
        /// <summary>
        ///stat property ID
        /// </summary>
        int ID { get; set; }
        string Name { get; set; }
    }
}
