/*
 * Lists four arithmetic price operations; the short names such as Add are aliases with the same
 * underlying values.
 */
namespace MELDADEX.Central.Manager.UiControllers
{
    public enum PriceAction
    {
        Addition,
        Substraction,
        Multiplication,
        Division,
        Add = Addition,
        Subtract = Substraction,
        Multiply = Multiplication,
        Divide = Division
    }
}
