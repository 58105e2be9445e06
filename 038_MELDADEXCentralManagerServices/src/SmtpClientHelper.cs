using System.IO;
using System.Net.Mail;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services
{
    /// <summary>
    /// Sends e-mail through the mail server of the central settings (IRHSettings), or through the
    /// settings a caller hands in, such as the ones being edited on the configuration form.
    /// </summary>
    public class SmtpClientHelper : ISmtpClientHelper
    {
        private readonly IRHSettings _settings;

        public SmtpClientHelper(IRHSettings settings)
        {
            _settings = settings;
        }

        public bool HasValidSMTPSettingsExists()
        {
            return !string.IsNullOrEmpty(_settings.SmtpHost) && _settings.SmtpPort > 0 && !string.IsNullOrEmpty(_settings.EmailFrom);
        }

        public void SendEmail(string addrto, string subj, string text, string file, MemoryStream ms)
        {
            var settings = new SmptConnectionSettingsModel
            {
                Host = _settings.SmtpHost,
                Port = _settings.SmtpPort,
                UserName = _settings.EmailFrom,
                Authentication = _settings.SmtpAuth,
                Credential = new System.Net.NetworkCredential(_settings.SmtpUserName, _settings.SmtpPassword),
                RequireSecureConnection = _settings.IsRequireSecureConnection
            };
            SendEmail(settings, addrto, subj, text, file, ms);
        }

        /// <summary>
        /// The file (by its path) and the stream, where given, go as attachments; the stream under
        /// the file's name, or "attachment" when there is none.
        /// </summary>
        public void SendEmail(SmptConnectionSettingsModel settings, string addrto, string subj, string text, string file, MemoryStream ms)
        {
            using (var message = new MailMessage(settings.UserName, addrto, subj, text))
            using (var client = new SmtpClient(settings.Host, settings.Port))
            {
                if (ms != null)
                    message.Attachments.Add(new Attachment(ms, string.IsNullOrEmpty(file) ? "attachment" : Path.GetFileName(file)));
                else if (!string.IsNullOrEmpty(file))
                    message.Attachments.Add(new Attachment(file));
                client.EnableSsl = settings.RequireSecureConnection;
                client.UseDefaultCredentials = false;
                if (settings.Authentication == SmtpAuthentication.Custom)
                    client.Credentials = settings.Credential;
                client.Send(message);
            }
        }
    }
}
