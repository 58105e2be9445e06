/*
 * Barcode symbology codes stored as ints: MSSNONE is 0 and the rest follow in declared order up to
 * MSSUPCE at 20.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum BarCodeStyles : int
    {
        MSSNONE,
        MSS2OF5,
        MSSINTERLEAVED2OF5,
        MSS3OF9,
        MSSCODABAR,
        MSS3OF9X,
        MSSCODE128A,
        MSSCODE128B,
        MSSCODE128C,
        MSSUPCA,
        MSSMSI,
        MSSCODE93,
        MSSEXTENDEDCODE93,
        MSSEAN13,
        MSSEAN8,
        MSSPOSTNET,
        MSSANSI3OF9,
        MSSANSI3OF9X,
        MSSCODE128AUTO,
        MSSUCCEAN128,
        MSSUPCE
    }
}
