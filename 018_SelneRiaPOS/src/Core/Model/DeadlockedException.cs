/*
 * Exception that keeps the wrapped exception's full ToString text and returns it unchanged,
 * replacing the base class's formatted report.
 */
using System;

namespace SelneRia.POS.Core.Model
{
    public class DeadlockedException : RHException
    {
        public string ErrorMessage { get; set; }

        public DeadlockedException(Exception exception)
	    { 
            ErrorMessage = exception.ToString();
	    }

        public override string ToString()
        {
            return ErrorMessage;
        }
    }
}
