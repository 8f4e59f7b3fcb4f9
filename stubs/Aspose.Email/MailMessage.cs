// Stand-in for Aspose.Email's MailMessage (a paid library, not used here): an e-mail message read from an .eml file with MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; set; } = new MailAddressCollection();
        public MailAddressCollection CC { get; set; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public DateTime Date { get; set; }
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();

        /// <summary>
        /// Reads the file only as MIME through MimeKit, whereas Aspose's MailMessage.Load also
        /// accepts formats such as Outlook .msg.
        /// </summary>
        public static MailMessage Load(string fileName)
        {
            MimeMessage mime = MimeMessage.Load(fileName);
            MailMessage message = new MailMessage();
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null)
            {
                message.From = new MailAddress(from.Address, from.Name);
            }
            AddAddresses(message.To, mime.To);
            AddAddresses(message.CC, mime.Cc);
            AddAddresses(message.Bcc, mime.Bcc);
            message.Subject = mime.Subject;
            message.Body = mime.TextBody;
            message.HtmlBody = mime.HtmlBody;
            message.Date = mime.Date.LocalDateTime;
            foreach (MimePart part in mime.Attachments.OfType<MimePart>())
            {
                using (MemoryStream content = new MemoryStream())
                {
                    part.Content.DecodeTo(content);
                    message.Attachments.Add(new Attachment(part.FileName, content.ToArray()));
                }
            }
            return message;
        }

        private static void AddAddresses(MailAddressCollection target, InternetAddressList source)
        {
            foreach (MailboxAddress mailbox in source.Mailboxes)
            {
                target.Add(new MailAddress(mailbox.Address, mailbox.Name));
            }
        }
    }
}
