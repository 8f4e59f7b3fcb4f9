// Stand-in for Aspose.Email's TaskSaveFormat (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public enum TaskSaveFormat
    {
        Msg
    }
}
