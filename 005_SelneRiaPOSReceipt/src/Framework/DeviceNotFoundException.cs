/*
 * Raised with a device name; Message fills DeviceName into the shared printer-not-found prompt
 * format, so the text follows the current DeviceName value.
 */
using System;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Receipt.Framework
{
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException(string deviceName)
        {
            DeviceName = deviceName;
        }
        public override string Message
        {
            get { return string.Format(SharedConstants.RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT, DeviceName); }
        }
        public string DeviceName { get; set; }
    }
}
