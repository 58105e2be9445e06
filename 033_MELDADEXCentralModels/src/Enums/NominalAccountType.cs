/*
 * Nominal account kinds with explicit codes; the codes skip 4, 7 and 8.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum NominalAccountType
    {
        Control = 0,
        Stock = 1,
        NonStock = 2,
        StockAdj = 3,
        Freight = 5,
        Discount = 6,
        Tax = 9,
    }
}
