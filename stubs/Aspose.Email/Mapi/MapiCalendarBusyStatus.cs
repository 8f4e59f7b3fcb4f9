// Stand-in for Aspose.Email's MapiCalendarBusyStatus (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public enum MapiCalendarBusyStatus
    {
        Free,
        Tentative,
        Busy,
        OutOfOffice
    }
}
