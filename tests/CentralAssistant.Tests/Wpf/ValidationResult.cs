// Test helper standing in for WPF's System.Windows.Controls.ValidationResult (see the project file).
namespace System.Windows.Controls
{
    public class ValidationResult
    {
        public ValidationResult(bool isValid, object errorContent)
        {
            IsValid = isValid;
            ErrorContent = errorContent;
        }

        public bool IsValid { get; }

        public object ErrorContent { get; }

        public static ValidationResult ValidResult { get; } = new ValidationResult(true, null);
    }
}
