namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A kit component as the kit tab lists it.
    /// </summary>
    public class KitTabViewModel : MELDADEX.Central.Models.SynchronizableModel
    {
        public int ID { get; set; }
    }
}
