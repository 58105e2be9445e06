/*
 * Describes one daily sales total for a store and date, tagged both by a DailySalesType value and
 * by a numeric type ID.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using BaseClasses;
    using Enumerations;
    using MetaData;

    /// <summary>
    /// Model Interface for DailySales
    /// </summary>
    [InterfaceMetadata(
            Name : "IDailySales",
            DisplayName : "IDailySales",
            ID : "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
    
    public interface IDailySales : IModel
    {
        int ID { get; set; }

        DateTime Date { get; set; }

        int TypeID { get; set; }

        decimal Total { get; set; }

        int StoreID { get; set; }

        /// <summary>
        /// Kept alongside the integer TypeID; the factory's GetByTypeAndTypeID looks records up by
        /// both.
        /// </summary>
        DailySalesType Type { get; set; }
    }
}
