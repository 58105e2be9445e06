using System;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// What a legacy business object's validation hands to its form: the message to show and a
    /// status (0 sends the focus back to the field in fault).
    /// </summary>
    public class RREventArgs : EventArgs
    {
        public string CustomMessage { get; set; }

        public int CustomStatus { get; set; }
    }
}
