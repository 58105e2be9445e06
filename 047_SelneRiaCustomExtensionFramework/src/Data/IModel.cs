/*
 * Defines the model state enum and the IModel contract, which combines change notification,
 * IDataErrorInfo validation, cloning and error status.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel;

namespace SelneRia.CustomExtension.Framework.Data
{
    public enum ModelState
    {
        None,
        Inserted,
        Updated,
        Deleted,
        /// <summary>
        /// New and Delete are aliases: New has the value of Inserted (1) and Delete has the value
        /// of Deleted (3), so each pair compares equal.
        /// </summary>
        New = Inserted,
        Delete = Deleted
    }
    public interface IModel : INotifyPropertyChanged, IDataErrorInfo, SelneRia.POS.Core.Shared.BaseClasses.IModel
    {
        #region Propties

        bool HasChanged { get; set; }

        /// <summary>
        /// Inside this namespace, ModelState refers to the enum above, not to the one from the
        /// imported POS enumerations namespace.
        /// </summary>
        ModelState ModelState { get; set; }

        object Key { get; set; }

        #endregion Propties

        #region Methods

        IModel Clone();

        void CloneFrom(IModel source);

        bool HasError();

        void ClearErrorStatus();

        #endregion Methods
    }
}
