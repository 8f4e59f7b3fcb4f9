// Stand-in for Aspose.Email's appointment attendees (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class CalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
    }
}
