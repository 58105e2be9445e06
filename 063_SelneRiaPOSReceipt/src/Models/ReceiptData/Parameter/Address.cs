/*
 * Turns an optional shipping address into the flat set of string values a receipt template reads.
 * With an address, OnGetParameterValue calls the Map helper, then sets the properties whose values
 * are renamed or composed. With no address, it sets every property to an empty string. Both paths
 * end in the base class step.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class Address : ParameterBase
    {
        /// <summary>
        /// Null when the parameterless constructor is used, and that selects the all-empty branch
        /// below.
        /// </summary>
        private readonly IShippingAddress _address;

        public Address()
        {
        }

        public Address(IShippingAddress address)
        {
            _address = address;
        }

        [ParameterValue]
        public string City { get; set; }

        [ParameterValue]
        public string Company { get; set; }

        [ParameterValue]
        public string Country { get; set; }

        [ParameterValue]
        public string FaxNumber { get; set; }

        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public string PhoneNumber { get; set; }

        [ParameterValue]
        public string State { get; set; }

        [ParameterValue]
        public string StreetAddress { get; set; }

        [ParameterValue]
        public string StreetAddress2 { get; set; }

        [ParameterValue]
        public string Zip { get; set; }

        [ParameterValue]
        public string CityStateZip { get; set; }

        [ParameterValue]
        public string Zipcity { get; set; }

        protected override void OnGetParameterValue()
        {
            if (_address != null)
            {
                this.Map(_address);
                // These assignments run after Map, so they fix the final values of these four
                // properties whatever Map set on them.
                StreetAddress = _address.Address;
                StreetAddress2 = _address.Address2;
                // Null parts concatenate as empty strings. For example, City "Springfield", State
                // "IL" and Zip "62701" give "Springfield, IL 62701".
                CityStateZip = _address.City + ", " + _address.State + " " + _address.Zip;
                Zipcity = _address.Zip;
            }
            else
            {
                // Empty strings rather than nulls, so each property still has a printable value
                // when no address is supplied.
                City = "";
                Company = "";
                Country = "";
                FaxNumber = "";
                Name = "";
                PhoneNumber = "";
                Zip = "";
                State = "";
                StreetAddress = "";
                StreetAddress2 = "";
                CityStateZip = "";
                Zipcity = "";
            }

            // Runs on both branches, after this class has set its own values.
            base.OnGetParameterValue();
        }
    }
}
