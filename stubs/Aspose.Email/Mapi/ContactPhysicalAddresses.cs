// Stand-in for Aspose.Email's contact postal addresses (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactPhysicalAddresses
    {
        public ContactPhysicalAddress HomeAddress { get; set; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress WorkAddress { get; set; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress OtherAddress { get; set; } = new ContactPhysicalAddress();
    }
}
