/*
 * Names the address or customer field that tax lookup keys on, from None at 0 through five custom
 * fields at 9 to 13.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TaxField
    {
        None = 0,
        State = 1,
        Country = 2,
        Zipcode = 3,
        City = 4,
        ShipToState = 5,
        ShipToCountry = 6,
        ShipToZipcode = 7,
        ShipToCity = 8,
        CustomerCustomField1 = 9,
        CustomerCustomField2 = 10,
        CustomerCustomField3 = 11,
        CustomerCustomField4 = 12,
        CustomerCustomField5 = 13,
        /// <summary>
        /// The BillTo, CustomerText and ShipToZIPCode names are aliases with the same numbers as
        /// the fields above, so ToString on such a value may give either name.
        /// </summary>
        BillToCity = City,
        BillToCountry = Country,
        BillToState = State,
        BillToZIPCode = Zipcode,
        CustomerText1 = CustomerCustomField1,
        CustomerText2 = CustomerCustomField2,
        CustomerText3 = CustomerCustomField3,
        CustomerText4 = CustomerCustomField4,
        CustomerText5 = CustomerCustomField5,
        ShipToZIPCode = ShipToZipcode
    }
}
