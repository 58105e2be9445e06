using System;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A message one list form sends to the others open in the main window.
    /// </summary>
    public class FormMessageEventArgs : EventArgs
    {
        public FormMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
