/*
 * Base exception whose message, data and trace are plain settable strings, which ToString joins
 * into a multi-line report instead of the standard exception text.
 */
using System;


namespace SelneRia.POS.Core.Model
{
    public class RHException: Exception
    {
        public RHException()
        {

        }

        public RHException(String exception)
        {
            ErrorMessage = exception;
        }

        public string ErrorMessage { get; set; }

        public string ErrorData { get; set; }

        public string Exception { get; set; }

        public override String ToString()
        {
            // The Exception property fills the stack-trace section; a null ErrorMessage or
            // Exception formats as empty text.
            String strRet = String.Format("Error: {0}\r\n- Stack Trace:\r\n        {1}", ErrorMessage, Exception);
            // The error-data section is added only when ErrorData has visible characters.
            if (!String.IsNullOrWhiteSpace(ErrorData))
            {
                try
                {
                    strRet += String.Format("\r\n - Error Data:\r\n        {0}", ErrorData);
                }
                catch { }
            }
            return strRet;
        }
    }

}
