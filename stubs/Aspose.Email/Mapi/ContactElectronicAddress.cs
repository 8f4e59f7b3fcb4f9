// Stand-in for Aspose.Email's contact e-mail address or fax number (a paid library, not used here).
// A string assigned to one becomes its e-mail address.
namespace Aspose.Email.Mapi
{
    public class ContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }

        public static implicit operator ContactElectronicAddress(string emailAddress)
        {
            return new ContactElectronicAddress { EmailAddress = emailAddress };
        }
    }
}
