/*
 * One parsed .olm item. Its messagetype, such as "email" or "note", decides whether Program reads
 * MessageInfo or the matching list.
 */
using System.Collections.Generic;

namespace ZimbratoOffice365Migration
{
    class OLMMessageInfo
    {
        public string messagetype { get; set; }
        public EmailInfoData MessageInfo { get; set; }
        public List<ContactInfoData> ContactInfo { get; set; }
        public List<AppointmentInfoData> appointmentList { get; set; }
        public List<TaskInfoData> taskList { get; set; }
        public List<NoteInfoData> noteList { get; set; }
    }
}
