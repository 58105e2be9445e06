namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A reason code (the ReasonCode table).
    /// </summary>
    public class ReasonCodeModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
