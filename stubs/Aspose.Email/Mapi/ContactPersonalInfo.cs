// Stand-in for Aspose.Email's contact personal fields (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactPersonalInfo
    {
        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string SpouseName { get; set; }
        public string[] Children { get; set; } = new string[1];
    }
}
