/*
 * Exception type that carries a message about bad CSV format, optionally wrapping the underlying
 * cause.
 */
using System;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public class InvalidCsvFormatException : Exception
    {
        public InvalidCsvFormatException(string message) : base(message) { }

        public InvalidCsvFormatException(string message, Exception ex) : base(message, ex){}
    }
}
