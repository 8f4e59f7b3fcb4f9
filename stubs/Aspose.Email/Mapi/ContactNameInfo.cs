// Stand-in for Aspose.Email's contact name fields (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactNameInfo
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Nickname { get; set; }
        public string Generation { get; set; }
    }
}
