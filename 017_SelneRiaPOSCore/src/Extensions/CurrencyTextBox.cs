namespace SelneRia.POS.Core.Extensions
{
    /// <summary>
    /// A text box for an amount of money (a number).
    /// </summary>
    public class CurrencyTextBox : NumberTextBox
    {
    }
}
