/*
 * Declares email sending with stored or passed SMTP settings, where a file path and memory stream
 * attachment are optional. It also declares a check for valid SMTP settings.
 */
using MELDADEX.Central.Models;
using System.IO;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface ISmtpClientHelper
    {
        bool HasValidSMTPSettingsExists();

        void SendEmail(string addrto, string subj, string text, string file = null, MemoryStream ms = null);

        void SendEmail(SmptConnectionSettingsModel settings, string addrto, string subj, string text, string file = null, MemoryStream ms = null);
    }
}
