using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// This interface describe the necessary members to all factories in the POS.
    /// Each factory must be a database table reference
    /// </summary>
    public interface IReadOnlyFactory<Tinterface> where Tinterface : IModel
    {
        IEnumerable<Tinterface> GetAll();

        /// <summary>
        /// id is typed object, so a key of the wrong type compiles and only fails at run time.
        /// </summary>
        Tinterface GetByID(object id);
    }
}
