using MELDADEX.Framework.Helpers;
using System.Globalization;
using System.Windows.Controls;
using Strings = MELDADEX.Central.Communication.Resources.Strings;

namespace MELDADEX.Central.Communication.Central.Wizard.Validation
{
	/// <summary>
	/// ConnectionStringValidationRule 
	/// </summary>
	public class CentralConnectionStringValidationRule : Assistant.Validation.ConnectionStringValidationRule
	{
		/// <summary>
		/// When overridden in a derived class, performs validation checks on a value.
		/// </summary>
		/// <param name="value">The value from the binding target to check.</param>
		/// <param name="cultureInfo">The culture to use in this rule.</param>
		/// <returns>
		/// A <see cref="T:System.Windows.Controls.ValidationResult"></see> object.
		/// </returns>
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			// The base checks run first; the database query below runs only for a string that
			// passes them.
			var baseValidationResult = base.Validate(value, cultureInfo);
			if (!baseValidationResult.IsValid)
			{
				return baseValidationResult;
			}

			// A head-office database is recognised by its HQConfiguration table.
			var hqConfigurationCount = DataHelpers.ExecuteScalar((string)value,
				"SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'HQConfiguration'");
			// A null result or any count other than 1, such as 0 for a database without that
			// table, fails validation.
			return !(hqConfigurationCount?.Equals(1) ?? false) ? new ValidationResult(false, Strings.Message_NotCentralDatabase) : baseValidationResult;
		}
	}
}
