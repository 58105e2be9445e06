namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The item creation wizard settings: one MELDADEX_ICW_Config row, a setting's number and its
    /// value, which the wizard's settings controller reads by number.
    /// </summary>
    public class ICW_ConfigModel : SynchronizableModel
    {
        public int ID { get; set; }

        public string Value { get; set; }
    }
}
