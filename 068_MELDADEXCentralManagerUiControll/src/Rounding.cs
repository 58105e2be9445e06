/*
 * Gives decimal-digit counts for rounding, read from the current thread's culture on every access:
 * with a culture that uses 2 currency digits, COST is 4 while PRICE and AMOUNT are 2.
 */
namespace MELDADEX.Central.Manager.UiControllers
{
    class Rounding
    {
        public static int COST
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits + 2;
            }
        }
        public static int PRICE
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits + 0;
            }
        }
        public static int AMOUNT
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
            }
        }        
    }
}
