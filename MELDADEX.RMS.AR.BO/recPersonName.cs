using System;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The parts of a person's name.
    /// </summary>
    [Serializable]
    public class recPersonName
    {
        public string First { get; set; }
        public string Middle { get; set; }
        public string Last { get; set; }
        public string Suffix { get; set; }
    }
}
