/*
 * Declares a state entry with change notification: a state name paired with the code of the
 * country it belongs to.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the state entity
    /// </summary>
    public interface IState : IModel, INotifyPropertyChanged
    {
        #region Properties
        string CountryCode { get; set; }
        string StateName { get; set; }
        #endregion Properties
    }

}
