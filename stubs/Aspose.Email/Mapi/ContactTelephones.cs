// Stand-in for Aspose.Email's contact phone numbers (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
    }
}
