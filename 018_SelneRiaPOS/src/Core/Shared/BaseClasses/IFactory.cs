using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// This interface describe the necessary members to all factories in the POS.
    /// Each factory must be a database table reference
    /// </summary>
    public interface IFactory<Tinterface> : IReadOnlyFactory<Tinterface> where Tinterface : IModel
    {
        bool Save(Tinterface model);

        bool Save(IEnumerable<Tinterface> models);

        /// <summary>
        /// The async overloads return a Tuple of bool and string. The sync overloads return only
        /// the bool, so the string in Item2 is available only through async calls.
        /// </summary>
        Task<System.Tuple<bool, string>> SaveAsync(Tinterface model);

        Task<System.Tuple<bool, string>> SaveAsync(IEnumerable<Tinterface> models);

        /// <summary>
        /// This method returns a new instance of the model
        /// </summary>
        /// <returns></returns>
        Tinterface Create();
    }

    /// <summary>
    /// Any factory, whatever model it serves.
    /// </summary>
    public interface IFactory
    {
    }

    /// <summary>
    /// A factory that builds its Tinterface models as Tmodel.
    /// </summary>
    public interface IFactory<Tinterface, Tmodel> : IFactory<Tinterface>
        where Tinterface : IModel
        where Tmodel : Tinterface
    {
    }
}
