namespace MELDADEX.Central.Communication.Models
{
    /// <summary>
    /// A store of the central database, by its number and name.
    /// </summary>
    public class StoreModel
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
