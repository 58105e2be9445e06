/*
 * Logging contract that is itself an IService, with one method per severity from Debug to Fatal;
 * Error and Fatal also accept an exception.
 */
using System;

namespace SelneRia.POS.Core.Shared.Service.Logging
{
    public interface ILogger : Services.IService
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(Exception ex);
        void Fatal(string message);
        void Fatal(Exception ex);
    }
}
