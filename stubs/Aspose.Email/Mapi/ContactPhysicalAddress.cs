// Stand-in for Aspose.Email's contact postal address (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactPhysicalAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }
}
