using System.Data;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The lists the item creation screens show in their combos.
    /// </summary>
    public static class PreviewData
    {
        /// <summary>
        /// The bar code formats (ID, Description); the ID is the value of an item's
        /// BarcodeFormat, from NONE at 0 to Postnet at 15, in that order.
        /// </summary>
        public static DataTable BarcodeType
        {
            get
            {
                var table = new DataTable("BarcodeType");
                table.Columns.Add("ID", typeof(short));
                table.Columns.Add("Description", typeof(string));
                string[] names = { "NONE", "2 of 5", "Interleaved 2 of 5", "3 of 9", "Codabar", "3 of 9 (extended)", "Code 128A",
                    "Code 128B", "Code 128C", "UPCA", "MSI Plessey", "Code 93", "Extended Code 93", "EAN 13", "EAN 8", "Postnet" };
                for (short i = 0; i < names.Length; i++) table.Rows.Add(i, names[i]);
                return table;
            }
        }
    }
}
