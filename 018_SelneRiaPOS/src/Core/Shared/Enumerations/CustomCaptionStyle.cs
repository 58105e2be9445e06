namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CustomCaptionStyle
    {
        /// <summary>
        /// Starts at 1, so 0 names no caption. Fields come in blocks of five per kind; item
        /// subdescriptions take only 16 to 18, and supplier fields begin at 19.
        /// </summary>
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
        SupplierDate5 = 33
    }
}
