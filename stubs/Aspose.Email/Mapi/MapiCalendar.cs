// Stand-in for Aspose.Email's MapiCalendar (a paid library, not used here): an appointment.
using System;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public class MapiCalendar : MapiItem
    {
        public MapiCalendar()
        {
            MessageClass = "IPM.Appointment";
        }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }
        public int ReminderDelta { get; set; }
        public string ReminderFileParameter { get; set; }
        public bool ReminderSet { get; set; }
        public MapiRecipientCollection Recipients { get; set; } = new MapiRecipientCollection();
        public CalendarAttendees Attendees { get; set; } = new CalendarAttendees();

        /// <summary>
        /// Ignores format, whereas Aspose writes the ICS or MSG format it names.
        /// </summary>
        public void Save(string fileName, AppointmentSaveFormat format)
        {
            SaveItem(fileName);
        }
    }
}
