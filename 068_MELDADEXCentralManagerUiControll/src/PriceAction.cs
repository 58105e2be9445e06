namespace MELDADEX.Central.Manager.UiControllers
{
    public enum PriceAction
    {
        Addition,
        Substraction,
        Multiplication,
        Division
    }
}
