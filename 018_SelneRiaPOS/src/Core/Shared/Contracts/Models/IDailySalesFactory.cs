/*
 * Declares daily sales lookups on top of the shared factory operations: by type and type ID with
 * an optional date, today's records, and a batch by record IDs.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using System;
    using MetaData;
    using BaseClasses;
    using Contracts.Factories;
    using Enumerations;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Factory Interface for DailySales
    /// </summary>
                [InterfaceMetadata(
            Name : "IDailySalesFactory",
            DisplayName : "IDailySalesFactory",
            ID : "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Factory")]

    public interface IDailySalesFactory : IFactory<IDailySales>, IReadOnlyFactory<IDailySales>
    {
        /// <summary>
        /// The date defaults to null, so callers may leave it out.
        /// </summary>
        IDailySales GetByTypeAndTypeID(DailySalesType type, int typeId, DateTime? date = null);
        List<IDailySales> GetTodaySales();
        /// <summary>
        /// Takes a list of record IDs and returns a list, so several records come back from one
        /// call.
        /// </summary>
        List<IDailySales> GetByIds(List<int> idList);
    }
}
