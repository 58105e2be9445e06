using System.Collections.Generic;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ReasonCodeFactory entity
    /// </summary>
    [InterfaceMetadata("IReasonCodeFactory", "IReasonCodeFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface IReasonCodeFactory : ICacheableFactory<IReasonCode>, IFactory<IReasonCode>, IReadOnlyFactory<IReasonCode>, ICacheableFactory, IFactory
    {
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType CustomerDiscount
        ///</summary>
        IEnumerable<IReasonCode> GetCustomerDiscountReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType Return
        ///</summary>
        IEnumerable<IReasonCode> GetReturnReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType InventoryManualAdjustment
        ///</summary>
        IEnumerable<IReasonCode> GetInventoryManualAdjustmentReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType InventoryTransferFromMainToOffline
        ///</summary>
        IEnumerable<IReasonCode> GetInventoryTransferFromMainToOfflineReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType NoSale
        ///</summary>
        IEnumerable<IReasonCode> GetNoSaleReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType TaxChange
        ///</summary>
        IEnumerable<IReasonCode> GetTaxChangeReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType AccountAdjustment
        ///</summary>
        IEnumerable<IReasonCode> GetAccountAdjustmentReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType Drop
        ///</summary>
        IEnumerable<IReasonCode> GetDropReasonCodes();
        ///<summary>
        ///This method returns ReasonCode collection with ReasonCodeType Payout
        ///</summary>
        IEnumerable<IReasonCode> GetPayoutReasonCodes();

        /// <summary>
        /// Get ReasonCode by its code and type
        /// </summary>
        /// <param name="reasonCode">ReasonCode</param>
        /// <param name="type">ReasonCode type</param>
        /// <returns></returns>
        IReasonCode GetByCode(string reasonCode, ReasonCodeType type);

        /// <summary>
        /// Get ReasonCode by its code
        /// </summary>
        /// <param name="reasonCode">ReasonCode</param>
        /// <returns></returns>
        IReasonCode GetByCode(string reasonCode);

        /// <summary>
        /// Gets a collection of ReasonCode by its reasoncode type.
        /// </summary>
        /// <param name="reasonCodeType">The reasoncode type.</param>
        /// <returns></returns>
        IEnumerable<IReasonCode> GetCollectionByReasonCodeType(ReasonCodeType reasonCodeType);

        /// <summary>
        /// Gets a collection of ReasonCode by its reasoncode type, code and description.
        /// </summary>
        /// <param name="searchCriteria">Search criteria for reason code </param>
        /// <param name="type">The reasoncode type.</param>
        /// <returns></returns>
        IEnumerable<IReasonCode> GetCollectionByReasonCodeTypeCodeAndDescription(string searchCriteria, ReasonCodeType type);
    }
}
