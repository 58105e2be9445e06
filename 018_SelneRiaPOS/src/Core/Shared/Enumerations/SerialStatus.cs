namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum SerialStatus
    {
        UnAvailable = -1,
        Available = 0,
        Sold = 1
    }
}
