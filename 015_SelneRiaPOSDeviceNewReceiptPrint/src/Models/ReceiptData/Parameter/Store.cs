/*
 * Supplies the store's name, address and contact details to the receipt by copying them from
 * Configuration when OnGetParameterValue runs, after the base step.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Store : ParameterBase
    {
        public Store()
        {
            
        }
        /// <summary>
        /// Each of these is overwritten on every OnGetParameterValue call, so values set by a
        /// caller do not survive it.
        /// </summary>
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
        [ParameterValue]
        public string Email { get; set; }

        protected override void OnGetParameterValue()
        {
            base.OnGetParameterValue();
            Address1 = Configuration.StoreAddress1;
            Address2 = Configuration.StoreAddress2;
            City = Configuration.StoreCity;
            Country = Configuration.StoreCountry;
            Fax = Configuration.StoreFax;
            Phone = Configuration.StorePhone;
            Name = Configuration.StoreName;
            State = Configuration.StoreState;
            // Joins city, state and zip with single spaces. Concatenation treats a null part as
            // empty, so a missing state still leaves two spaces between the city and the zip.
            CityStateZip = Configuration.StoreCity + " " + Configuration.StoreState + " " + Configuration.StoreZip;
            Zip = Configuration.StoreZip;
            // Zip-first form of the same details, with the zip before the city and one space
            // between them.
            ZipCity = Configuration.StoreZip + " " + Configuration.StoreCity;
            VATRegistrationNumber = Configuration.VATRegistrationNumber;
            Email = Configuration.StoreEmail;
        }
    }
}
