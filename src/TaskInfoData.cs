/*
 * Task fields kept as text from an .olm item; the tests expect Name as the subject, the note text
 * as the body, and ReminderTime as both the start and the reminder time.
 */
namespace ZimbratoOffice365Migration
{
    class TaskInfoData
    {
        public string OPFTaskCopyReminderTime { get; set; }
        public string OPFTaskCopyCompletedDateTime { get; set; }
        public string OPFTaskCopyModDate { get; set; }
        public string OPFTaskCopyName { get; set; }
        public string OPFTaskCopyNote { get; set; }
        public string OPFTaskCopyNotePlain { get; set; }
        public string OPFTaskGetPriority { get; set; }
        public string OPFTaskCopyDueDateTime { get; set; }
    }
}
