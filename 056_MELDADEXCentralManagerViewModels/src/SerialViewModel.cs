namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A serial number of an item as the serial tab lists it.
    /// </summary>
    public class SerialViewModel
    {
        public int AutoID { get; set; }
    }
}
