// Stand-in for Aspose.Email's AppointmentSaveFormat (a paid library, not used here).
namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Msg
    }
}
