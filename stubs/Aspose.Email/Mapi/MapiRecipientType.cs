// Stand-in for Aspose.Email's MapiRecipientType (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public enum MapiRecipientType
    {
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }
}
