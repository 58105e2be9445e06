/*
 * Fills the store's name, contact and address values for a receipt from the receipt Configuration
 * each time its values are gathered. Besides the single fields, it builds two combined lines that
 * hold the same city and zip parts in different orders.
 */
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class Store : ParameterBase
    {
        public Store() {
        }

        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public string Address1 { get; set; }

        [ParameterValue]
        public string Address2 { get; set; }

        [ParameterValue]
        public string City { get; set; }

        [ParameterValue]
        public string State { get; set; }

        [ParameterValue]
        public string Zip { get; set; }

        [ParameterValue]
        public string CityStateZip { get; set; }

        [ParameterValue]
        public string Country { get; set; }

        [ParameterValue]
        public string Phone { get; set; }

        [ParameterValue]
        public string Fax { get; set; }

        [ParameterValue]
        public string VATRegistrationNumber { get; set; }

        [ParameterValue]
        public string ZipCity { get; set; }

        /// <summary>
        /// Reads every value from Configuration on each call rather than keeping copies from the
        /// constructor.
        /// </summary>
        protected override void OnGetParameterValue()
        {
            base.OnGetParameterValue();

            Address1 = global::SelneRia.POS.Receipt.Configuration.StoreAddress1;
            Address2 = global::SelneRia.POS.Receipt.Configuration.StoreAddress2;
            City = global::SelneRia.POS.Receipt.Configuration.StoreCity;
            Country = global::SelneRia.POS.Receipt.Configuration.StoreCountry;
            Fax = global::SelneRia.POS.Receipt.Configuration.StoreFax;
            Phone = global::SelneRia.POS.Receipt.Configuration.StorePhone;
            Name = global::SelneRia.POS.Receipt.Configuration.StoreName;
            State = global::SelneRia.POS.Receipt.Configuration.StoreState;
            // City, state and zip are joined by single spaces: City "A", State "B" and Zip "C"
            // give "A B C". A null or empty part still leaves both spaces, so a missing state
            // gives "A  C".
            CityStateZip = global::SelneRia.POS.Receipt.Configuration.StoreCity + 
                " " + global::SelneRia.POS.Receipt.Configuration.StoreState + 
                " " + global::SelneRia.POS.Receipt.Configuration.StoreZip;
            Zip = global::SelneRia.POS.Receipt.Configuration.StoreZip;
            // Holds the zip and city in the reverse order with one space between them, so Zip "C"
            // and City "A" give "C A".
            ZipCity = global::SelneRia.POS.Receipt.Configuration.StoreZip + " " + global::SelneRia.POS.Receipt.Configuration.StoreCity;
            VATRegistrationNumber = global::SelneRia.POS.Receipt.Configuration.VATRegistrationNumber;
        }
    }
}
