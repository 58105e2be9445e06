namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A row of RR_AppData: a named application value kept in the HQ database.
    /// </summary>
    public class AppDataModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Data { get; set; }
        public int Number { get; set; }
        public string Text { get; set; }
    }
}
