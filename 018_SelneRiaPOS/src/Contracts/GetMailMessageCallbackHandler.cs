/*
 * Callback signature that receives a System.Net.Mail MailMessage and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    using System.Net.Mail;

    public delegate void GetMailMessageCallbackHandler(MailMessage mailMessage);
}
