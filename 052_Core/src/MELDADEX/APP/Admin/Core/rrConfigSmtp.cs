/*
 * Holds the mail settings of one config section, stores them as attributes of a single XML
 * element, and sends messages. Decode and Encode are paired: booleans are stored as "1" or "0" and
 * numbers as text. The password passes through Cryptographer.Unprotect on reading and
 * Cryptographer.Protect on writing. Send uses only its arguments and the rrSmtpConnection given,
 * not the section's own properties.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Xml;
using MELDADEX.APP.Common;
using MELDADEX.Central.Models.Cryptographer;

namespace MELDADEX.APP.Admin.Core
{
    // Mail (SMTP) config section
    [Name(SECTION_NAME)]
    public class rrConfigSmtp : IConfigSection
    {
        public const string SECTION_NAME = "Smtp";

        public bool UseEReceipt { get; set; }
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EmailFrom { get; set; }
        public string EmailSubject { get; set; }
        public int SmtpAuth { get; set; }
        public bool RequireSecureConnection { get; set; }

        public rrConfigSmtp()
        {
            // Port 25 is the default when nothing else sets one; Decode applies the same default.
            SmtpPort = 25;
        }

        /// <summary>
        /// Sends a message through the connection's server; attachment and copy address are
        /// optional.
        /// </summary>
        public void Send(rrSmtpConnection connection, string from, string to, string subject, string body, string attachment, string cc)
        {
            using (var message = new MailMessage(from, to, subject, body))
            using (var client = new SmtpClient(connection.Host, connection.Port))
            {
                // The copy address and the attachment are added only when non-empty. The
                // attachment is a file path opened by Attachment, and the message and client are
                // disposed at the end of the block.
                if (!string.IsNullOrEmpty(cc)) message.CC.Add(cc);
                if (!string.IsNullOrEmpty(attachment)) message.Attachments.Add(new Attachment(attachment));
                client.EnableSsl = connection.RequireSecureConnection;
                // For None and Anonymous no credentials are given to the client; any other method
                // sends connection.Credential. Failures from Send propagate to the caller.
                if (connection.Authentication == SmtpAuthenticationMethod.None || connection.Authentication == SmtpAuthenticationMethod.Anonymous)
                {
                    client.UseDefaultCredentials = false;
                }
                else
                {
                    client.Credentials = connection.Credential;
                }
                client.Send(message);
            }
        }

        public void Decode(string text)
        {
            // The port is reset before the empty check, so even null text sets it to 25 while the
            // other properties keep their values.
            SmtpPort = 25;
            if (string.IsNullOrEmpty(text)) return;
            using (var sr = new StringReader(text))
            using (var reader = new XmlTextReader(sr))
            {
                reader.DtdProcessing = DtdProcessing.Ignore;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == SECTION_NAME)
                    {
                        // Only the exact text "1" counts as true; "true" or an absent attribute
                        // gives false.
                        UseEReceipt = reader.GetAttribute("UseEReceipt") == "1";
                        SmtpHost = reader.GetAttribute("SmtpHost");
                        int port;
                        // An absent or non-numeric port, such as "abc", falls back to 25. SmtpAuth
                        // below falls back to 0 the same way.
                        SmtpPort = int.TryParse(reader.GetAttribute("SmtpPort"), out port) ? port : 25;
                        UserName = reader.GetAttribute("UserName");
                        string password = reader.GetAttribute("Password");
                        // An absent or empty password is kept as it is instead of being passed to
                        // Unprotect.
                        Password = string.IsNullOrEmpty(password) ? password : Cryptographer.Unprotect(password);
                        EmailFrom = reader.GetAttribute("EmailFrom");
                        EmailSubject = reader.GetAttribute("EmailSubject");
                        int auth;
                        SmtpAuth = int.TryParse(reader.GetAttribute("SmtpAuth"), out auth) ? auth : 0;
                        RequireSecureConnection = reader.GetAttribute("RequireSecureConnection") == "1";
                    }
                }
            }
        }

        public string Encode()
        {
            using (var sw = new StringWriter())
            {
                using (var writer = new XmlTextWriter(sw))
                {
                    writer.WriteStartElement(SECTION_NAME);
                    writer.WriteAttributeString("UseEReceipt", UseEReceipt ? "1" : "0");
                    writer.WriteAttributeString("SmtpHost", SmtpHost);
                    writer.WriteAttributeString("SmtpPort", SmtpPort.ToString());
                    writer.WriteAttributeString("UserName", UserName);
                    // An empty password writes no attribute at all, so Decode later finds none and
                    // sets Password to null.
                    if (!string.IsNullOrEmpty(Password)) writer.WriteAttributeString("Password", Cryptographer.Protect(Password));
                    writer.WriteAttributeString("EmailFrom", EmailFrom);
                    writer.WriteAttributeString("EmailSubject", EmailSubject);
                    writer.WriteAttributeString("SmtpAuth", SmtpAuth.ToString());
                    writer.WriteAttributeString("RequireSecureConnection", RequireSecureConnection ? "1" : "0");
                    writer.WriteEndElement();
                }
                sw.Flush();
                return sw.ToString();
            }
        }
    }
}
