// Stand-in for Aspose.Email's ContactSaveFormat (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat
    {
        Msg
    }
}
