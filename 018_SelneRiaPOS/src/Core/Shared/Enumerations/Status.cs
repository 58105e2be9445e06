/*
 * Record status codes: Open is 0, Closed 1, and Active through WorkInProcess take 2 to 5.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum Status
    {
        Open = 0,
        Closed = 1,
        Active,
        New,
        Normal,
        WorkInProcess
    }
}
