// Stand-in for Aspose.Email's contact e-mail addresses and fax numbers (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactElectronicAddresses
    {
        public ContactElectronicAddress Email1 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email2 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email3 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress DefaultEmailAddress { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress BusinessFax { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress HomeFax { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress PrimaryFax { get; set; } = new ContactElectronicAddress();
    }
}
