/*
 * Declares a source of a connection string plus a Reset method that takes and returns nothing.
 */
namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IConnectionStringFactory
    {
        string GetConnectionString();
        void Reset();
    }
}
