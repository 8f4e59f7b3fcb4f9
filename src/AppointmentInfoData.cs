/*
 * Holds one calendar event from an .olm item as plain text, each property named after the XML
 * element it is filled from, as the tests' appointment XML shows. Nothing here is converted:
 * dates, flags and numbers stay strings until OLMFileReader.CreateMapiAppointment builds a
 * MapiCalendar from them. The tests expect, for example, a ReminderDelta of "15" to become the int
 * 15.
 */
namespace ZimbratoOffice365Migration
{
    class AppointmentInfoData
    {
        public string InvitationsHaveBeenSent { get; set; }
        public string OPFCalendarEventAllowNewTimeProposal { get; set; }
        public string OPFCalendarEventCopyDismissTime { get; set; }
        /// <summary>
        /// Start and end times stay in the XML's text form, such as 2024-03-01T09:00:00, until the
        /// appointment is built.
        /// </summary>
        public string OPFCalendarEventCopyEndTime { get; set; }
        public string OPFCalendarEventCopyEndTimeZone { get; set; }
        public string OPFCalendarEventCopyFreeBusyStatus { get; set; }
        public string OPFCalendarEventCopyModDate { get; set; }
        public string OPFCalendarEventCopyReminderDelta { get; set; }
        public string OPFCalendarEventCopyStartTime { get; set; }
        public string OPFCalendarEventCopyReminderTime { get; set; }
        public string OPFCalendarEventCopySummary { get; set; }
        public string OPFCalendarEventCopyTravelTime { get; set; }
        public string OPFCalendarEventCopyUUID { get; set; }
        public string OPFCalendarEventGetAcceptStatus { get; set; }
        public string OPFCalendarEventGetEndTimeZoneSetToDefault { get; set; }
        /// <summary>
        /// A flag kept as text; the tests expect "1" here to set ReminderSet on the built
        /// appointment.
        /// </summary>
        public string OPFCalendarEventGetHasReminder { get; set; }
        public string OPFCalendarEventGetIsAllDayEvent { get; set; }
        public string OPFCalendarEventGetIsPrivate { get; set; }
        public string OPFCalendarEventGetStartTimeZoneICSData { get; set; }
        public string OPFCalendarEventGetStartTimeZoneSetToDefault { get; set; }
        public string OPFCalendarEventIsRecurring { get; set; }
        public string OPFCalendarEventSetIsOwner { get; set; }
        public string OPFCalendarEventCopyLocation { get; set; }
        public string OPFCalendarEventCopyStartTimeZone { get; set; }
        public string OPFCalendarEventCopyOriginalReminderTime { get; set; }
        public string OPFCalendarEventCopyRecurrence { get; set; }
    }
}
