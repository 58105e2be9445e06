namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using System;
    using BaseClasses;
    using System.Collections.Generic;
    using MetaData;
    #endregion

    /// <summary>
    /// Interface ICustomerPolicyFactory
    /// </summary>
            [InterfaceMetadata(
            Name : "ICustomerPolicyFactory",
            DisplayName : "ICustomerPolicyFactory",
            ID : "68C0FC86-0427-4BF0-AFC6-D6AA826C2403",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Factory")]

    public interface ICustomerPolicyFactory : IFactory<ICustomerPolicy>, IReadOnlyFactory<ICustomerPolicy>
    {
        /// <summary>
        /// Gets the list of customer policies.
        /// </summary>
        /// <returns></returns>
        List<Tuple<string, object>> GetListCustomerPolicy();
    }
}
