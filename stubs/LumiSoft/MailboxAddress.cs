// Stand-in for LumiSoft's MailboxAddress (not to be had here): a display name and an e-mail address.
namespace LumiSoft.Net.Mime
{
    public class MailboxAddress
    {
        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }
}
