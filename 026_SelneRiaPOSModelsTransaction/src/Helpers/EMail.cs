using System;
using System.Net;
using System.Net.Mail;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Models.Transaction.Helpers
{
    /// <summary>
    /// Sends mail through the SMTP server of the SMTP section of RMHPOS.config.
    /// </summary>
    public static class EMail
    {
        /// <summary>
        /// Sends an HTML mail from RHSettings.EmailFrom. The callback sees the message before it
        /// is sent. On failure errorMessage holds the reason and the result is false.
        /// </summary>
        public static bool SendHtmlEmail(string emailAddress, string htmlContent, string emailSubject, ref string errorMessage, GetMailMessageCallbackHandler callback)
        {
            try
            {
                using (var message = new MailMessage(RHSettings.EmailFrom, emailAddress, emailSubject, htmlContent) { IsBodyHtml = true })
                using (var client = new SmtpClient(RHSettings.SmtpHost, RHSettings.SmtpPort))
                {
                    switch (RHSettings.SmtpAuth)
                    {
                        case RHSettings.SmtpAuthentication.Default:
                            client.UseDefaultCredentials = true;
                            break;
                        case RHSettings.SmtpAuthentication.Custom:
                            client.Credentials = new NetworkCredential(RHSettings.SmtpUserName, RHSettings.SmtpPassword);
                            break;
                    }

                    callback?.Invoke(message);
                    client.Send(message);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
