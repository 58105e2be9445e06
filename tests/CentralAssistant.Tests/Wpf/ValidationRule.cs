// Test helper standing in for WPF's System.Windows.Controls.ValidationRule (see the project file).
using System.Globalization;

namespace System.Windows.Controls
{
    public abstract class ValidationRule
    {
        public abstract ValidationResult Validate(object value, CultureInfo cultureInfo);
    }
}
