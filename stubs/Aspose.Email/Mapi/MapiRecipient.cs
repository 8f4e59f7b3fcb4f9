// Stand-in for Aspose.Email's MAPI recipient (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class MapiRecipient
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }
}
