/*
 * Moves quantity-discount price tiers from a DataSet into a QuantityDiscountModel, and tests
 * whether a DataSet or a sequence holds any rows. TryFillQuantityDiscount reads the same column
 * names that ExtractDataSource writes: Quantity, Unit Price, and Level A to C. A table built there
 * can therefore be read back here, one row per tier.
 */
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// DataSet Utility Extensions
    /// </summary>
    public static class DataSetExtensions
    {
        #region Copy Quantity Discounts

        /// <summary>
        /// Returns false without touching qd when the dataset is null, has no tables, or its first
        /// table has no rows. Otherwise it fills the tiers and returns true.
        /// </summary>
        public static bool TryFillQuantityDiscount(this DataSet ds, ref QuantityDiscountModel qd)
        {
            if (ds == null || ds.Tables.Count == 0)
                return false;

            DataTable table = ds.Tables[0];
            if (table == null || table.Rows.Count == 0)
                return false;

            // Type and description are set whenever the first table has rows, replacing whatever
            // qd held before; any further tables are never read.
            qd.Type = QuantityDiscountType.Table;
            qd.Description = "Pricing Table";

            // Row n fills tier n. With two rows, tiers 1 and 2 are overwritten and tiers 3 and 4
            // keep their earlier values. A missing column or a DBNull cell makes the lookup or the
            // Convert call throw.
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                qd.Quantity1 = Convert.ToDouble(row["Quantity"]);
                qd.Price1 = Convert.ToDecimal(row["Unit Price"]);
                qd.Price1A = Convert.ToDecimal(row["Level A"]);
                qd.Price1B = Convert.ToDecimal(row["Level B"]);
                qd.Price1C = Convert.ToDecimal(row["Level C"]);
            }
            if (table.Rows.Count > 1)
            {
                DataRow row = table.Rows[1];
                qd.Quantity2 = Convert.ToDouble(row["Quantity"]);
                qd.Price2 = Convert.ToDecimal(row["Unit Price"]);
                qd.Price2A = Convert.ToDecimal(row["Level A"]);
                qd.Price2B = Convert.ToDecimal(row["Level B"]);
                qd.Price2C = Convert.ToDecimal(row["Level C"]);
            }
            if (table.Rows.Count > 2)
            {
                DataRow row = table.Rows[2];
                qd.Quantity3 = Convert.ToDouble(row["Quantity"]);
                qd.Price3 = Convert.ToDecimal(row["Unit Price"]);
                qd.Price3A = Convert.ToDecimal(row["Level A"]);
                qd.Price3B = Convert.ToDecimal(row["Level B"]);
                qd.Price3C = Convert.ToDecimal(row["Level C"]);
            }
            // A fifth or later row is ignored, so at most four tiers come from the table.
            if (table.Rows.Count > 3)
            {
                DataRow row = table.Rows[3];
                qd.Quantity4 = Convert.ToDouble(row["Quantity"]);
                qd.Price4 = Convert.ToDecimal(row["Unit Price"]);
                qd.Price4A = Convert.ToDecimal(row["Level A"]);
                qd.Price4B = Convert.ToDecimal(row["Level B"]);
                qd.Price4C = Convert.ToDecimal(row["Level C"]);
            }
            return true;
        }

        #endregion

        #region HasData
        /// <summary>
        /// Determines if a dataset has any data.
        /// </summary>
        public static bool HasData(this DataSet ds)
        {
            if (ds == null)
                return false;
            // Stops at the first table with at least one row, so a dataset with no tables, or only
            // empty ones, gives false.
            foreach (var d in ds.Tables)
            {
                if (((DataTable)d).Rows.Count > 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Determines if an IEnumerable has any data.
        /// </summary>
        public static bool HasData<T>(this IEnumerable<T> data)
        {
            // Count() walks the whole sequence unless it is a collection, and a null sequence
            // throws.
            return data.Count() > 0;
        }
        #endregion
    }
}
