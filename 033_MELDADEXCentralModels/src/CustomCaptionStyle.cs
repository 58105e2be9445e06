/*
 * Numbers the custom caption slots: five text, number and date fields each for customers (1–15)
 * and for suppliers (19–33), and three item sub-descriptions (16–18). The Matrix names and the
 * short Text, Number and Date names are aliases, so a stored value maps back to the base slot. For
 * example, Number3 and CustomerNumber3 are both 8.
 */
namespace MELDADEX.Central.Models
{
    public enum CustomCaptionStyle
    {
        CustomerText1 = 1,
        CustomerText2 = 2,
        CustomerText3 = 3,
        CustomerText4 = 4,
        CustomerText5 = 5,
        CustomerNumber1 = 6,
        CustomerNumber2 = 7,
        CustomerNumber3 = 8,
        CustomerNumber4 = 9,
        CustomerNumber5 = 10,
        CustomerDate1 = 11,
        CustomerDate2 = 12,
        CustomerDate3 = 13,
        CustomerDate4 = 14,
        CustomerDate5 = 15,
        ItemSubDescription1 = 16,
        ItemSubDescription2 = 17,
        ItemSubDescription3 = 18,
        SupplierText1 = 19,
        SupplierText2 = 20,
        SupplierText3 = 21,
        SupplierText4 = 22,
        SupplierText5 = 23,
        SupplierNumber1 = 24,
        SupplierNumber2 = 25,
        SupplierNumber3 = 26,
        SupplierNumber4 = 27,
        SupplierNumber5 = 28,
        SupplierDate1 = 29,
        SupplierDate2 = 30,
        SupplierDate3 = 31,
        SupplierDate4 = 32,
        SupplierDate5 = 33,
        /// <summary>
        /// Matrix sub-descriptions share the item slots 16–18, so their captions cannot differ.
        /// </summary>
        MatrixSubDescription1 = ItemSubDescription1,
        MatrixSubDescription2 = ItemSubDescription2,
        MatrixSubDescription3 = ItemSubDescription3,
        // The customer card's names of the customer fields.
        Text1 = CustomerText1,
        Text2 = CustomerText2,
        Text3 = CustomerText3,
        Text4 = CustomerText4,
        Text5 = CustomerText5,
        Number1 = CustomerNumber1,
        Number2 = CustomerNumber2,
        Number3 = CustomerNumber3,
        Number4 = CustomerNumber4,
        Number5 = CustomerNumber5,
        Date1 = CustomerDate1,
        Date2 = CustomerDate2,
        Date3 = CustomerDate3,
        Date4 = CustomerDate4,
        Date5 = CustomerDate5
    }
}
