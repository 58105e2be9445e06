/*
 * Declares a cacheable taskpad record with ID, name, layout number and HQID; IsRegisterDefault and
 * IsCustomButton are get-only, so callers cannot set them through this contract.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the TaskPad entity
    /// </summary>
    public interface ITaskPad : ICacheableModel, IModel, INotifyPropertyChanged
    {
        int ID { get; set; }
        string TaskpadName { get; set; }
        int Layout { get; set; }
        int HQID { get; set; }
        bool IsRegisterDefault { get; }
        bool IsCustomButton { get; }
    }
}
