/*
 * Judges a connection string by actually opening and closing a connection, so validating waits
 * until the server answers or the attempt times out. Only parsing, state and server errors become
 * a failed result that carries the driver's message; any other exception passes to the caller.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Controls;
using Strings = MELDADEX.Central.Communication.Resources.Strings;

namespace MELDADEX.Central.Communication.Assistant.Validation
{
    /// <summary>
    /// A connection string is valid when it can be read and the database it names answers.
    /// </summary>
    public class ConnectionStringValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                // A value that is not a string becomes null, and opening with no connection string
                // throws InvalidOperationException, which the filter below turns into a failed
                // result.
                using (var connection = new SqlConnection(value as string))
                {
                    connection.Open();
                }
                return ValidationResult.ValidResult;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is SqlException)
            {
                return new ValidationResult(false, string.Format(Strings.Message_InvalidConnectionString, ex.Message));
            }
        }
    }
}
