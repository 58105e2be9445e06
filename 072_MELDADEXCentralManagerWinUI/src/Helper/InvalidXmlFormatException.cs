/*
 * Exception type that carries a message about bad XML format, optionally wrapping the underlying
 * cause.
 */
using System;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public class InvalidXmlFormatException : Exception
    {
        public InvalidXmlFormatException(string message) : base(message) { }

        public InvalidXmlFormatException(string message, Exception ex) : base(message, ex) { }
    }
}
