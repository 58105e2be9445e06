/*
 * Exposes a shipping address to receipt templates as string values marked with ParameterValue.
 * When OnGetParameterValue runs with an address, Map is applied to it, the street lines and two
 * combined lines are then assigned from it, and the base hook runs last. Without an address, every
 * value is blanked instead.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Address : ParameterBase
    {
        /// <summary>
        /// Null when the parameterless constructor is used, which sends OnGetParameterValue down
        /// the blanking branch.
        /// </summary>
        private IShippingAddress _address;

        public Address()
        {
        }

        public Address(IShippingAddress address)
        {
            this._address = address;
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
            if (this._address != null)
            {
                this.Map(this._address);
                StreetAddress = _address.Address;
                StreetAddress2 = _address.Address2;
                // Joins city, state and ZIP into one line. For example "Springfield", "IL",
                // "62701" gives "Springfield, IL 62701", and an empty city drops the comma to give
                // "IL 62701".
                CityStateZip = _address.City + (string.IsNullOrWhiteSpace(_address.City) ? string.Empty : ", ")
                                  + _address.State + " " + _address.Zip;
                // send complete ZIP so that it will print on receipt for consumer shipping
                Zipcity = _address.Zip;
            }
            else
            {
                // Sets every value to an empty string rather than leaving nulls, so each field
                // reads as empty text on the receipt.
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

            // Runs after the values are assigned, so the base step sees the final strings.
            base.OnGetParameterValue();
        }
    }
}
