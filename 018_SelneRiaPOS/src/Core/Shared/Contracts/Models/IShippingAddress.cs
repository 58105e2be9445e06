using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the shipping address entity
    /// </summary>
    [InterfaceMetadata("IShippingAddress", "IShippingAddress", "18329344-c903-40c4-9e93-0a15c3d01752", true, false, "Model")]
    public interface IShippingAddress : IModel, INotifyPropertyChanged
    {
        string Address { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string Company { get; set; }
        string Country { get; set; }
        /// <summary>
        ///ShippingAddress property CustomerID
        /// </summary>
        int CustomerID { get; set; }
        /// <summary>
        ///ShippingAddress property HQID
        /// </summary>
        int HQID { get; set; }
        /// <summary>
        ///ShippingAddress property LastUpdated
        /// </summary>
        DateTime LastUpdated { get; set; }
        /// <summary>
        ///ShippingAddress property Name
        /// </summary>
        string Name { get; set; }
        string State { get; set; }

        int StoreID { get; set; }
        string Zip { get; set; }
        /// <summary>
        ///ShippingAddress property ID
        /// </summary>
        int ID { get; set; }
        string EmailAddress { get; set; }
        string PhoneNumber { get; set; }
        string FaxNumber { get; set; }
        /// <summary>
        /// Identify the Customer Primary Shipping Address
        /// </summary>
        bool IsPrimary { get; set; }
        /// <summary>
        /// FullAddress has no setter, so WPF bindings to it refresh only when PropertyChanged is
        /// raised under its name. Nothing in the contract ties that notice to changes in Address,
        /// City or the other parts.
        /// </summary>
        string FullAddress { get; }
        void NotifyAll();
    }
}
