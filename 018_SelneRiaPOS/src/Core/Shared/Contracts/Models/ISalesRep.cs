using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ISalesRep entity
    /// </summary>
    [InterfaceMetadata("ISalesRep", "ISalesRep", "67c6517c-ed32-467b-b9b5-c73aa3a80e91", true, false, "Model")]
    public interface ISalesRep : ICacheableModel, IModel, INotifyPropertyChanged
    {
        /// <summary>
        /// HQID and StoreID are separate ints beside ID, so do not assume any of them match.
        /// </summary>
        int HQID { get; set; }
        DateTime LastUpdated { get; set; }
        /// <summary>
        ///SalesRep property Number
        /// </summary>
        string Number { get; set; }
        int StoreID { get; set; }

        /// <summary>
        ///SalesRep property ID
        /// </summary>
        int ID { get; set; }
        /// <summary>
        ///SalesRep property Name
        /// </summary>
        string Name { get; set; }
        /// <summary>
        ///SalesRep property PercentOfSale
        /// </summary>
        float PercentOfSale { get; set; }
        /// <summary>
        ///SalesRep property PercentOfProfit
        /// </summary>
        float PercentOfProfit { get; set; }
        /// <summary>
        ///SalesRep property FixedRate
        /// </summary>
        decimal FixedRate { get; set; }
        /// <summary>
        /// These contact strings have no format rule here, and either may be empty.
        /// </summary>
        string EmailAddress { get; set; }
        string Telephone { get; set; }
    }
}
