// Stand-in for Aspose.Email's MailAddress (a paid library, not used here): an address and its display name.
namespace Aspose.Email
{
    public class MailAddress
    {
        public MailAddress(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }

        public string Address { get; set; }
        public string DisplayName { get; set; }
    }
}
