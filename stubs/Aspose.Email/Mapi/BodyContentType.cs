// Stand-in for Aspose.Email's BodyContentType (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        Html
    }
}
