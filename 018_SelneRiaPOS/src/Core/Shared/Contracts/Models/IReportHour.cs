using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ReportHour entity
    /// </summary>
    [InterfaceMetadata("IReportHour", "IReportHour", "1E12075F-4CF8-4EA5-B32A-A143549DB9D1", true, false, "Model")]
    public interface IReportHour : IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///ReportHour property Hour
        /// </summary>
        int Hour { get; set; }
        /// <summary>
        ///ReportHour property Sales
        /// </summary>
        decimal Sales { get; set; }
        /// <summary>
        ///ReportHour property TransactionCount
        /// </summary>
        int TransactionCount { get; set; }
    }
}
