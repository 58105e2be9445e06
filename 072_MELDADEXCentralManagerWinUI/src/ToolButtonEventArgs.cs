using System;

namespace MELDADEX.Central.Manager.WinUI
{
    /// <summary>
    /// A report viewer's tool click handed to its host: Params is a Tuple of the export type
    /// ("email" or empty) and its parameters.
    /// </summary>
    public class ToolButtonEventArgs : EventArgs
    {
        public object Params { get; set; }
    }
}
