namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A mask for item lookup codes made by the item creation wizard (a POP_Mask row).
    /// </summary>
    public class MaskViewModel : SynchronizableModel
    {
        public int Type { get; set; }
        public string Mask { get; set; }
        public string Seperator { get; set; }
        public long StartNumber { get; set; }
        public string Constant1 { get; set; }
        public string Constant2 { get; set; }
        public string Constant3 { get; set; }
    }
}
