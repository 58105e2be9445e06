/*
 * Builds a DataSet holding a single table, PriceTable, with a typed Quantity column and Unit Price
 * and Level A to C decimal columns. This is the layout that TryFillQuantityDiscount reads back,
 * one row per discount tier.
 */
using MELDADEX.Central.Models.Item;
using System.Data;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Quantity Discount Model extentions class
    /// </summary>
    public static class QuantityDiscountModelExtensions
    {
        /// <summary>
        /// Extracts a DataSet from the QuantityDiscountModel
        /// </summary>
        /// <param name="qd"></param>
        /// <returns></returns>
        public static DataSet ExtractDataSource(this QuantityDiscountModel qd)
        {
            DataSet ds = new DataSet();

            DataTable table = new DataTable("PriceTable");
            table.Columns.Add("Quantity", typeof(double));
            table.Columns.Add("Unit Price", typeof(decimal));
            table.Columns.Add("Level A", typeof(decimal));
            table.Columns.Add("Level B", typeof(decimal));
            table.Columns.Add("Level C", typeof(decimal));
            // All four tiers are added in order, whatever values they hold, so the table has
            // exactly four rows. Reading it back therefore fills every tier of the target model.
            table.Rows.Add(qd.Quantity1, qd.Price1, qd.Price1A, qd.Price1B, qd.Price1C);
            table.Rows.Add(qd.Quantity2, qd.Price2, qd.Price2A, qd.Price2B, qd.Price2C);
            table.Rows.Add(qd.Quantity3, qd.Price3, qd.Price3A, qd.Price3B, qd.Price3C);
            table.Rows.Add(qd.Quantity4, qd.Price4, qd.Price4A, qd.Price4B, qd.Price4C);
            ds.Tables.Add(table);
            return ds;
        }
    }
}
