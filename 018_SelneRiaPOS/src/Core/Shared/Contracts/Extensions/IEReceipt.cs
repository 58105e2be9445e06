/*
 * Extension settings for electronic receipts: SMTP host, port, user name and password, and the
 * sender address and subject for the mail, plus a service URL with a list of tokens. Every member
 * is read-write.
 */
using SelneRia.POS.Core.Shared.MetaData;
using System;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IEReceipt", "eReceipt", "D74BAD0F-5807-42BE-8A58-13AD433AF348", true, false, "Extension")]
    public interface IEReceipt
    {
        String SMTPHost { get; set; }
        Int32 SMTPPort { get; set; }
        String SMTPUserName { get; set; }
        String SMTPPassword { get; set; }
        String EmailFROM { get; set; }
        String EmailSUBJ { get; set; }
        String ServiceURL { get; set; }
        List<String> ServiceToken { get; set; }
    }
}
