/*
 * Contract for handling an exception, which the caller can optionally flag as fatal.
 */
using System;

namespace SelneRia.POS.Core.Shared.Service.Exceptions
{
    public interface IExceptionHandler
    {
        void ProcessException(Exception ex);
        void ProcessException(Exception ex, bool fatal);
    }
}
