/*
 * Holds one email read from an .olm item, with addresses as OLMEmailAddress lists and every other
 * field as unconverted text. The tests expect CreateMapiMessage to map From to the sender, To and
 * CC to recipients in that order, ReceivedTime to the delivery time, and listed attachments to
 * attachments.
 */
using System.Collections.Generic;

namespace ZimbratoOffice365Migration
{
    class EmailInfoData
    {
        public List<Attachments> EmailAttachments { get; set; }
        public string TextBody { get; set; }
        public List<OLMEmailAddress> FromEmailAddress { get; set; }
        public string FlagStatus { get; set; }
        public string HTMLBody { get; set; }
        public string ModDate { get; set; }
        public string ReceivedTime { get; set; }
        public string SentTime { get; set; }
        public string CompletedDateTime { get; set; }
        public string DueDateTime { get; set; }
        public string StartDateTime { get; set; }
        public string ReminderDateTime { get; set; }
        public string ReceivedRepresentingName { get; set; }
        public string Subject { get; set; }
        public string Topic { get; set; }
        public List<OLMEmailAddress> CcEmailAddress { get; set; }
        public List<OLMEmailAddress> ToEmailAddress { get; set; }
        public List<OLMEmailAddress> BCCEmailAddress { get; set; }
        public List<OLMEmailAddress> ReplyToAddresses { get; set; }
        public List<OLMEmailAddress> SenderAddress { get; set; }
        public string CalendarAcceptStatus { get; set; }
        public string ReplyTo { get; set; }
        /// <summary>
        /// A flag kept as text; the tests expect BodyHtml to be filled only once this is "1", even
        /// though HTMLBody was already read.
        /// </summary>
        public string HasHTML { get; set; }
        public string HasRichText { get; set; }
        public string IsRead { get; set; }
        public string Encoding { get; set; }
        public string Priority { get; set; }
        public string WasSent { get; set; }
        public string IsCalendarMessage { get; set; }
        public string IsMeeting { get; set; }
        public string IsOutgoing { get; set; }
        public string IsOutgoingMeetingResponse { get; set; }
    }
}
