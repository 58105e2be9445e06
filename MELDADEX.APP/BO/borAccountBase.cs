namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An account record as a module's lookup hands it to another module: its number is what a
    /// field shows.
    /// </summary>
    public class borAccountBase
    {
        public string Number { get; set; }
    }
}
