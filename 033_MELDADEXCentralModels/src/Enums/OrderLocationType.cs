/*
 * Store is 0; Customer and its alias CustomerOrder share 1.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderLocationType
    {
        Store,
        Customer,
        CustomerOrder = Customer,
    }
}
