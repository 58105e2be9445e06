using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the registerfactory entity
    /// </summary>
    [InterfaceMetadata("IRegisterFactory", "IRegisterFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface IRegisterFactory : IFactory<IRegister>, IReadOnlyFactory<IRegister>
    {
        /// <summary>
        /// GetByNumber
        /// </summary>
        /// <param name="number">int number</param>
        /// <returns>IRegister</returns>
        IRegister GetByNumber(int number); 
    }
}
