using System;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A list form's status for the main window's status bar: why it changed, the record count,
    /// the page, and the filter.
    /// </summary>
    public class StatusChangeEventArgs : EventArgs
    {
        public StatusChangeEventArgs(StatusChangeReason reason)
        {
            Reason = reason;
        }

        public StatusChangeReason Reason { get; }

        public string Text { get; set; }

        public string Text2 { get; set; }

        public string Text3 { get; set; }
    }
}
