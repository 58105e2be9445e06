/*
 * Parameterless handler that returns an int, and with several subscribers only the last value.
 */
namespace SelneRia.POS.Contracts
{
    public delegate int CustomerEventGetAutoAccountNumberOnCentralHandler();
}
