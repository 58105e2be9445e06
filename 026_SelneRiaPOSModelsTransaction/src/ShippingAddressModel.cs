/*
 * One customer shipping address with contact details, a primary flag and a computed one-line form
 * of the address; NotifyAll refreshes every binding at once.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class ShippingAddressModel : BaseModel, IShippingAddress
    {
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        public int CustomerID { get; set; }
        public int HQID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public int StoreID { get; set; }
        public string Zip { get; set; }
        [Key]
        public int ID { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public bool IsPrimary { get; set; }
        /// <summary>
        /// Joins the non-blank parts in fixed order with ", ". For example, Address "A", blank
        /// Address2, City "B", null State, Zip "C" and empty Country give "A, B, C", and all blank
        /// parts give an empty string.
        /// </summary>
        public string FullAddress { get { return string.Join(", ", new[] { Address, Address2, City, State, Zip, Country }.Where(o => !string.IsNullOrWhiteSpace(o))); } }
        public void NotifyAll()
        {
            // An empty name means every property under the INotifyPropertyChanged convention, so
            // the computed FullAddress refreshes too.
            NotifyPropertyChanged(string.Empty);
        }
    }
}
