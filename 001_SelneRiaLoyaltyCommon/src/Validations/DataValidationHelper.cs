/*
 * Field validators that return a localized error message, or an empty string when the value
 * passes. The code validators accept blank input; otherwise they ask the database, through
 * ValidateData, whether a row with that code exists in the matching table.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Validations
{
    public class DataValidationHelper
    {

        public static ServiceProvider ServiceProvider => ServiceProvider.Instance;

        public static string ValidateEmpty(object value)
        {
            // Null, whitespace-only text and a value whose text equals the empty Guid's text all
            // count as empty.
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()) || (value.ToString() == Guid.Empty.ToString()))
                return Strings.ModelValidation_Empty;
            return string.Empty;
        }

        public static string ValidateItemLookupCode(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (!ValidateData("Item", "ItemLookupCode", value))
                {
                    return string.Format(Strings.ModelValidation_ILCDoesnotExist, value);
                }
            }
            return string.Empty;
        }

        public static string ValidateDepartmentCode(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (!ValidateData("Department", "Code", value))
                {
                    return string.Format(Strings.ModelValidation_DepartmentDoesnotExist, value);
                }
            }
            return string.Empty;
        }


        public static string ValidateCategoryCode(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (!ValidateData("Category", "Code", value))
                {
                    return string.Format(Strings.ModelValidation_CategoryDoesnotExist, value);
                }
            }
            return string.Empty;
        }

        private static bool ValidateData(string table, string column, object value)
        {
            // Single quotes are doubled so the value stays inside the SQL string literal; table
            // and column come from the fixed names passed by the validators above.
            var escapedValue = value?.ToString().Replace("'", "''");
            // The query yields a bit, and the value counts as present only when the scalar equals
            // bool.TrueString.
            return DbHelper.ExecuteScalar(ModelHelper.ConnectionString, $"SELECT CAST(CASE WHEN EXISTS(SELECT * FROM[dbo].[{table}] where[{column}] = '{escapedValue}') THEN 1 ELSE 0 END AS BIT)") == bool.TrueString;
        }
    }
}
