// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinEditors that the suite names.
namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType { Integer, Decimal, Double }
}
