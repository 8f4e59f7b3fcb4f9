// Stand-in for LumiSoft's Mime (not to be had here): a message that MimeKit writes to an .eml file.
using MimeKit;

namespace LumiSoft.Net.Mime
{
    public class Mime
    {
        public MimeEntity MainEntity { get; set; } = new MimeEntity();

        public void ToFile(string fileName)
        {
            MimeMessage message = new MimeMessage();
            AddAddresses(message.From, MainEntity.From);
            AddAddresses(message.To, MainEntity.To);
            AddAddresses(message.Cc, MainEntity.Cc);
            AddAddresses(message.Bcc, MainEntity.Bcc);
            if (MainEntity.Date != default(System.DateTime))
            {
                message.Date = MainEntity.Date;
            }
            message.Subject = MainEntity.Subject ?? "";
            // The body is always empty plain text here, whereas LumiSoft's ToFile writes the
            // entity's own body.
            message.Body = new TextPart("plain") { Text = "" };
            message.WriteTo(fileName);
        }

        private static void AddAddresses(InternetAddressList target, AddressList source)
        {
            if (source != null)
            {
                foreach (MailboxAddress mailbox in source)
                {
                    target.Add(new MimeKit.MailboxAddress(mailbox.DisplayName, mailbox.EmailAddress ?? ""));
                }
            }
        }
    }
}
