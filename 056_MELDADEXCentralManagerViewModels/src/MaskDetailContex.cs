
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item profile mask editor's context: the mask, whether it is a code mask, the profile type, and the matrix and dimension counts.
    /// </summary>
    public class MaskDetailContex : DetailContext
    {
        public string mask { get; set; }
        public bool code { get; set; }
        public byte Type { get; set; }
        public byte Matrix { get; set; }
        public byte dimcount { get; set; }
    }
}
