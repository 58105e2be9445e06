namespace SelneRia.POS.Models.Transaction
{
    /// <summary>The barcode family a random-weight code is read as.</summary>
    public enum UtilizeRandomWeightCodesEnum
    {
        UtilizeEANCodes,
        UtilizeUPCCodes
    }
}
