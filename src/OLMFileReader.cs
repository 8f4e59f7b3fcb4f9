/*
 * Turns exported mailbox items into Aspose.Email MAPI objects from two kinds of input: XML item
 * files taken from an OLM archive, and JSON metadata files. XML files already extracted under
 * tempPath are cleaned by RemoveUnSignedChar, parsed by ParseOLMFile into email, contact,
 * appointment, task and note data, and mapped by the CreateMapi methods, which undo the cleaning
 * with ReverseUnSignedChar. JSON files are flattened by LoadZimbraMetaData, and LoadZimbraMessage
 * or ExtractZimbraMessage fills a contact, calendar item or task, saves it as MSG in tempPath and
 * reloads it as a MapiMessage. tempPath and zipfile must be set before any file work. Most
 * failures are swallowed, so callers receive empty or partly filled objects.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.Globalization;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;
using SevenZip;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ZimbratoOffice365Migration
{
    /// <summary>
    /// Holds per-run state that most methods read: the working folder, the open archive and the
    /// last-built MAPI items. LoadZimbraMessage, both ExtractZimbraMessage overloads and
    /// CreateMapiMessage write fixed file names such as testcontact.msg and empemail.eml under
    /// tempPath, so two conversions running against the same tempPath at once would write the same
    /// intermediate files; one instance serves one conversion at a time.
    /// </summary>
    class OLMFileReader
    {
        /// <summary>
        /// Written into dti.LongTimePattern on every convertStringToDateTime call; both fields are
        /// static, so every instance shares them.
        /// </summary>
        private static string dateFormat = "yyyy-MM-dd HH:mm:ss";
        private static System.Globalization.DateTimeFormatInfo dti = new System.Globalization.DateTimeFormatInfo();
        public bool isFolderSelectionOption { get; set; }
        /// <summary>
        /// Working folder for all file work: OLM item files and attachments are read from it, the
        /// MessagePrivew folder is created inside it, and the temporary EML and MSG files are
        /// written to it. Paths are built by appending a backslash and a name, so it must be set
        /// before any method that reads, extracts or writes files.
        /// </summary>
        public string tempPath { get; set; }
        public bool IgnoreMetafile { get; set; }
        /// <summary>
        /// Archive that WriteOLMAttachment, both ExtractZimbraFileList overloads and the
        /// entry-based ExtractZimbraMessage extract from; the caller has to open it before those
        /// calls, and nothing in this class closes it.
        /// </summary>
        public SevenZip.SevenZipExtractor zipfile { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        /// <summary>
        /// WriteOLMAttachment takes its own list argument with this same name and searches that
        /// argument, not this property.
        /// </summary>
        public List<OLMFileInfo> olmfileInfo { get; set; }
        /// <summary>
        /// These three properties are replaced with new objects whenever an ExtractZimbraMessage
        /// overload reads a metadata file, so after such a call they hold the items built from that
        /// file. LoadZimbraMessage and the CreateMapi methods use locals of their own and leave
        /// these properties as they were.
        /// </summary>
        public Aspose.Email.Mapi.MapiCalendar mapiCalendar { get; set; }
        public Aspose.Email.Mapi.MapiTask mapiTask { get; set; }
        public Aspose.Email.Mapi.MapiContact mapiContact { get; set; }

        /// <summary>
        /// Builds a note from parsed OLM note data: the title becomes Subject and the text becomes
        /// Body, each decoded by ReverseUnSignedChar so the placeholders and XML entities left by
        /// RemoveUnSignedChar are turned back into plain characters. A null argument or empty
        /// fields leave the matching parts unset; creation and modification dates are not copied
        /// onto the note.
        /// </summary>
        public Aspose.Email.Mapi.MapiNote CreateMapiNote(NoteInfoData noteInfoData)
        {
            Aspose.Email.Mapi.MapiNote mapiNote = new Aspose.Email.Mapi.MapiNote();
            if (noteInfoData != null)
            {
                // Any exception is swallowed and the note is returned with whatever was assigned
                // before it, so callers always receive a note object and never an exception from
                // this method.
                try
                {
                    //Title (copy)               
                    if (!string.IsNullOrEmpty(noteInfoData.OPFNoteCopyTitle))
                    {
                        // For example a stored title Q --AND--amp; A is decoded to Q & A: the
                        // placeholder first becomes &amp; and the entity step that follows then
                        // turns it into &.
                        mapiNote.Subject = ReverseUnSignedChar(noteInfoData.OPFNoteCopyTitle);
                    }
                    //Text (copy)               
                    if (!string.IsNullOrEmpty(noteInfoData.OPFNoteCopyText))
                    {
                        mapiNote.Body = ReverseUnSignedChar(noteInfoData.OPFNoteCopyText);
                    }
                }
                catch (Exception ex)
                {

                }
            }
            return mapiNote;
        }

        /// <summary>
        /// Import task info to mapi task type
        /// </summary>
        /// <param name="taskInfoData"></param>
        public Aspose.Email.Mapi.MapiTask CreateMapiTask(TaskInfoData taskInfoData)
        {
            // A fresh task is returned even for null input; only reminder time, start date,
            // subject, body and due date are filled from taskInfoData.
            Aspose.Email.Mapi.MapiTask mapiTask = new Aspose.Email.Mapi.MapiTask();
            if (taskInfoData != null)
            {
                // All steps share one try, so if convertStringToDateTime throws on the reminder
                // time (a string DateTime.Parse rejects), subject, body and due date are never set
                // and the partly built task is returned as it stands.
                try
                {
                    // The reminder time feeds both ReminderTime and StartDate, so a task without a
                    // reminder gets no start date here. Values go through convertStringToDateTime,
                    // e.g. 1970-01-01T09:30:00 is read as 1970-01-01 09:30:00 in the current
                    // culture.
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyReminderTime))
                    {
                        //Reminder time
                        mapiTask.ReminderTime = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                        //Start time
                        mapiTask.StartDate = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                    }
                    //CompletedDate
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyCompletedDateTime))
                    {
                        string completedDate = taskInfoData.OPFTaskCopyCompletedDateTime;
                    }
                    //Datemod
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyModDate))
                    {
                        string dateMod = taskInfoData.OPFTaskCopyModDate;
                    }
                    //Set task subject
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyName))
                    {
                        // The task name becomes the subject after decoding; an empty or absent
                        // name leaves the subject unset.
                        mapiTask.Subject = ReverseUnSignedChar(taskInfoData.OPFTaskCopyName);
                    }
                    //Set note 
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyNote))
                    {
                        // The rich note is written first; when a plain note is also present, the
                        // next block overwrites Body with it.
                        mapiTask.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNote);
                    }
                    //Set note 
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyNotePlain))
                    {
                        // Assigned after OPFTaskCopyNote, so a plain note, when present, is the
                        // body the task keeps.
                        mapiTask.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNotePlain);
                    }
                    //Set task priority
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskGetPriority))
                    {
                        string priority = ReverseUnSignedChar(taskInfoData.OPFTaskGetPriority);
                    }
                    //Due date
                    if (!string.IsNullOrEmpty(taskInfoData.OPFTaskCopyDueDateTime))
                    {
                        // Parsed last, so a due date that DateTime.Parse rejects only stops this
                        // step; everything before it has already been set on the task.
                        mapiTask.DueDate = convertStringToDateTime(taskInfoData.OPFTaskCopyDueDateTime);
                    }
                }
                catch (Exception)
                {
                }
            }
            return mapiTask;
        }

        /// <summary>
        ///  Import appointment info to mapi calendar type
        /// </summary>
        /// <param name="appointmentInfoData"></param>
        public Aspose.Email.Mapi.MapiCalendar CreateMapiAppointment(AppointmentInfoData appointmentInfoData)
        {
            // A fresh calendar item is returned even for null input. Only end and start times,
            // reminder delta, reminder text, subject, location and the reminder flag are written
            // onto it.
            Aspose.Email.Mapi.MapiCalendar mapiCalendar = new Aspose.Email.Mapi.MapiCalendar();
            if (appointmentInfoData != null)
            {
                // Steps run in source order under one try, so a single failure stops every later
                // step: an end time that DateTime.Parse rejects leaves reminder delta, start time,
                // subject, location and reminder flag all unset.
                try
                {
                    //Invitation sent
                    if (!string.IsNullOrEmpty(appointmentInfoData.InvitationsHaveBeenSent))
                    {
                        string InvitationsHaveBeenSent = appointmentInfoData.InvitationsHaveBeenSent;
                    }
                    //Allow new proposal
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventAllowNewTimeProposal))
                    {
                        string OPFCalendarEventAllowNewTimeProposal = appointmentInfoData.OPFCalendarEventAllowNewTimeProposal;
                    }
                    //Dismiss time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyDismissTime))
                    {
                        string OPFCalendarEventCopyDismissTime = appointmentInfoData.OPFCalendarEventCopyDismissTime;
                    }

                    //End time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTime))
                    {
                        // The end time is parsed before the start time; both go through
                        // convertStringToDateTime, which replaces T with a space and parses in the
                        // current culture.
                        mapiCalendar.EndDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyEndTime);
                    }
                    //End time zone ics data
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTimeZone))
                    {
                        string OPFCalendarEventCopyEndTimeZone = appointmentInfoData.OPFCalendarEventCopyEndTimeZone;
                    }
                    //Free busy status
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus))
                    {
                        string OPFCalendarEventCopyFreeBusyStatus = appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus;
                    }
                    //Moddate
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyModDate))
                    {
                        string OPFCalendarEventCopyModDate = appointmentInfoData.OPFCalendarEventCopyModDate;
                    }
                    //Reminder delta
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderDelta))
                    {
                        // Decoded first, then parsed as a whole number: 15 becomes 15, while 1.5
                        // or an empty decoded result throws FormatException and ends the try, so
                        // start time, subject and the rest are skipped.
                        mapiCalendar.ReminderDelta = Int32.Parse(ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderDelta));
                    }
                    //Start time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTime))
                    {
                        mapiCalendar.StartDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyStartTime);
                    }
                    //ExReminder time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderTime))
                    {
                        // The reminder time is decoded but not parsed as a date; its text is
                        // stored in ReminderFileParameter exactly as decoded.
                        mapiCalendar.ReminderFileParameter = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderTime);
                    }
                    //Subject
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopySummary))
                    {
                        // The OPF summary becomes the subject, decoded in the same way as task and
                        // note titles.
                        mapiCalendar.Subject = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopySummary);
                    }
                    //Travel time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyTravelTime))
                    {
                        string OPFCalendarEventCopyTravelTime = appointmentInfoData.OPFCalendarEventCopyTravelTime;
                    }
                    //UUID
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyUUID))
                    {
                        string OPFCalendarEventCopyUUID = appointmentInfoData.OPFCalendarEventCopyUUID;
                    }
                    //Accept status
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetAcceptStatus))
                    {
                        string GetAcceptStatus = appointmentInfoData.OPFCalendarEventGetAcceptStatus;
                    }
                    //End time zone is default
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault))
                    {
                        string OPFCalendarEventGetEndTimeZoneSetToDefault = appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault;
                    }
                    //Has reminder
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetHasReminder))
                    {
                        // Only the exact decoded string 1 turns the reminder on; any other
                        // non-empty value, such as 0 or true, turns it off, and an absent value
                        // leaves whatever default the calendar object starts with.
                        if (ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventGetHasReminder) == "1")
                        {
                            mapiCalendar.ReminderSet = true;
                        }
                        else
                        {
                            mapiCalendar.ReminderSet = false;
                        }
                    }
                    //All day event
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsAllDayEvent))
                    {
                        string GetIsAllDayEvent = appointmentInfoData.OPFCalendarEventGetIsAllDayEvent;
                    }
                    //Is private
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsPrivate))
                    {
                        string GetIsPrivate = appointmentInfoData.OPFCalendarEventGetIsPrivate;
                    }
                    //Start time zone ics data
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData))
                    {
                        string OPFCalendarEventGetStartTimeZoneICSData = appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData;
                    }
                    //Start time zone is default
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault))
                    {
                        string OPFCalendarEventGetStartTimeZoneSetToDefault = appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault;
                    }
                    //Is recurring
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventIsRecurring))
                    {
                        string OPFCalendarEventIsRecurring = appointmentInfoData.OPFCalendarEventIsRecurring;
                    }
                    //Set is owner
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventSetIsOwner))
                    {
                        string OPFCalendarEventSetIsOwner = appointmentInfoData.OPFCalendarEventSetIsOwner;
                    }
                    //Location
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyLocation))
                    {
                        // Location is decoded with ReverseUnSignedChar in the same way as the
                        // subject.
                        mapiCalendar.Location = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyLocation);
                    }
                    //Start time zone
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTimeZone))
                    {
                        string StartTimeZone = appointmentInfoData.OPFCalendarEventCopyStartTimeZone;
                    }
                    //Original reminder time
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime))
                    {
                        string OriginalReminderTime = appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime;
                    }
                    //Recurrence
                    if (!string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyRecurrence))
                    {
                        string Recurrence = appointmentInfoData.OPFCalendarEventCopyRecurrence;
                    }
                }
                catch (Exception ex)
                {

                }
            }
            return mapiCalendar;
        }

        /// <summary>
        ///  Import contact info to mapi contact type
        /// </summary>
        /// <param name="contactInfoData"></param>
        public Aspose.Email.Mapi.MapiContact CreateMapiContact(ContactInfoData contactInfoData)
        {
            // Maps parsed contact fields onto a new MapiContact; null input returns it empty. Only
            // the four address-list steps have their own try blocks, so an anniversary or birthday
            // that DateTime.Parse rejects throws out of this method to the caller and the
            // remaining fields are not mapped.
            Aspose.Email.Mapi.MapiContact mapiContact = new Aspose.Email.Mapi.MapiContact();
            StringBuilder sb = new StringBuilder();
            //set email
            if (contactInfoData != null)
            {
                // EmailAddressToString serves only as a non-empty test here: a list whose single
                // entry has neither name nor address gives an empty string, and the step is
                // skipped.
                if (contactInfoData.OPFContactCopyDefaultEmailAddress != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultEmailAddress)))
                {
                    try
                    {
                        // EmailAddressToMailAddressCollection drops entries whose MailAddress
                        // constructor throws, so emailaddresses[0] is the first entry that
                        // converted, which need not be the first entry of the parsed list.
                        Aspose.Email.MailAddressCollection emailaddresses = EmailAddressToMailAddressCollection(contactInfoData.OPFContactCopyDefaultEmailAddress);
                        if (emailaddresses != null && emailaddresses.Count > 0)
                        {
                            // Only the first converted address of the list is used; any further
                            // entries are dropped.
                            mapiContact.ElectronicAddresses.Email1.DisplayName = emailaddresses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email1.EmailAddress = emailaddresses[0].Address;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                //set email IM
                if (contactInfoData.OPFContactCopyDefaultIMAddress != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultIMAddress)))
                {
                    // The IM address list fills DefaultEmailAddress rather than one of the
                    // numbered Email slots, using the same first-entry rule as above.
                    try
                    {
                        Aspose.Email.MailAddressCollection emailaddresses = EmailAddressToMailAddressCollection(contactInfoData.OPFContactCopyDefaultIMAddress);
                        if (emailaddresses != null && emailaddresses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.DisplayName = emailaddresses[0].DisplayName;
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = emailaddresses[0].Address;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                //set email list 1
                if (contactInfoData.OPFContactCopyEmailAddressList != null)
                {

                }
                // Address list 1 fills Email2 and address list 2 below fills Email3, keeping
                // Email1 for the default address.
                if (contactInfoData.OPFContactCopyEmailAddressList1 != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList1)))
                {
                    try
                    {
                        Aspose.Email.MailAddressCollection emailaddresses = EmailAddressToMailAddressCollection(contactInfoData.OPFContactCopyEmailAddressList1);
                        if (emailaddresses != null && emailaddresses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.Email2.DisplayName = emailaddresses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email2.EmailAddress = emailaddresses[0].Address;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                //set email list 2
                if (contactInfoData.OPFContactCopyEmailAddressList2 != null && !string.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList2)))
                {
                    // Same first-entry rule as list 1, written to Email3; a failure here is
                    // swallowed and the remaining fields are still mapped.
                    try
                    {
                        Aspose.Email.MailAddressCollection emailaddresses = EmailAddressToMailAddressCollection(contactInfoData.OPFContactCopyEmailAddressList2);
                        if (emailaddresses != null && emailaddresses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.Email3.DisplayName = emailaddresses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email3.EmailAddress = emailaddresses[0].Address;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                //set email
                if (contactInfoData.OPFContactCopyIMAddressList != null)
                {

                }
                //date due                
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyDueDateTime))
                {
                    string duedate = contactInfoData.OPFContactCopyDueDateTime;
                }
                //date start
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyStartDateTime))
                {
                    string startDate = contactInfoData.OPFContactCopyStartDateTime;
                }
                //WeddingAnniversary
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAnniversary))
                {
                    // convertStringToDateTime turns T into a space and uses DateTime.Parse in the
                    // current culture, so 1970-01-01T00:00:00 parses; this call has no try around
                    // it, so a rejected value throws out of CreateMapiContact.
                    mapiContact.Events.WeddingAnniversary = convertStringToDateTime(contactInfoData.OPFContactCopyAnniversary);
                }
                //Assistant phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAssistantPhone))
                {
                    // Assistant phone and business fax are the only contact fields decoded with
                    // ReverseUnSignedChar; the other fields are copied exactly as ParseContactData
                    // stored them.
                    mapiContact.Telephones.AssistantTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyAssistantPhone);
                }
                //OPFContactCopyAstrologySign
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAstrologySign))
                {
                    string sign = contactInfoData.OPFContactCopyAstrologySign;
                }
                //OPFContactCopyBloodType
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBloodType))
                {
                    string blood = contactInfoData.OPFContactCopyBloodType;
                }
                //Business fax
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessFax))
                {
                    // The business fax goes to the BusinessFax entry of ElectronicAddresses rather
                    // than to Telephones.
                    mapiContact.ElectronicAddresses.BusinessFax.FaxNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessFax);
                }
                //Business home page
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessHomePage))
                {
                    // Copied without ReverseUnSignedChar, unlike the assistant phone and business
                    // fax above.
                    mapiContact.PersonalInfo.BusinessHomePage = contactInfoData.OPFContactCopyBusinessHomePage;
                }
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone2))
                {
                    mapiContact.Telephones.Business2TelephoneNumber = contactInfoData.OPFContactCopyBusinessPhone2;
                }
                //age
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyAge))
                {
                    string age = contactInfoData.OPFContactCopyAge;
                }
                //date birthday
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBirthday))
                {
                    // Same conversion and failure rule as the anniversary above: a value
                    // DateTime.Parse rejects throws to the caller.
                    mapiContact.Events.Birthday = convertStringToDateTime(contactInfoData.OPFContactCopyBirthday);
                }
                //Business City
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCity))
                {
                    // Work address parts (city, country, state, street and postal code) are filled
                    // one at a time into WorkAddress, each only when its field is present.
                    mapiContact.PhysicalAddresses.WorkAddress.City = contactInfoData.OPFContactCopyBusinessCity;
                }
                //Business Company
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCompany))
                {
                    mapiContact.ProfessionalInfo.CompanyName = contactInfoData.OPFContactCopyBusinessCompany;
                }
                //Business phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone))
                {
                    mapiContact.Telephones.BusinessTelephoneNumber = contactInfoData.OPFContactCopyBusinessPhone;
                }
                //Cell phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCellPhone))
                {
                    mapiContact.Telephones.MobileTelephoneNumber = contactInfoData.OPFContactCopyCellPhone;
                }
                //Business Country 
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCountry))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Country = contactInfoData.OPFContactCopyBusinessCountry;
                }
                //Business department
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessDepartment))
                {
                    mapiContact.ProfessionalInfo.DepartmentName = contactInfoData.OPFContactCopyBusinessDepartment;
                }

                //Business office
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessOffice))
                {
                    mapiContact.ProfessionalInfo.OfficeLocation = contactInfoData.OPFContactCopyBusinessOffice;
                }
                //Business State
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessState))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = contactInfoData.OPFContactCopyBusinessState;
                }
                //Business Street
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessStreetAddress))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Street = contactInfoData.OPFContactCopyBusinessStreetAddress;
                }
                //OPFContactCopyBusinessTitle
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessTitle))
                {
                    // ProfessionalInfo.Title is written here and again from OPFContactCopyTitle
                    // further down, so when both are present the later OPFContactCopyTitle value
                    // is the one kept.
                    mapiContact.ProfessionalInfo.Title = contactInfoData.OPFContactCopyBusinessTitle;
                }
                //OPFContactCopyBusinessZip
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessZip))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.PostalCode = contactInfoData.OPFContactCopyBusinessZip;
                }
                //OPFContactCopyDisplayName
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyDisplayName))
                {
                    // Display, given, middle and family names map to NameInfo; nickname and suffix
                    // further down are stored there too.
                    mapiContact.NameInfo.DisplayName = contactInfoData.OPFContactCopyDisplayName;
                }
                //Firstname
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyFirstName))
                {
                    mapiContact.NameInfo.GivenName = contactInfoData.OPFContactCopyFirstName;
                }
                //lastname
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyLastName))
                {
                    mapiContact.NameInfo.Surname = contactInfoData.OPFContactCopyLastName;
                }
                //Moddate
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyModDate))
                {
                    string modDate = contactInfoData.OPFContactCopyModDate;

                }
                //Notes
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNotes))
                {
                    // Rich notes are assigned first; a plain notes value in the next block
                    // replaces them.
                    mapiContact.Body = contactInfoData.OPFContactCopyNotes;
                }
                //Notes text
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNotesPlain))
                {
                    // Set after OPFContactCopyNotes, so the plain notes win whenever both exist.
                    mapiContact.Body = contactInfoData.OPFContactCopyNotesPlain;
                }
                //Flagstatus
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactGetFlagStatus))
                {
                    string flagStatus = contactInfoData.OPFContactGetFlagStatus;

                }
                //Type
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactType))
                {
                    string contactType = contactInfoData.OPFContactType;

                }
                //Home city
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeCity))
                {
                    // Home address parts fill HomeAddress one field at a time, each only when
                    // present.
                    mapiContact.PhysicalAddresses.HomeAddress.City = contactInfoData.OPFContactCopyHomeCity;
                }
                //Home State
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeState))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = contactInfoData.OPFContactCopyHomeState;
                }
                //Home street address 
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeStreetAddress))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.Street = contactInfoData.OPFContactCopyHomeStreetAddress;
                }
                //Home zip
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeZip))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.PostalCode = contactInfoData.OPFContactCopyHomeZip;
                }
                //children            
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyChildren))
                {
                    // The whole children string is stored in the first slot of Children rather
                    // than being split into separate names.
                    mapiContact.PersonalInfo.Children[0] = contactInfoData.OPFContactCopyChildren;
                }
                //OPFContactCopyCustom1Data
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustom1Data))
                {
                    string Custom1Data = contactInfoData.OPFContactCopyCustom1Data;
                }
                //OPFContactCopyCustom2Data
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustom2Data))
                {
                    string Custom2Data = contactInfoData.OPFContactCopyCustom2Data;
                }
                //OPFContactCopyCustom3Data
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustom3Data))
                {
                    string Custom3Data = contactInfoData.OPFContactCopyCustom3Data;
                }
                //OPFContactCopyCustom4Data
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustom4Data))
                {
                    string Custom4Data = contactInfoData.OPFContactCopyCustom4Data;
                }
                //OPFContactCopyCustom5Data
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustom5Data))
                {
                    string Custom5Data = contactInfoData.OPFContactCopyCustom5Data;
                }
                //OPFContactCopyCustomDate1
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomDate1))
                {
                    string CustomDate1 = contactInfoData.OPFContactCopyCustomDate1;
                }
                //OPFContactCopyCustomDate2
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomDate2))
                {
                    string CustomDate2 = contactInfoData.OPFContactCopyCustomDate2;
                }
                //OPFContactCopyCustomDate3
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomDate3))
                {
                    string CustomDate3 = contactInfoData.OPFContactCopyCustomDate3;
                }
                //OPFContactCopyCustomPhone1
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomPhone1))
                {
                    string CustomPhone1 = contactInfoData.OPFContactCopyCustomPhone1;
                }
                //OPFContactCopyCustomPhone2
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomPhone2))
                {
                    string CustomPhone2 = contactInfoData.OPFContactCopyCustomPhone2;
                }
                //OPFContactCopyCustomPhone3
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomPhone3))
                {
                    string CustomPhone3 = contactInfoData.OPFContactCopyCustomPhone3;
                }
                //OPFContactCopyCustomPhone4
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyCustomPhone4))
                {
                    string CustomPhone4 = contactInfoData.OPFContactCopyCustomPhone4;
                }
                //OPFContactCopyFuriganaChildrensNames
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyFuriganaChildrensNames))
                {
                    string FuriganaChildrensNames = contactInfoData.OPFContactCopyFuriganaChildrensNames;
                }
                //Home fax
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeFax))
                {
                    // Home fax goes to the HomeFax entry of ElectronicAddresses.
                    mapiContact.ElectronicAddresses.HomeFax.FaxNumber = contactInfoData.OPFContactCopyHomeFax;
                }
                //Home phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone))
                {
                    mapiContact.Telephones.HomeTelephoneNumber = contactInfoData.OPFContactCopyHomePhone;
                }
                //Home phone 2
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone2))
                {
                    mapiContact.Telephones.Home2TelephoneNumber = contactInfoData.OPFContactCopyHomePhone2;
                }
                //Personal home page
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeWebPage))
                {
                    mapiContact.PersonalInfo.PersonalHomePage = contactInfoData.OPFContactCopyHomeWebPage;
                }
                //Interest
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyInterests))
                {

                }
                //OPFContactCopyMiddleName
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyMiddleName))
                {
                    mapiContact.NameInfo.MiddleName = contactInfoData.OPFContactCopyMiddleName;
                }
                //Nick name
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyNickName))
                {
                    mapiContact.NameInfo.Nickname = contactInfoData.OPFContactCopyNickName;
                }
                //Other City
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCity))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.City = contactInfoData.OPFContactCopyOtherCity;
                }
                //Other Country
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCountry))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Country = contactInfoData.OPFContactCopyOtherCountry;
                }
                //Other Fax
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherFax))
                {
                    // Other fax is written to PrimaryFax.
                    mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber = contactInfoData.OPFContactCopyOtherFax;
                }
                //Other phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherPhone))
                {
                    // Other phone is written to CompanyMainTelephoneNumber.
                    mapiContact.Telephones.CompanyMainTelephoneNumber = contactInfoData.OPFContactCopyOtherPhone;
                }
                //Other State
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherState))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = contactInfoData.OPFContactCopyOtherState;
                }
                //Other Street
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherStreetAddress))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Street = contactInfoData.OPFContactCopyOtherStreetAddress;
                }
                //Other ZIP
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherZip))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.PostalCode = contactInfoData.OPFContactCopyOtherZip;
                }
                //Pager
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyPager))
                {
                    mapiContact.Telephones.PagerTelephoneNumber = contactInfoData.OPFContactCopyPager;
                }
                //Radio
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyRadioPhone))
                {
                    mapiContact.Telephones.RadioTelephoneNumber = contactInfoData.OPFContactCopyRadioPhone;
                }
                //Set name suffix
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopySetNameSuffix))
                {
                    // The name suffix is stored in NameInfo.Generation.
                    mapiContact.NameInfo.Generation = contactInfoData.OPFContactCopySetNameSuffix;
                }
                //Spouses name
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopySpousesName))
                {
                    mapiContact.PersonalInfo.SpouseName = contactInfoData.OPFContactCopySpousesName;
                }
                //Title
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCopyTitle))
                {
                    // Written after the business title, so this value wins when both are present.
                    mapiContact.ProfessionalInfo.Title = contactInfoData.OPFContactCopyTitle;
                }
                //copy data 5,6,7,8
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCustomData5))
                {
                    string data5 = contactInfoData.OPFContactCustomData5;
                }
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCustomData6))
                {
                    string data6 = contactInfoData.OPFContactCustomData6;
                }
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCustomData7))
                {
                    string data7 = contactInfoData.OPFContactCustomData7;
                }

                if (!string.IsNullOrEmpty(contactInfoData.OPFContactCustomData8))
                {
                    string data8 = contactInfoData.OPFContactCustomData8;
                }
                //Main phone
                if (!string.IsNullOrEmpty(contactInfoData.OPFContactMainPhone))
                {
                    string main = contactInfoData.OPFContactMainPhone;
                }
            }
            // Returned with whatever was copied; parsed fields that have no target above are left
            // out of the contact.
            return mapiContact;
        }

        /// <summary>
        /// Writes a header-only MIME message to emlpath with From, To, Bcc, Cc, Date and Subject,
        /// so CreateMapiMessage can load it with Aspose MailMessage.Load and add the body and
        /// attachments there. Every failure is swallowed, and emlpath is returned whether or not a
        /// file was written.
        /// </summary>
        private String createeml(string emlpath, List<OLMEmailAddress> emlfrom, List<OLMEmailAddress> emlto, List<OLMEmailAddress> emlbcc, List<OLMEmailAddress> emailcc, string emldate, String subject)
        {
            try
            {
                Mime mailMessage = new Mime();
                MimeEntity entity = mailMessage.MainEntity;
                //SET FROM
                entity.From = new AddressList();
                // Each header gets its own new list before its argument is read, so a null
                // argument simply leaves that header's list empty.
                if (emlfrom != null)
                {
                    // The try wraps the whole loop: if building one address throws, that address
                    // and all later ones of the same header are skipped, while the other headers
                    // are still filled.
                    try
                    {
                        foreach (OLMEmailAddress email in emlfrom)
                        {
                            // Null entries in the list are passed over; every other entry supplies
                            // its Name and Address unchanged, without decoding.
                            if (email != null)
                            {
                                entity.From.Add(new MailboxAddress(email.Name, email.Address));
                            }
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
                //SET TO
                entity.To = new AddressList();
                if (emlto != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress email in emlto)
                        {
                            if (email != null)
                            {
                                entity.To.Add(new MailboxAddress(email.Name, email.Address));
                            }
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
                //SET bcc
                entity.Bcc = new AddressList();
                // Bcc here and Cc below follow the same pattern as From and To.
                if (emlbcc != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress email in emlbcc)
                        {
                            if (email != null)
                            {
                                entity.Bcc.Add(new MailboxAddress(email.Name, email.Address));
                            }
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
                //SET CC
                entity.Cc = new AddressList();
                if (emailcc != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress email in emailcc)
                        {
                            if (email != null)
                            {
                                entity.Cc.Add(new MailboxAddress(email.Name, email.Address));
                            }
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }

                //SET DATE
                if (emldate != null && emldate != "")
                {
                    try
                    {
                        // Parsed with DateTime.Parse in the current culture; a value it rejects
                        // leaves the Date header unset instead of stopping the file from being
                        // written.
                        entity.Date = DateTime.Parse(emldate);
                    }
                    catch (Exception e)
                    {

                    }
                }
                //Set subject
                if (subject != null)
                {
                    // The caller passes the subject already decoded with ReverseUnSignedChar.
                    entity.Subject = subject;
                }
                //Save eml file
                mailMessage.ToFile(emlpath);
            }
            catch (Exception e)
            {

            }
            // emlpath comes back unchanged in every case; the method's effect is the file it
            // writes.
            return emlpath;
        }
        /// <summary>
        /// Builds a MapiMessage for one parsed OLM email: headers go through a temporary EML file,
        /// attachments and body are added to the loaded MailMessage, and the result is converted to
        /// MAPI. TempMessage.MessageInfo must not be null, since it is read outside any try, and
        /// attachment files must already be extracted under tempPath.
        /// </summary>
        public Aspose.Email.Mapi.MapiMessage CreateMapiMessage(OLMMessageInfo TempMessage)
        {
            // Fixed file name in tempPath: every call overwrites the same file and leaves it in
            // place after loading.
            string MimeFile = this.tempPath + "\\empemail.eml";

            // ReceivedTime, not SentTime, becomes the Date header. Only the subject is decoded
            // here; names and addresses go to createeml as parsed.
            createeml(MimeFile, TempMessage.MessageInfo.FromEmailAddress, TempMessage.MessageInfo.ToEmailAddress, TempMessage.MessageInfo.BCCEmailAddress, TempMessage.MessageInfo.CcEmailAddress, TempMessage.MessageInfo.ReceivedTime, this.ReverseUnSignedChar(TempMessage.MessageInfo.Subject));

            // Reads back whatever createeml wrote to MimeFile; this call sits outside any try, so
            // a load failure propagates to the caller.
            Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(MimeFile);
            // Attachments are only considered when the parsed list exists and is non-empty; each
            // one is handled in its own try, so a bad one does not stop the others.
            if (TempMessage.MessageInfo.EmailAttachments != null && TempMessage.MessageInfo.EmailAttachments.Count > 0)
            {
                foreach (Attachments attachment in TempMessage.MessageInfo.EmailAttachments)
                {
                    try
                    {
                        string opfName = "";
                        string opfUrl = "";
                        string fileName = "";
                        // Attribute names are compared in lower case, so OPFAttachmentName and
                        // opfattachmentname both match. The URL is decoded with
                        // ReverseUnSignedChar, while the name is used as parsed.
                        foreach (NodeAttibute attribute in attachment.Attachment)
                        {
                            if (attribute.Name.ToLower() == "opfattachmentname")
                            {
                                opfName = attribute.Value;
                            }
                            else if (attribute.Name.ToLower() == "opfattachmenturl")
                            {
                                opfUrl = this.ReverseUnSignedChar(attribute.Value);
                            }
                        }
                        //Write file
                        fileName = this.tempPath + "\\" + opfUrl;
                        // The URL is treated as a path relative to tempPath and joined to it with
                        // a backslash. IsUnderFolder resolves that path and rejects one that ends
                        // up outside tempPath, such as a URL whose .. segments climb above it. A
                        // missing URL leaves the folder itself, which File.Exists rejects, and any
                        // path that does not name an existing file is skipped silently.
                        if (IsUnderFolder(this.tempPath, fileName) && File.Exists(fileName))
                        {
                            // opfName becomes the attachment's display name, while the content is
                            // read from fileName on disk.
                            mailMessage.Attachments.Add(new Aspose.Email.Attachment(fileName, opfName));
                        }
                    }
                    catch (Exception e)
                    {
                        // An error for one attachment pops up a message box with its text, and the
                        // loop continues with the next attachment.
                        MessageBox.Show(e.Message);

                    }

                }
            }
            // HasHTML equal to 1 selects the decoded HTML body. Otherwise the decoded text body
            // becomes Body, in the rich-text branch and the fallback alike.
            if (TempMessage.MessageInfo.HasHTML == "1")
            {
                mailMessage.HtmlBody = this.ReverseUnSignedChar(TempMessage.MessageInfo.HTMLBody);
            }
            else if (TempMessage.MessageInfo.HasRichText == "1")
            {
                mailMessage.Body = this.ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }
            else
            {
                mailMessage.Body = this.ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }
            // Conversion happens only after body and attachments are in place, so the MAPI message
            // carries both.
            Aspose.Email.Mapi.MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage);
            // Every converted email gets the plain note class IPM.Note, whatever calendar or
            // meeting flags the parsed data holds.
            mapiMessage.MessageClass = "IPM.Note";
            // Delivery and submit times both take mailMessage.Date, which createeml filled from
            // the OLM received time.
            mapiMessage.DeliveryTime = mailMessage.Date;
            mapiMessage.ClientSubmitTime = mailMessage.Date;
            return mapiMessage;

        }
        /// <summary>
        /// Extracts the archive entry named attachmentname into tempPath and returns the path where
        /// it should appear. The archive is only touched when some item of the olmfileInfo argument
        /// has FullFilePath equal to attachmentArchivePath. The returned path is the same whether
        /// or not extraction ran or succeeded, so callers check File.Exists on it.
        /// </summary>
        public String WriteOLMAttachment(string attachmentname, string attachmentArchivePath, List<OLMFileInfo> olmfileInfo)
        {
            string filepath = this.tempPath + "\\" + attachmentname;
            try
            {
                // Deleting an earlier copy first means a file left over from a previous call
                // cannot be mistaken for the result of this one.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
                // A null olmfileInfo throws here and is swallowed by the outer catch, so the path
                // is returned with nothing extracted.
                foreach (OLMFileInfo ofi in olmfileInfo)
                {
                    if (ofi.FullFilePath == attachmentArchivePath)
                    {
                        try
                        {
                            // The entry is requested from zipfile by name; the search ends at the
                            // first matching item whether extraction succeeds or throws.
                            this.zipfile.ExtractFiles(this.tempPath, attachmentname);
                            break;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }


            }
            catch (Exception e)
            {

            }
            return filepath;

        }
        /// <summary>
        /// Parses an OPF date string with DateTime.Parse in the current culture after turning every
        /// T into a space, e.g. 1970-01-01T09:30:00 becomes 1970-01-01 09:30:00. Null or empty
        /// input returns DateTime.Now rather than throwing, while text DateTime.Parse rejects
        /// throws to the caller.
        /// </summary>
        public DateTime convertStringToDateTime(string dateTimeInString)
        {
            if (!string.IsNullOrEmpty(dateTimeInString))
            {
                // Every T in the string is replaced, not only the one separating the date from the
                // time.
                dateTimeInString = dateTimeInString.Replace("T", " ");
                dti.LongTimePattern = dateFormat;
                return DateTime.Parse(dateTimeInString);
            }
            // The fallback is the current local time, so an empty date yields the moment of
            // conversion rather than an empty value.
            return DateTime.Now;
        }
        /// <summary>
        /// Returns one Attachments object per direct child named messageAttachment, holding that
        /// child's attributes; other children are ignored, and a node without such children gives
        /// an empty list. el.Name.ToString() includes a namespace in braces when there is one, so
        /// only children without a namespace match.
        /// </summary>
        public List<Attachments> ExtactAttachmentData(XElement node)
        {
            List<Attachments> results = new List<Attachments>();
            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();

                if (columnname == "messageAttachment")
                {
                    Attachments attachment = new Attachments();
                    attachment.Attachment = ExtactAttributes(el);
                    results.Add(attachment);
                }
            }
            return results;
        }
        /// <summary>
        /// Returns each attribute of the element as a name and value pair in document order.
        /// LocalName drops any prefix, so CreateMapiMessage and ExtactEmailAddresses match a
        /// prefixed attribute under its bare name.
        /// </summary>
        public List<NodeAttibute> ExtactAttributes(XElement node)
        {
            List<NodeAttibute> results = new List<NodeAttibute>();
            foreach (XAttribute atr in node.Attributes())
            {
                NodeAttibute naTemp = new NodeAttibute();
                naTemp.Name = atr.Name.LocalName;
                naTemp.Value = atr.Value;
                results.Add(naTemp);
            }
            return results;
        }

        /// <summary>
        /// Builds one OLMEmailAddress per direct child named emailAddress or contactEmailAddress,
        /// reading type, address and name from three exact attribute names; other attributes are
        /// ignored, and a missing one leaves that field unset. A child with no attributes still
        /// adds an entry, which EmailAddressToString renders as an empty piece.
        /// </summary>
        public List<OLMEmailAddress> ExtactEmailAddresses(XElement node)
        {
            List<OLMEmailAddress> results = new List<OLMEmailAddress>();
            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();

                if (columnname == "emailAddress")
                {
                    OLMEmailAddress email = new OLMEmailAddress();
                    foreach (NodeAttibute t in ExtactAttributes(el))
                    {
                        if (t.Name == "OPFContactEmailAddressType")
                        {
                            email.type = t.Value;
                        }
                        else if (t.Name == "OPFContactEmailAddressAddress")
                        {
                            email.Address = t.Value;
                        }
                        else if (t.Name == "OPFContactEmailAddressName")
                        {
                            email.Name = t.Value;
                        }
                    }
                    results.Add(email);
                }
                else if (columnname == "contactEmailAddress")
                {
                    // contactEmailAddress children are read with exactly the same attribute
                    // mapping as the emailAddress children above.
                    OLMEmailAddress email = new OLMEmailAddress();
                    foreach (NodeAttibute t in ExtactAttributes(el))
                    {
                        if (t.Name == "OPFContactEmailAddressType")
                        {
                            email.type = t.Value;
                        }
                        else if (t.Name == "OPFContactEmailAddressAddress")
                        {
                            email.Address = t.Value;
                        }
                        else if (t.Name == "OPFContactEmailAddressName")
                        {
                            email.Name = t.Value;
                        }
                    }
                    results.Add(email);
                }

            }
            return results;
        }

        /// <summary>
        /// Copies recognized children of an email node into EmailInfoData by exact element name;
        /// unknown names are ignored. Text fields take el.Value, which joins all descendant text,
        /// and a repeated element overwrites the earlier value. Nothing is decoded here;
        /// CreateMapiMessage decodes the subject and bodies it uses.
        /// </summary>
        public EmailInfoData ParseEmailData(XElement node)
        {
            EmailInfoData emailInfo = new EmailInfoData();
            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();

                switch (columnname)
                {
                    case "OPFMessageCopyAttachmentList":
                        // List fields are only assigned when the element has child elements, so an
                        // empty list element leaves the EmailInfoData default in place.
                        if (el.HasElements)
                        {
                            emailInfo.EmailAttachments = ExtactAttachmentData(el);
                        }
                        break;
                    case "OPFMessageCopyBody":
                        // Plain text body, used by CreateMapiMessage whenever HasHTML is not 1.
                        emailInfo.TextBody = el.Value;
                        break;
                    case "OPFMessageCopyFromAddresses":
                        if (el.HasElements)
                        {
                            emailInfo.FromEmailAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageCopyGetFlagStatus":
                        emailInfo.FlagStatus = el.Value;
                        break;
                    case "OPFMessageCopyHTMLBody":
                        // HTML body, used by CreateMapiMessage only when HasHTML is exactly 1.
                        emailInfo.HTMLBody = el.Value;
                        break;
                    case "OPFMessageCopyModDate":
                        emailInfo.ModDate = el.Value;
                        break;
                    case "OPFMessageCopyReceivedTime":
                        // ReceivedTime is what CreateMapiMessage passes to createeml as the Date
                        // header, which in turn sets delivery and submit times.
                        emailInfo.ReceivedTime = el.Value;
                        break;
                    case "OPFMessageCopySentTime":
                        // The sent time is stored but does not date the converted message;
                        // ReceivedTime does.
                        emailInfo.SentTime = el.Value;
                        break;
                    case "OPFMessageCopyCompletedDateTime":
                        emailInfo.CompletedDateTime = el.Value;
                        break;
                    case "OPFMessageCopyDueDateTime":
                        emailInfo.DueDateTime = el.Value;
                        break;
                    case "OPFMessageCopyStartDateTime":
                        emailInfo.StartDateTime = el.Value;
                        break;
                    case "OPFMessageCopyReminderDateTime":
                        emailInfo.ReminderDateTime = el.Value;
                        break;
                    case "OPFMessageCopyReceivedRepresentingName":
                        emailInfo.ReceivedRepresentingName = el.Value;
                        break;
                    case "OPFMessageCopySubject":
                        // The subject is stored still encoded; CreateMapiMessage decodes it with
                        // ReverseUnSignedChar before writing the header.
                        emailInfo.Subject = el.Value;
                        break;
                    case "OPFMessageCopyThreadTopic":
                        emailInfo.Topic = el.Value;
                        break;
                    case "OPFMessageCopyCCAddresses":
                        if (el.HasElements)
                        {
                            emailInfo.CcEmailAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageCopyToAddresses":
                        if (el.HasElements)
                        {
                            emailInfo.ToEmailAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageCopyBCCAddresses":
                        if (el.HasElements)
                        {
                            emailInfo.BCCEmailAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageCopyReplyToAddresses":
                        if (el.HasElements)
                        {
                            emailInfo.ReplyToAddresses = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageCopySenderAddress":
                        if (el.HasElements)
                        {
                            emailInfo.SenderAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFMessageGetCalendarAcceptStatus":
                        emailInfo.CalendarAcceptStatus = el.Value;
                        break;
                    case "OPFMessageCopyInReplyTo":
                        emailInfo.ReplyTo = el.Value;
                        break;
                    case "OPFMessageGetHasHTML":
                        // Flags are kept as strings; CreateMapiMessage compares HasHTML with the
                        // exact text 1.
                        emailInfo.HasHTML = el.Value;
                        break;
                    case "OPFMessageGetHasRichText":
                        emailInfo.HasRichText = el.Value;
                        break;
                    case "OPFMessageGetIsRead":
                        emailInfo.IsRead = el.Value;
                        break;
                    case "OPFMessageGetOverrideEncoding":
                        emailInfo.Encoding = el.Value;
                        break;
                    case "OPFMessageGetPriority":
                        emailInfo.Priority = el.Value;
                        break;
                    case "OPFMessageGetWasSent":
                        emailInfo.WasSent = el.Value;
                        break;
                    case "OPFMessageIsCalendarMessage":
                        emailInfo.IsCalendarMessage = el.Value;
                        break;
                    case "OPFMessageIsMeeting":
                        emailInfo.IsMeeting = el.Value;
                        break;
                    case "OPFMessageIsOutgoing":
                        emailInfo.IsOutgoing = el.Value;
                        break;
                    case "OPFMessageIsOutgoingMeetingResponse":
                        emailInfo.IsOutgoingMeetingResponse = el.Value;
                        break;
                    // Elements with other names, or with a namespace, fall through here and are
                    // dropped.
                    default:
                        break;
                }
            }
            return emailInfo;
        }

        /// <summary>
        /// Copies recognized children of a contact node into ContactInfoData. The six address-list
        /// elements go through ExtactEmailAddresses, and only when they have child elements; every
        /// other field takes el.Value, with an empty text stored as null. Values are not decoded
        /// here; CreateMapiContact decodes only the assistant phone and business fax.
        /// </summary>
        public ContactInfoData ParseContactData(XElement node)
        {
            ContactInfoData contactInfo = new ContactInfoData();

            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();
                switch (columnname)
                {
                    case "OPFContactCopyDefaultEmailAddress":
                        // An address-list element without child elements leaves its field at the
                        // ContactInfoData default.
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyDefaultEmailAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyDefaultIMAddress":
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyDefaultIMAddress = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList":
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList1":
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList1 = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList2":
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList2 = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyIMAddressList":
                        if (el.HasElements)
                        {
                            contactInfo.OPFContactCopyIMAddressList = ExtactEmailAddresses(el);
                        }
                        break;
                    case "OPFContactCopyDueDateTime":
                        {
                            // el.Value is never null, so this check only turns an empty string
                            // into null; each scalar case below repeats the same two steps for its
                            // own field.
                            contactInfo.OPFContactCopyDueDateTime = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyDueDateTime))
                            {
                                contactInfo.OPFContactCopyDueDateTime = null;
                            }
                        }
                        break;
                    case "OPFContactCopyStartDateTime":
                        {
                            contactInfo.OPFContactCopyStartDateTime = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyStartDateTime))
                            {
                                contactInfo.OPFContactCopyStartDateTime = null;
                            }
                        }
                        break;
                    case "OPFContactCopyAnniversary":
                        {
                            contactInfo.OPFContactCopyAnniversary = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyAnniversary))
                            {
                                contactInfo.OPFContactCopyAnniversary = null;
                            }
                        }
                        break;
                    case "OPFContactCopyAssistantPhone":
                        {
                            contactInfo.OPFContactCopyAssistantPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyAssistantPhone))
                            {
                                contactInfo.OPFContactCopyAssistantPhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopyAstrologySign":
                        {
                            contactInfo.OPFContactCopyAstrologySign = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyAstrologySign))
                            {
                                contactInfo.OPFContactCopyAstrologySign = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBloodType":
                        {
                            contactInfo.OPFContactCopyBloodType = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBloodType))
                            {
                                contactInfo.OPFContactCopyBloodType = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessFax":
                        {
                            contactInfo.OPFContactCopyBusinessFax = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessFax))
                            {
                                contactInfo.OPFContactCopyBusinessFax = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessHomePage":
                        {
                            contactInfo.OPFContactCopyBusinessHomePage = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessHomePage))
                            {
                                contactInfo.OPFContactCopyBusinessHomePage = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessPhone2":
                        {
                            contactInfo.OPFContactCopyBusinessPhone2 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone2))
                            {
                                contactInfo.OPFContactCopyBusinessPhone2 = null;
                            }
                        }
                        break;
                    case "OPFContactCanDelete":
                        {
                            contactInfo.OPFContactCanDelete = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCanDelete))
                            {
                                contactInfo.OPFContactCanDelete = null;
                            }
                        }
                        break;
                    case "OPFContactCanEdit":
                        {
                            contactInfo.OPFContactCanEdit = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCanEdit))
                            {
                                contactInfo.OPFContactCanEdit = null;
                            }
                        }
                        break;
                    case "OPFContactCopyAge":
                        {
                            contactInfo.OPFContactCopyAge = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyAge))
                            {
                                contactInfo.OPFContactCopyAge = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBirthday":
                        {
                            contactInfo.OPFContactCopyBirthday = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBirthday))
                            {
                                contactInfo.OPFContactCopyBirthday = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessCity":
                        {
                            contactInfo.OPFContactCopyBusinessCity = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCity))
                            {
                                contactInfo.OPFContactCopyBusinessCity = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessCompany":
                        {
                            contactInfo.OPFContactCopyBusinessCompany = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCompany))
                            {
                                contactInfo.OPFContactCopyBusinessCompany = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessPhone":
                        {
                            contactInfo.OPFContactCopyBusinessPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone))
                            {
                                contactInfo.OPFContactCopyBusinessPhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCellPhone":
                        {
                            contactInfo.OPFContactCopyCellPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCellPhone))
                            {
                                contactInfo.OPFContactCopyCellPhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessCountry":
                        {
                            contactInfo.OPFContactCopyBusinessCountry = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCountry))
                            {
                                contactInfo.OPFContactCopyBusinessCountry = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessDepartment":
                        {
                            contactInfo.OPFContactCopyBusinessDepartment = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessDepartment))
                            {
                                contactInfo.OPFContactCopyBusinessDepartment = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessOffice":
                        {
                            contactInfo.OPFContactCopyBusinessOffice = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessOffice))
                            {
                                contactInfo.OPFContactCopyBusinessOffice = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessState":
                        {
                            contactInfo.OPFContactCopyBusinessState = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessState))
                            {
                                contactInfo.OPFContactCopyBusinessState = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessStreetAddress":
                        {
                            contactInfo.OPFContactCopyBusinessStreetAddress = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessStreetAddress))
                            {
                                contactInfo.OPFContactCopyBusinessStreetAddress = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessTitle":
                        {
                            contactInfo.OPFContactCopyBusinessTitle = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessTitle))
                            {
                                contactInfo.OPFContactCopyBusinessTitle = null;
                            }
                        }
                        break;
                    case "OPFContactCopyBusinessZip":
                        {
                            contactInfo.OPFContactCopyBusinessZip = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessZip))
                            {
                                contactInfo.OPFContactCopyBusinessZip = null;
                            }
                        }
                        break;
                    case "OPFContactCopyContactImage":
                        {
                            contactInfo.OPFContactCopyContactImage = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyContactImage))
                            {
                                contactInfo.OPFContactCopyContactImage = null;
                            }
                        }
                        break;
                    case "OPFContactCopyDisplayName":
                        {
                            contactInfo.OPFContactCopyDisplayName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyDisplayName))
                            {
                                contactInfo.OPFContactCopyDisplayName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyFirstName":
                        {
                            contactInfo.OPFContactCopyFirstName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyFirstName))
                            {
                                contactInfo.OPFContactCopyFirstName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyLastName":
                        {
                            contactInfo.OPFContactCopyLastName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyLastName))
                            {
                                contactInfo.OPFContactCopyLastName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyModDate":
                        {
                            contactInfo.OPFContactCopyModDate = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyModDate))
                            {
                                contactInfo.OPFContactCopyModDate = null;
                            }
                        }
                        break;
                    case "OPFContactCopyNotes":
                        {
                            contactInfo.OPFContactCopyNotes = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyNotes))
                            {
                                contactInfo.OPFContactCopyNotes = null;
                            }
                        }
                        break;
                    case "OPFContactCopyNotesPlain":
                        {
                            contactInfo.OPFContactCopyNotesPlain = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyNotesPlain))
                            {
                                contactInfo.OPFContactCopyNotesPlain = null;
                            }
                        }
                        break;
                    case "OPFContactGetFlagStatus":
                        {
                            contactInfo.OPFContactGetFlagStatus = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactGetFlagStatus))
                            {
                                contactInfo.OPFContactGetFlagStatus = null;
                            }
                        }
                        break;
                    case "OPFContactIsJapaneseContact":
                        {
                            contactInfo.OPFContactIsJapaneseContact = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactIsJapaneseContact))
                            {
                                contactInfo.OPFContactIsJapaneseContact = null;
                            }
                        }
                        break;
                    case "OPFContactType":
                        {
                            contactInfo.OPFContactType = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactType))
                            {
                                contactInfo.OPFContactType = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeCity":
                        {
                            contactInfo.OPFContactCopyHomeCity = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeCity))
                            {
                                contactInfo.OPFContactCopyHomeCity = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeCountry":
                        {
                            contactInfo.OPFContactCopyHomeCountry = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeCountry))
                            {
                                contactInfo.OPFContactCopyHomeCountry = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeState":
                        {
                            contactInfo.OPFContactCopyHomeState = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeState))
                            {
                                contactInfo.OPFContactCopyHomeState = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeStreetAddress":
                        {
                            contactInfo.OPFContactCopyHomeStreetAddress = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeStreetAddress))
                            {
                                contactInfo.OPFContactCopyHomeStreetAddress = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeZip":
                        {
                            contactInfo.OPFContactCopyHomeZip = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeZip))
                            {
                                contactInfo.OPFContactCopyHomeZip = null;
                            }
                        }
                        break;
                    case "OPFContactCopyChildren":
                        {
                            contactInfo.OPFContactCopyChildren = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyChildren))
                            {
                                contactInfo.OPFContactCopyChildren = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustom1Data":
                        {
                            contactInfo.OPFContactCopyCustom1Data = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustom1Data))
                            {
                                contactInfo.OPFContactCopyCustom1Data = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustom2Data":
                        {
                            contactInfo.OPFContactCopyCustom2Data = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustom2Data))
                            {
                                contactInfo.OPFContactCopyCustom2Data = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustom3Data":
                        {
                            contactInfo.OPFContactCopyCustom3Data = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustom3Data))
                            {
                                contactInfo.OPFContactCopyCustom3Data = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustom4Data":
                        {
                            contactInfo.OPFContactCopyCustom4Data = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustom4Data))
                            {
                                contactInfo.OPFContactCopyCustom4Data = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustom5Data":
                        {
                            contactInfo.OPFContactCopyCustom5Data = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustom5Data))
                            {
                                contactInfo.OPFContactCopyCustom5Data = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomDate1":
                        {
                            contactInfo.OPFContactCopyCustomDate1 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate1))
                            {
                                contactInfo.OPFContactCopyCustomDate1 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomDate2":
                        {
                            contactInfo.OPFContactCopyCustomDate2 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate2))
                            {
                                contactInfo.OPFContactCopyCustomDate2 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomDate3":
                        {
                            contactInfo.OPFContactCopyCustomDate3 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate3))
                            {
                                contactInfo.OPFContactCopyCustomDate3 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomPhone1":
                        {
                            contactInfo.OPFContactCopyCustomPhone1 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone1))
                            {
                                contactInfo.OPFContactCopyCustomPhone1 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomPhone2":
                        {
                            contactInfo.OPFContactCopyCustomPhone2 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone2))
                            {
                                contactInfo.OPFContactCopyCustomPhone2 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomPhone3":
                        {
                            contactInfo.OPFContactCopyCustomPhone3 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone3))
                            {
                                contactInfo.OPFContactCopyCustomPhone3 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyCustomPhone4":
                        {
                            contactInfo.OPFContactCopyCustomPhone4 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone4))
                            {
                                contactInfo.OPFContactCopyCustomPhone4 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyFuriganaChildrensNames":
                        {
                            contactInfo.OPFContactCopyFuriganaChildrensNames = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyFuriganaChildrensNames))
                            {
                                contactInfo.OPFContactCopyFuriganaChildrensNames = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeFax":
                        {
                            contactInfo.OPFContactCopyHomeFax = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeFax))
                            {
                                contactInfo.OPFContactCopyHomeFax = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomePhone":
                        {
                            contactInfo.OPFContactCopyHomePhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone))
                            {
                                contactInfo.OPFContactCopyHomePhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomePhone2":
                        {
                            contactInfo.OPFContactCopyHomePhone2 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone2))
                            {
                                contactInfo.OPFContactCopyHomePhone2 = null;
                            }
                        }
                        break;
                    case "OPFContactCopyHomeWebPage":
                        {
                            contactInfo.OPFContactCopyHomeWebPage = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeWebPage))
                            {
                                contactInfo.OPFContactCopyHomeWebPage = null;
                            }
                        }
                        break;
                    case "OPFContactCopyInterests":
                        {
                            contactInfo.OPFContactCopyInterests = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyInterests))
                            {
                                contactInfo.OPFContactCopyInterests = null;
                            }
                        }
                        break;
                    case "OPFContactCopyMiddleName":
                        {
                            contactInfo.OPFContactCopyMiddleName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyMiddleName))
                            {
                                contactInfo.OPFContactCopyMiddleName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyNickName":
                        {
                            contactInfo.OPFContactCopyNickName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyNickName))
                            {
                                contactInfo.OPFContactCopyNickName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherCity":
                        {
                            contactInfo.OPFContactCopyOtherCity = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCity))
                            {
                                contactInfo.OPFContactCopyOtherCity = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherCountry":
                        {
                            contactInfo.OPFContactCopyOtherCountry = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCountry))
                            {
                                contactInfo.OPFContactCopyOtherCountry = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherFax":
                        {
                            contactInfo.OPFContactCopyOtherFax = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherFax))
                            {
                                contactInfo.OPFContactCopyOtherFax = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherPhone":
                        {
                            contactInfo.OPFContactCopyOtherPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherPhone))
                            {
                                contactInfo.OPFContactCopyOtherPhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherState":
                        {
                            contactInfo.OPFContactCopyOtherState = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherState))
                            {
                                contactInfo.OPFContactCopyOtherState = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherStreetAddress":
                        {
                            contactInfo.OPFContactCopyOtherStreetAddress = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherStreetAddress))
                            {
                                contactInfo.OPFContactCopyOtherStreetAddress = null;
                            }
                        }
                        break;
                    case "OPFContactCopyOtherZip":
                        {
                            contactInfo.OPFContactCopyOtherZip = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherZip))
                            {
                                contactInfo.OPFContactCopyOtherZip = null;
                            }
                        }
                        break;
                    case "OPFContactCopyPager":
                        {
                            contactInfo.OPFContactCopyPager = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyPager))
                            {
                                contactInfo.OPFContactCopyPager = null;
                            }
                        }
                        break;
                    case "OPFContactCopyRadioPhone":
                        {
                            contactInfo.OPFContactCopyRadioPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyRadioPhone))
                            {
                                contactInfo.OPFContactCopyRadioPhone = null;
                            }
                        }
                        break;
                    case "OPFContactCopySetNameSuffix":
                        {
                            contactInfo.OPFContactCopySetNameSuffix = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopySetNameSuffix))
                            {
                                contactInfo.OPFContactCopySetNameSuffix = null;
                            }
                        }
                        break;
                    case "OPFContactCopySpousesName":
                        {
                            contactInfo.OPFContactCopySpousesName = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopySpousesName))
                            {
                                contactInfo.OPFContactCopySpousesName = null;
                            }
                        }
                        break;
                    case "OPFContactCopyTitle":
                        {
                            contactInfo.OPFContactCopyTitle = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCopyTitle))
                            {
                                contactInfo.OPFContactCopyTitle = null;
                            }
                        }
                        break;
                    case "OPFContactCustomData5":
                        {
                            contactInfo.OPFContactCustomData5 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCustomData5))
                            {
                                contactInfo.OPFContactCustomData5 = null;
                            }
                        }
                        break;
                    case "OPFContactCustomData6":
                        {
                            contactInfo.OPFContactCustomData6 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCustomData6))
                            {
                                contactInfo.OPFContactCustomData6 = null;
                            }
                        }
                        break;
                    case "OPFContactCustomData7":
                        {
                            contactInfo.OPFContactCustomData7 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCustomData7))
                            {
                                contactInfo.OPFContactCustomData7 = null;
                            }
                        }
                        break;
                    case "OPFContactCustomData8":
                        {
                            contactInfo.OPFContactCustomData8 = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactCustomData8))
                            {
                                contactInfo.OPFContactCustomData8 = null;
                            }
                        }
                        break;
                    case "OPFContactMainPhone":
                        {
                            contactInfo.OPFContactMainPhone = el.Value;
                            if (string.IsNullOrEmpty(contactInfo.OPFContactMainPhone))
                            {
                                contactInfo.OPFContactMainPhone = null;
                            }
                        }
                        break;
                    // Elements with other names, including namespaced ones, are ignored.
                    default:
                        break;
                }
            }
            return contactInfo;
        }

        /// <summary>
        /// Copies recognized children of an appointment node into AppointmentInfoData, storing an
        /// empty text as null, in the same way ParseContactData does. Values are left encoded;
        /// CreateMapiAppointment decodes the ones it applies.
        /// </summary>
        public AppointmentInfoData ParseAppointmentData(XElement node)
        {
            AppointmentInfoData appointmentInfoData = new AppointmentInfoData();
            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();
                switch (columnname)
                {
                    case "OPFContactCopyDefaultEmailAddress":
                        if (el.HasElements)
                        {
                        }

                        break;
                    case "OPFContactMainPhone":
                        {
                            appointmentInfoData.InvitationsHaveBeenSent = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.InvitationsHaveBeenSent))
                            {
                                appointmentInfoData.InvitationsHaveBeenSent = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventAllowNewTimeProposal":
                        {
                            appointmentInfoData.OPFCalendarEventAllowNewTimeProposal = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventAllowNewTimeProposal))
                            {
                                appointmentInfoData.OPFCalendarEventAllowNewTimeProposal = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyDismissTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyDismissTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyDismissTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyDismissTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyEndTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyEndTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyEndTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyEndTimeZone":
                        {
                            appointmentInfoData.OPFCalendarEventCopyEndTimeZone = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTimeZone))
                            {
                                appointmentInfoData.OPFCalendarEventCopyEndTimeZone = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyFreeBusyStatus":
                        {
                            appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus))
                            {
                                appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyModDate":
                        {
                            appointmentInfoData.OPFCalendarEventCopyModDate = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyModDate))
                            {
                                appointmentInfoData.OPFCalendarEventCopyModDate = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyReminderDelta":
                        {
                            appointmentInfoData.OPFCalendarEventCopyReminderDelta = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderDelta))
                            {
                                appointmentInfoData.OPFCalendarEventCopyReminderDelta = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyStartTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyStartTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyStartTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyReminderTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyReminderTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyReminderTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopySummary":
                        {
                            appointmentInfoData.OPFCalendarEventCopySummary = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopySummary))
                            {
                                appointmentInfoData.OPFCalendarEventCopySummary = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyTravelTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyTravelTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyTravelTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyTravelTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyUUID":
                        {
                            appointmentInfoData.OPFCalendarEventCopyUUID = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyUUID))
                            {
                                appointmentInfoData.OPFCalendarEventCopyUUID = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetAcceptStatus":
                        {
                            appointmentInfoData.OPFCalendarEventGetAcceptStatus = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetAcceptStatus))
                            {
                                appointmentInfoData.OPFCalendarEventGetAcceptStatus = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetEndTimeZoneSetToDefault":
                        {
                            appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault))
                            {
                                appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetHasReminder":
                        {
                            appointmentInfoData.OPFCalendarEventGetHasReminder = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetHasReminder))
                            {
                                appointmentInfoData.OPFCalendarEventGetHasReminder = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetIsAllDayEvent":
                        {
                            appointmentInfoData.OPFCalendarEventGetIsAllDayEvent = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsAllDayEvent))
                            {
                                appointmentInfoData.OPFCalendarEventGetIsAllDayEvent = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetIsPrivate":
                        {
                            appointmentInfoData.OPFCalendarEventGetIsPrivate = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsPrivate))
                            {
                                appointmentInfoData.OPFCalendarEventGetIsPrivate = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetStartTimeZoneICSData":
                        {
                            appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData))
                            {
                                appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventGetStartTimeZoneSetToDefault":
                        {
                            appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault))
                            {
                                appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventIsRecurring":
                        {
                            appointmentInfoData.OPFCalendarEventIsRecurring = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventIsRecurring))
                            {
                                appointmentInfoData.OPFCalendarEventIsRecurring = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventSetIsOwner":
                        {
                            appointmentInfoData.OPFCalendarEventSetIsOwner = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventSetIsOwner))
                            {
                                appointmentInfoData.OPFCalendarEventSetIsOwner = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyLocation":
                        {
                            appointmentInfoData.OPFCalendarEventCopyLocation = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyLocation))
                            {
                                appointmentInfoData.OPFCalendarEventCopyLocation = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyStartTimeZone":
                        {
                            appointmentInfoData.OPFCalendarEventCopyStartTimeZone = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTimeZone))
                            {
                                appointmentInfoData.OPFCalendarEventCopyStartTimeZone = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyOriginalReminderTime":
                        {
                            appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime))
                            {
                                appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime = null;
                            }
                        }

                        break;
                    case "OPFCalendarEventCopyRecurrence":
                        {
                            appointmentInfoData.OPFCalendarEventCopyRecurrence = el.Value;
                            if (string.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyRecurrence))
                            {
                                appointmentInfoData.OPFCalendarEventCopyRecurrence = null;
                            }
                        }

                        break;
                    // Unrecognized element names are ignored.
                    default:
                        break;
                }
            }
            return appointmentInfoData;
        }

        /// <summary>
        /// Copies the eight known task children into TaskInfoData with empty text stored as null; a
        /// repeated element keeps its last value, and any other name is ignored.
        /// </summary>
        public TaskInfoData ParseTaskData(XElement node)
        {
            TaskInfoData taskInfo = new TaskInfoData();

            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();
                switch (columnname)
                {
                    // Of the task dates, CreateMapiTask uses this reminder time for both the
                    // reminder and the start date, and the due date below as the due date.
                    case "OPFTaskCopyReminderTime":
                        {
                            taskInfo.OPFTaskCopyReminderTime = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyReminderTime))
                            {
                                taskInfo.OPFTaskCopyReminderTime = null;
                            }
                        }
                        break;

                    case "OPFTaskCopyCompletedDateTime":
                        {
                            taskInfo.OPFTaskCopyCompletedDateTime = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyCompletedDateTime))
                            {
                                taskInfo.OPFTaskCopyCompletedDateTime = null;
                            }
                        }
                        break;
                    case "OPFTaskCopyModDate":
                        {
                            taskInfo.OPFTaskCopyModDate = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyModDate))
                            {
                                taskInfo.OPFTaskCopyModDate = null;
                            }
                        }
                        break;
                    case "OPFTaskCopyName":
                        {
                            taskInfo.OPFTaskCopyName = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyName))
                            {
                                taskInfo.OPFTaskCopyName = null;
                            }
                        }
                        break;
                    case "OPFTaskCopyNote":
                        {
                            taskInfo.OPFTaskCopyNote = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyNote))
                            {
                                taskInfo.OPFTaskCopyNote = null;
                            }
                        }
                        break;
                    case "OPFTaskCopyNotePlain":
                        {
                            taskInfo.OPFTaskCopyNotePlain = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyNotePlain))
                            {
                                taskInfo.OPFTaskCopyNotePlain = null;
                            }
                        }
                        break;
                    case "OPFTaskGetPriority":
                        {
                            taskInfo.OPFTaskGetPriority = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskGetPriority))
                            {
                                taskInfo.OPFTaskGetPriority = null;
                            }
                        }
                        break;
                    case "OPFTaskCopyDueDateTime":
                        {
                            taskInfo.OPFTaskCopyDueDateTime = el.Value;
                            if (string.IsNullOrEmpty(taskInfo.OPFTaskCopyDueDateTime))
                            {
                                taskInfo.OPFTaskCopyDueDateTime = null;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return taskInfo;

        }
        /// <summary>
        /// Copies creation date, modification date, text and title of a note into NoteInfoData with
        /// empty text stored as null; CreateMapiNote uses only title and text.
        /// </summary>
        public NoteInfoData ParseNoteData(XElement node)
        {
            NoteInfoData noteInfo = new NoteInfoData();

            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();
                switch (columnname)
                {
                    case "OPFNoteCopyCreationDate":
                        {
                            noteInfo.OPFNoteCopyCreationDate = el.Value;
                            if (string.IsNullOrEmpty(noteInfo.OPFNoteCopyCreationDate))
                            {
                                noteInfo.OPFNoteCopyCreationDate = null;
                            }
                        }
                        break;
                    case "OPFNoteCopyModDate":
                        {
                            noteInfo.OPFNoteCopyModDate = el.Value;
                            if (string.IsNullOrEmpty(noteInfo.OPFNoteCopyModDate))
                            {
                                noteInfo.OPFNoteCopyModDate = null;
                            }
                        }
                        break;
                    case "OPFNoteCopyText":
                        {
                            noteInfo.OPFNoteCopyText = el.Value;
                            if (string.IsNullOrEmpty(noteInfo.OPFNoteCopyText))
                            {
                                noteInfo.OPFNoteCopyText = null;
                            }
                        }
                        break;
                    case "OPFNoteCopyTitle":
                        {
                            noteInfo.OPFNoteCopyTitle = el.Value;
                            if (string.IsNullOrEmpty(noteInfo.OPFNoteCopyTitle))
                            {
                                noteInfo.OPFNoteCopyTitle = null;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return noteInfo;

        }
        /// <summary>
        /// Prepares raw OLM XML text for XmlReader by hiding every ampersand and the adv tag texts
        /// behind placeholders and replacing a set of control characters with spaces.
        /// ReverseUnSignedChar restores the placeholders after parsing. A null argument throws
        /// NullReferenceException on the first Replace.
        /// </summary>
        public String RemoveUnSignedChar(String str)
        {

            // Runs before the general ampersand rule, so the nbsp sequence gets its own
            // placeholder --ANDSPACE-- instead of becoming --AND--nbsp.
            str = str.Replace("&nbsp", "--ANDSPACE--");
            // After this step XmlReader sees no entity references at all: &amp; becomes
            // --AND--amp;, passes through parsing as plain text, and ReverseUnSignedChar later
            // turns it back into &amp; and then into &.
            str = str.Replace("&", "--AND--");
            // The adv tag text would be read by XmlReader as the start of an element; the
            // placeholder keeps it as text until ReverseUnSignedChar restores it, in either letter
            // case.
            str = str.Replace("<adv>", "-lt-adv-gt-");
            str = str.Replace("<ADV>", "-lt-ADV-gt-");
            // XML 1.0 forbids characters below 0x20 other than tab, line feed and carriage return,
            // so these are replaced with spaces to let XmlReader load the file.
            str = str.Replace('\0', ' ');        //Null Character
            str = str.Replace('\x1', ' ');       //Start of Header
            str = str.Replace('\x2', ' ');       //Start of Text
            str = str.Replace('\x3', ' ');       //End of Text
            str = str.Replace('\x4', ' ');       //End of Transmission
            str = str.Replace('\x5', ' ');       //Enquiry
            str = str.Replace('\x6', ' ');       //Acknowledgement
            str = str.Replace('\a', ' ');       //Bell
            str = str.Replace('\b', ' ');       //Back Space
            // Tab is allowed in XML, but it is flattened to a space here along with the control
            // characters.
            str = str.Replace('\t', ' ');       //Horizontal Tab
            str = str.Replace('\x10', ' ');     //Data Link Escape
            str = str.Replace("\0", string.Empty);
            return str;
        }
        /// <summary>
        /// Undoes RemoveUnSignedChar's placeholders and then decodes five XML entities. Null or
        /// empty input returns an empty string, so callers can assign the result to MAPI properties
        /// without null checks.
        /// </summary>
        public String ReverseUnSignedChar(String str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // Placeholders are restored first so that entities they reveal, such as --AND--lt;
                // turning into &lt;, are decoded by the entity steps after them.
                str = str.Replace("--ANDSPACE--", "&nbsp");
                str = str.Replace("-lt-adv-gt-", "<adv>");
                str = str.Replace("-lt-ADV-gt-", "<ADV>");
                str = str.Replace("--AND--", "&");
                // Only apos, quot, amp, lt and gt are decoded; numeric entities such as &#39; stay
                // as written.
                str = str.Replace("&apos;", "'");
                str = str.Replace("&quot;", "\"");
                str = str.Replace("&amp;", "&");
                str = str.Replace("&lt;", "<");
                str = str.Replace("&gt;", ">");
            }
            else
            {
                // Null becomes an empty string here, so this method never returns null.
                str = "";
            }

            return str;
        }
        /// <summary>
        /// Converts each entry to an Aspose MailAddress, passing the address first and the display
        /// name second, with empty strings for missing parts. A null entry or one whose constructor
        /// throws is skipped without affecting the rest; a null list gives an empty collection.
        /// </summary>
        public Aspose.Email.MailAddressCollection EmailAddressToMailAddressCollection(System.Collections.Generic.List<OLMEmailAddress> email)
        {
            Aspose.Email.MailAddressCollection emailAddress = new Aspose.Email.MailAddressCollection();
            if (email != null)
            {
                foreach (OLMEmailAddress e in email)
                {
                    try
                    {
                        string name = "";
                        string eaddress = "";
                        if (!string.IsNullOrEmpty(e.Name))
                        {
                            name = e.Name;
                        }

                        if (!string.IsNullOrEmpty(e.Address))
                        {
                            eaddress = e.Address;
                        }
                        // Whether an empty address is accepted is decided by MailAddress; if it
                        // throws, the catch below drops only this entry.
                        Aspose.Email.MailAddress mAdd1 = new Aspose.Email.MailAddress(eaddress, name);
                        emailAddress.Add(mAdd1);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            return emailAddress;
        }
        /// <summary>
        /// Formats each entry as its name followed by the address in brackets and joins the pieces
        /// with commas. For example name N with address X gives N [X], address X alone gives X [X],
        /// and an entry with neither gives an empty piece, so two such entries give a lone comma. A
        /// null list returns an empty string; a null entry throws.
        /// </summary>
        public string EmailAddressToString(System.Collections.Generic.List<OLMEmailAddress> email)
        {
            List<string> elist = new List<string>();
            string results = "";
            if (email != null)
            {
                foreach (OLMEmailAddress e in email)
                {
                    string addtop = "";
                    // The leading part is the name when present, otherwise the address, so an
                    // address-only entry shows the address twice.
                    if (!string.IsNullOrEmpty(e.Name))
                    {
                        addtop += e.Name;
                    }
                    else if (!string.IsNullOrEmpty(e.Address))
                    {
                        addtop += e.Address;
                    }
                    if (!string.IsNullOrEmpty(e.Address))
                    {
                        addtop = addtop + " [" + e.Address + "]";
                    }
                    elist.Add(addtop);
                }
                // No space follows the comma: N [X] and M [Y] join as N [X],M [Y].
                results = String.Join(",", elist.ToArray());
            }
  
            return results;
        }
        /// <summary>
        /// Linear search returning the value of the first entry whose key equals node exactly, case
        /// included, or an empty string when none does; a null list throws.
        /// </summary>
        public string GetDataMetaRootNode(System.Collections.Generic.List<MetaRootNode> metadata, string node)
        {
            string result = "";
            foreach (MetaRootNode mrn in metadata)
            {
                if (mrn.key == node)
                {
                    result = mrn.value;
                    break;
                }
            }

            return result;
        }
        public string OlsonTimeZoneToTimeZoneInfo(string timeInfo)
        {
            return System.TimeZoneInfo.Local.Id;
        }
        /// <summary>
        /// Turns one exported file into a MapiMessage without using the archive. .eml and .appt
        /// files are loaded directly; any other file is read as JSON by LoadZimbraMetaData, its
        /// fields fill a local contact, calendar item and task, and the type value picks which one
        /// is saved and reloaded. Dates here go through ToLocalTime. Any failure, including a file
        /// that is not JSON, returns the empty MapiMessage created at the start.
        /// </summary>
        public Aspose.Email.Mapi.MapiMessage LoadZimbraMessage(string FileName)
        {
            // Default when the metadata has no type key, so such files come out as contacts.
            string msgClassForm = "contact";
            string startDate = "";
            string endDate = "";
            string xbody = "";
            string xbodyHtml = "";
            string location = "";
            string status = "";
            string comp_name = "";
            string birthday = "";
            string firstName = "";
            string homeCity = "";
            string homeCountry = "";
            string homePostalCode = "";
            string homeState = "";
            string homeStreet = "";
            string homeURL = "";
            string jobTitle = "";
            string middleName = "";
            string lastName = "";
            string mobilePhone = "";
            string notesHtml = "";
            string otherCity = "";
            string otherCountry = "";
            string otherPostalCode = "";
            string otherState = "";
            string otherStreet = "";
            string workCity = "";
            string workCountry = "";
            string workPostalCode = "";
            string workState = "";
            string workStreet = "";
            string email = "";
            string sender = "";
            string senderdate = "";
            string emailsubject = "";
            // Delivery time falls back to the moment of conversion unless a date key is present.
            DateTime emiDate = DateTime.Now;
            // Returned as is when FileName is null, the file is missing, or any step below throws.
            Aspose.Email.Mapi.MapiMessage aMailMessage = new Aspose.Email.Mapi.MapiMessage();
            //Read json
            if (FileName != null)
            {
                try
                {
                    if (File.Exists(FileName))
                    {
                        try
                        {
                            // The name is lower-cased before its extension is taken, so x.EML and
                            // x.Appt also take this branch.
                            if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                            {
                                aMailMessage = MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load(FileName));
                            }
                            else
                            {
                                // Any other extension is read as a JSON metadata file;
                                // LoadZimbraMetaData throws for text that is not a JSON object,
                                // and the catch below then returns the empty message.
                                MetaParentNode mpn = LoadZimbraMetaData(FileName);
                                Aspose.Email.Mapi.MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();
                                Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();
                                Aspose.Email.Mapi.MapiContact contact = new Aspose.Email.Mapi.MapiContact();
                                // An invariant-culture clone, so the ParseExact calls below do not
                                // depend on the user's date settings.
                                var customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                                if (mpn != null)
                                {
                                    // The TimeZone entry from the metadata is passed through
                                    // OlsonTimeZoneToTimeZoneInfo and looked up only to print a
                                    // display name to the console; a failed lookup is ignored, and
                                    // none of the dates below uses the result.
                                    string cctimezone = GetDataMetaRootNode(mpn.Metadata, "TimeZone");
                                    try
                                    {
                                        cctimezone = OlsonTimeZoneToTimeZoneInfo(cctimezone);
                                        Console.WriteLine(TimeZoneInfo.FindSystemTimeZoneById(cctimezone).DisplayName);
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    // Entries are handled in list order and each key test is
                                    // independent, so a key appearing twice leaves its later value
                                    // on the items.
                                    foreach (MetaRootNode mrn in mpn.Metadata)
                                    {
                                        // type 6 selects the contact, 11 the calendar item, and
                                        // every other value the task; the last type entry in the
                                        // list decides.
                                        if (mrn.key == "type")
                                        {
                                            string tempValue = mrn.value;
                                            if (tempValue == "6")
                                            {
                                                msgClassForm = "contact";
                                            }
                                            else if (tempValue == "11")
                                            {
                                                msgClassForm = "calendar";
                                            }
                                            else
                                            {
                                                msgClassForm = "task";
                                            }
                                        }
                                        //startdate
                                        if (mrn.key == "startdate")
                                        {
                                            // Separators are removed first, so 1970-01-01T093000Z
                                            // becomes 19700101T093000Z; colons never reach this
                                            // point because LoadZimbraMetaData splits the metadata
                                            // string on them.
                                            startDate = mrn.value;
                                            startDate = startDate.Replace("-", "");
                                            startDate = startDate.Replace(@"\", "");
                                            startDate = startDate.Replace("/", "");
                                            startDate = startDate.Replace(" ", "");
                                            // With a T, date and time are rebuilt:
                                            // 19700101T093000Z gives date part 19700101 and time
                                            // part 093000Z, which is cut to 093000 and turned by
                                            // GetTime into 09:30, so startDate becomes 19700101
                                            // 09:30.
                                            if (startDate.Contains("T"))
                                            {
                                                string strDate = startDate.Split('T')[0];
                                                try
                                                {
                                                    // GetDate returns 00010101 for a date part it cannot
                                                    // parse, so a bad date still yields digits and is
                                                    // parsed below as the first day of year 1.
                                                    strDate = GetDate(strDate);
                                                }
                                                catch
                                                {

                                                }
                                                string strTime = startDate.Split('T')[1];
                                                // A time part shorter than six characters is kept
                                                // raw: 0930 gives 19700101 0930, which passes the
                                                // numeric test but fails the HH:mm pattern, so the
                                                // catch leaves the start date unset.
                                                if (strTime.Length >= 6)
                                                {
                                                    strTime = strTime.Substring(0, 6);
                                                    strTime = GetTime(strTime);
                                                }
                                                startDate = strDate + " " + strTime;
                                            }
                                            try
                                            {
                                                // Spaces and colons are removed only for this test,
                                                // so 19700101 09:30 is tested as 197001010930; a
                                                // leftover letter makes float.TryParse fail and the
                                                // value is ignored.
                                                if (IsNumeric(startDate.Replace(" ", "").Replace(":", "")))
                                                {
                                                    // Longer than eight characters means a time was
                                                    // appended; a bare yyyyMMdd value of exactly eight
                                                    // characters takes the date-only pattern.
                                                    if (startDate.Length > 8)
                                                    {
                                                        // ParseExact yields an Unspecified kind, which
                                                        // ToLocalTime treats as UTC, so 09:30 is shifted by
                                                        // the machine's offset from UTC.
                                                        calendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm",customCulture).ToLocalTime();
                                                        task.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm", CultureInfo.InvariantCulture).ToLocalTime();
                                                    }
                                                    else
                                                    {
                                                        // Date-only values also pass through ToLocalTime, so
                                                        // midnight is shifted by the local offset and may
                                                        // land on the previous or next day.
                                                        calendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd",customCulture).ToLocalTime();
                                                        task.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd",customCulture).ToLocalTime();
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        //enddate
                                        if (mrn.key == "enddate")
                                        {
                                            // The end date is normalized exactly like the start
                                            // date and feeds both the calendar EndDate and the
                                            // task DueDate.
                                            endDate = mrn.value;
                                            endDate = endDate.Replace("-", "");
                                            endDate = endDate.Replace(@"\", "");
                                            endDate = endDate.Replace("/", "");
                                            endDate = endDate.Replace(" ", "");
                                            if (endDate.Contains("T"))
                                            {
                                                string strDate = endDate.Split('T')[0];
                                                try
                                                {
                                                    strDate = GetDate(strDate);
                                                }
                                                catch
                                                {

                                                }
                                                string strTime = endDate.Split('T')[1];
                                                if (strTime.Length >= 6)
                                                {
                                                    strTime = strTime.Substring(0, 6);
                                                    strTime = GetTime(strTime);
                                                }
                                                endDate = strDate + " " + strTime;
                                            }
                                            try
                                            {
                                                if (IsNumeric(endDate.Replace(" ", "").Replace(":", "")))
                                                {
                                                    if (endDate.Length > 8)
                                                    {
                                                        calendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", customCulture).ToLocalTime();
                                                        task.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", CultureInfo.InvariantCulture).ToLocalTime();
                                                    }
                                                    else
                                                    {
                                                        calendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture).ToLocalTime();
                                                        task.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture).ToLocalTime();
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // The description is written to all three items because
                                        // the type entry may come later in the list; whichever
                                        // item is chosen below already carries it.
                                        if (mrn.key == "desc")
                                        {
                                            xbody = mrn.value;
                                            calendar.SetBodyContent(xbody, BodyContentType.PlainText);
                                            task.SetBodyContent(xbody, BodyContentType.PlainText);
                                            contact.SetBodyContent(xbody, BodyContentType.PlainText);
                                        }
                                        // descH and notesHtml set HTML bodies on all three items
                                        // the same way; which body an item ends with depends on
                                        // the order of these keys in the metadata list.
                                        if (mrn.key == "descH")
                                        {
                                            xbodyHtml = mrn.value;
                                            calendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            task.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            contact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                        }
                                        if (mrn.key == "notes")
                                        {
                                            xbody = mrn.value;
                                            calendar.SetBodyContent(xbody, BodyContentType.PlainText);
                                            task.SetBodyContent(xbody, BodyContentType.PlainText);
                                            contact.SetBodyContent(xbody, BodyContentType.PlainText);
                                        }
                                        if (mrn.key == "notesHtml")
                                        {
                                            xbodyHtml = mrn.value;
                                            calendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            task.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            contact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                        }
                                        if (mrn.key == "frag")
                                        {
                                            string frag = mrn.value;

                                        }
                                        if (mrn.key == "location")
                                        {
                                            location = mrn.value;
                                            calendar.Location = location;
                                        }
                                        // Status strings are matched exactly and case-sensitively;
                                        // any other value, such as busy in lower case, becomes
                                        // Free.
                                        if (mrn.key == "status")
                                        {
                                            status = mrn.value;
                                            try
                                            {
                                                if (status == "Busy")
                                                {

                                                    calendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Busy;
                                                }
                                                else if (status == "Free")
                                                {
                                                    calendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                }
                                                else if (status == "OutOfOffice")
                                                {
                                                    calendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.OutOfOffice;
                                                }
                                                else if (status == "Tentative")
                                                {
                                                    calendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Tentative;
                                                }
                                                else
                                                {
                                                    calendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                }
                                            }
                                            catch { }
                                        }
                                        if (mrn.key == "company")
                                        {
                                            comp_name = mrn.value;
                                            contact.ProfessionalInfo.CompanyName = comp_name;
                                        }
                                        // Birthday parsing: separators are removed, the part
                                        // before T is kept, and at most the first eight characters
                                        // are parsed as yyyyMMdd, e.g. 1970-01-01T000000Z becomes
                                        // 19700101. No ToLocalTime is applied here.
                                        if (mrn.key == "birthday")
                                        {
                                            birthday = mrn.value;
                                            birthday = birthday.Replace("-", "");
                                            birthday = birthday.Replace(@"\", "");
                                            birthday = birthday.Replace("/", "");
                                            birthday = birthday.Replace(" ", "");
                                            if (birthday.Contains("T"))
                                            {
                                                birthday = birthday.Split('T')[0];
                                            }
                                            try
                                            {
                                                // LoadZimbraMetaData passes the birthday with
                                                // trailing digits still attached, so a longer value
                                                // is cut to its first eight characters.
                                                if (birthday.Length > 8)
                                                {
                                                    birthday = birthday.Substring(0, 8);
                                                }
                                                if (!string.IsNullOrEmpty(birthday))
                                                {
                                                    // A value that is not a valid yyyyMMdd date throws,
                                                    // and the catch leaves the birthday unset.
                                                    contact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", customCulture);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (mrn.key == "middleName")
                                        {
                                            middleName = mrn.value;
                                            contact.NameInfo.MiddleName = middleName;
                                        }
                                        if (mrn.key == "firstName")
                                        {
                                            firstName = mrn.value;
                                            contact.NameInfo.GivenName = firstName;
                                        }
                                        if (mrn.key == "homeCity")
                                        {
                                            homeCity = mrn.value;
                                            contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                        }
                                        if (mrn.key == "homeCountry")
                                        {
                                            homeCountry = mrn.value;
                                            contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                        }
                                        if (mrn.key == "homePostalCode")
                                        {
                                            homePostalCode = mrn.value;
                                            contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                        }
                                        if (mrn.key == "homeState")
                                        {
                                            homeState = mrn.value;
                                            contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                        }
                                        if (mrn.key == "homeStreet")
                                        {
                                            homeStreet = mrn.value;
                                            contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                        }
                                        if (mrn.key == "homeURL")
                                        {
                                            homeURL = mrn.value;
                                            // The digit class removes every digit, not only
                                            // trailing ones, e.g. abc12def3 becomes abcdef; job
                                            // title and the other and work city, country and state
                                            // values get the same treatment.
                                            homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                            contact.PersonalInfo.PersonalHomePage = homeURL;
                                        }
                                        if (mrn.key == "jobTitle")
                                        {
                                            jobTitle = mrn.value;
                                            jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                            contact.ProfessionalInfo.Title = jobTitle;
                                        }
                                        if (mrn.key == "lastName")
                                        {
                                            lastName = mrn.value;
                                            contact.NameInfo.Surname = lastName;
                                        }
                                        if (mrn.key == "mobilePhone")
                                        {
                                            mobilePhone = mrn.value;
                                            contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                        }
                                        // notesHtml is set on the contact once more when
                                        // non-empty, after the generic notesHtml handling above
                                        // already set it on all three items.
                                        if (mrn.key == "notesHtml")
                                        {
                                            notesHtml = mrn.value;
                                            if (!string.IsNullOrEmpty(notesHtml))
                                            {
                                                contact.SetBodyContent(notesHtml, BodyContentType.Html);//Set notes HTML
                                            }
                                        }
                                        if (mrn.key == "otherCity")
                                        {
                                            otherCity = mrn.value;
                                            otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                            contact.PhysicalAddresses.OtherAddress.City = otherCity;
                                        }
                                        if (mrn.key == "otherCountry")
                                        {
                                            otherCountry = mrn.value;
                                            otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                            contact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                        }
                                        if (mrn.key == "otherPostalCode")
                                        {
                                            otherPostalCode = mrn.value;
                                            contact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                        }
                                        if (mrn.key == "otherState")
                                        {
                                            otherState = mrn.value;
                                            otherState = Regex.Replace(otherState, "[0-9]", "");
                                            contact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                        }
                                        if (mrn.key == "otherStreet")
                                        {
                                            otherStreet = mrn.value;
                                            contact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                        }
                                        if (mrn.key == "workCity")
                                        {
                                            workCity = mrn.value;
                                            workCity = Regex.Replace(workCity, "[0-9]", "");
                                            contact.PhysicalAddresses.WorkAddress.City = workCity;
                                        }
                                        if (mrn.key == "workCountry")
                                        {
                                            workCountry = mrn.value;
                                            workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                            contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                        }
                                        if (mrn.key == "workPostalCode")
                                        {
                                            workPostalCode = mrn.value;
                                            contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                        }
                                        if (mrn.key == "workState")
                                        {
                                            workState = mrn.value;
                                            workState = Regex.Replace(workState, "[0-9]", "");
                                            contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                        }
                                        if (mrn.key == "workStreet")
                                        {
                                            workStreet = mrn.value;
                                            contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                        }
                                        // The sender value doubles as the contact's display name
                                        // and, after saving, as the message sender name.
                                        if (mrn.key == "sender")
                                        {
                                            sender = mrn.value;
                                            contact.NameInfo.DisplayName = sender;
                                        }
                                        // The raw string is assigned to Email1 directly, without a
                                        // display name.
                                        if (mrn.key == "email")
                                        {
                                            email = mrn.value;
                                            contact.ElectronicAddresses.Email1 = email;
                                        }
                                        if (mrn.key == "senderdate")
                                        {
                                            senderdate = mrn.value;
                                        }
                                        // The subject goes to all three items so it survives
                                        // whichever type is chosen at the end.
                                        if (mrn.key == "subject")
                                        {
                                            emailsubject = mrn.value;
                                            contact.Subject = emailsubject;
                                            calendar.Subject = emailsubject;
                                            task.Subject = emailsubject;
                                        }
                                        if (mrn.key == "date")
                                        {
                                            // date is read as whole seconds since the Unix epoch;
                                            // a non-numeric value makes long.Parse throw, which
                                            // abandons the whole conversion and returns the empty
                                            // message.
                                            emiDate = FromUnixTime(long.Parse(mrn.value));
                                        }
                                    }
                                    // Only the item chosen by type is kept: it is saved as MSG,
                                    // read back as a MapiMessage, given sender name and delivery
                                    // time, and the temporary file is deleted.
                                    if (msgClassForm == "contact")
                                    {
                                        // All three branches use the same fixed testcontact.msg
                                        // name in tempPath; each call overwrites it and then
                                        // deletes it.
                                        string saveEmlPath = tempPath + "\\testcontact.msg";
                                        contact.Save(saveEmlPath, Aspose.Email.Mapi.ContactSaveFormat.Msg);
                                        aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                        aMailMessage.SenderName = sender;
                                        aMailMessage.DeliveryTime = emiDate;
                                        File.Delete(saveEmlPath);
                                    }
                                    else if (msgClassForm == "calendar")
                                    {
                                        string saveEmlPath = tempPath + "\\testcontact.msg";
                                        try
                                        {
                                            // The sender string is added as both name and address
                                            // of a To recipient and of an attendee; a failure is
                                            // ignored so the calendar is still saved.
                                            if (calendar.Recipients != null)
                                            {
                                                calendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                            }
                                            if (calendar.Attendees != null && calendar.Attendees.AppointmentRecipients != null)
                                            {
                                                calendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                            }
                                           
                                        } catch (Exception e)
                                        {

                                        }
                                        calendar.Save(saveEmlPath, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                        aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                        aMailMessage.SenderName = sender;
                                        aMailMessage.DeliveryTime = emiDate;
                                        File.Delete(saveEmlPath);
                                    }
                                    else
                                    {
                                        string saveEmlPath = tempPath + "\\testcontact.msg";
                                        task.Save(saveEmlPath, Aspose.Email.Mapi.TaskSaveFormat.Msg); 
                                        aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                        aMailMessage.SenderName = sender;
                                        aMailMessage.DeliveryTime = emiDate;
                                        File.Delete(saveEmlPath);
                                    }
                                   
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception msgm)
                {

                }
            }
            return aMailMessage;
        }
        /// <summary>
        /// Adds unixTime seconds to the Unix epoch, e.g. 86400 gives exactly one day after it. The
        /// result has Utc kind and is not converted to local time; a negative value gives a time
        /// before the epoch.
        /// </summary>
        public DateTime FromUnixTime(long unixTime)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unixTime);
        }
        /// <summary>
        /// Normalizes an eight-digit yyyyMMdd string by parsing and reformatting it, e.g. 19700101
        /// stays 19700101. A value ParseExact rejects, such as 19701301, returns 00010101 from the
        /// default DateTime instead of throwing.
        /// </summary>
        public string GetDate(string string_date)
        {
            DateTime return_date;
            var customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            return_date = default(DateTime);
            try
            {
                return_date = DateTime.ParseExact(string_date, "yyyyMMdd", customCulture);
            }
            catch
            {
    
            }
            // Reformatting with the same pattern means a valid input comes back unchanged, while a
            // failed parse shows up as 00010101.
            return return_date.ToString("yyyyMMdd");
        }
        /// <summary>
        /// Returns the first two characters, a colon and the next two, e.g. 093000 gives 09:30;
        /// anything after the fourth character is dropped. Input shorter than four characters gives
        /// an empty string, and the characters are not checked to be digits.
        /// </summary>
        public string GetTime(string string_time)
        {
            string return_time = "";
            try
            {
                string time_second = "";
                if (string_time.Length >= 4)
                {
                    string time_hour = string_time.Substring(0, 2);
                    time_second = string_time.Substring(2, 2);
                    return_time = time_hour + ":" + time_second;
                }
            }
            catch
            { }
            return return_time;
        }
        /// <summary>
        /// Deletes a directory tree depth first: resets the directory's attributes to Normal,
        /// deletes its files, recurses into each subdirectory, then removes the directory itself.
        /// Any exception from a file or folder propagates to the caller and leaves the tree partly
        /// deleted.
        /// </summary>
        public void RecursiveDelete(DirectoryInfo baseDir)
        {
            // Only the directory's own attributes are reset; the attributes of the files inside
            // are left as they are.
            baseDir.Attributes = FileAttributes.Normal;

            foreach (var file in baseDir.GetFiles())
                file.Delete();

            foreach (var dir in baseDir.GetDirectories())
                RecursiveDelete(dir);
            baseDir.Delete(true);
        }
        /// <summary>
        /// Extracts every listed item whose archive entry has a file name into
        /// tempPath\MessagePrivew with a single ExtractFiles call by entry index. Extraction errors
        /// are ignored, so callers learn what succeeded only by checking the folder.
        /// </summary>
        public void ExtractZimbraFileList(List<xFileInfo> FileList)
        {
            string temppath = tempPath + "\\MessagePrivew\\";
            // CreateDirectory returns without error when the folder already exists, so repeated
            // calls are fine.
            Directory.CreateDirectory(temppath);
            List<int> extractIndex = new List<int>();
            foreach (xFileInfo fi in FileList)
            {
                // Items without a file name are skipped; the rest are collected by archive index
                // so one ExtractFiles call handles them all.
                if (fi.entry.FileName != null)
                {
                    extractIndex.Add(fi.entry.Index);
                }
            }
            try
            {
                if (extractIndex.Count > 0)
                {
                    int[] extractList = extractIndex.ToArray();
                    zipfile.ExtractFiles(temppath, extractList);
                }
            }
            catch { }
        }
        /// <summary>
        /// Same as the overload above but takes archive entries directly and builds the folder with
        /// PathCombine; the resulting MessagePrivew folder is the one the entry-based
        /// ExtractZimbraMessage looks in first.
        /// </summary>
        public void ExtractZimbraFileList(List<ArchiveFileInfo> FileList)
        {
            string temppath = PathCombine(tempPath, "MessagePrivew");
            if (!Directory.Exists(temppath))
            {
                Directory.CreateDirectory(temppath);
            }

            List<int> extractIndex = new List<int>();
            foreach (ArchiveFileInfo fi in FileList)
            {
                if (fi.FileName != null)
                {
                    extractIndex.Add(fi.Index);
                }
            }
            try
            {
                if (extractIndex.Count > 0)
                {
                    int[] extractList = extractIndex.ToArray();
                    zipfile.ExtractFiles(temppath, extractList);
                }
            }
            catch { }
        }

        /// <summary>
        /// Makes a short random hex name by XOR-ing the four 32-bit words of a new GUID; words 1,
        /// 2, 4 and 8 would give F. ToString with X gives uppercase hex without padding, so the
        /// name has one to eight characters. Used for temporary file names in MessagePrivew.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint finalNumber = BitConverter.ToUInt32(buffer, 0) ^
                BitConverter.ToUInt32(buffer, 4) ^
                BitConverter.ToUInt32(buffer, 8) ^
                BitConverter.ToUInt32(buffer, 12);
            return finalNumber.ToString("X");
        }

        /// <summary>
        /// True when float.TryParse accepts the text under the current culture. Digit strings such
        /// as 197001010930 pass, and so do forms with a sign, a decimal point or an exponent such
        /// as 1e5; callers use it only as a gate before ParseExact.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            float output;
            return float.TryParse(s, out output);
        }

        /// <summary>
        /// Same flow as LoadZimbraMessage, with these differences: names ending in .eml.meta give
        /// an empty message, items are built in the mapiCalendar, mapiTask and mapiContact
        /// properties, dates are kept as parsed without ToLocalTime, a plain notes key also sets
        /// the contact body, sender fills SenderEmailAddress too, and calendar and task results get
        /// the HTML body set again after reload.
        /// </summary>
        public Aspose.Email.Mapi.MapiMessage ExtractZimbraMessage(string FileName, out string tempName)
        {
            string msgClassForm = "contact";
            string startDate = "";
            string endDate = "";
            string xbody = "";
            string xbodyHtml = "";
            string location = "";
            string status = "";
            string comp_name = "";
            string birthday = "";
            string firstName = "";
            string homeCity = "";
            string homeCountry = "";
            string homePostalCode = "";
            string homeState = "";
            string homeStreet = "";
            string homeURL = "";
            string jobTitle = "";
            string middleName = "";
            string lastName = "";
            string mobilePhone = "";
            string notesHtml = "";
            string otherCity = "";
            string otherCountry = "";
            string otherPostalCode = "";
            string otherState = "";
            string otherStreet = "";
            string workCity = "";
            string workCountry = "";
            string workPostalCode = "";
            string workState = "";
            string workStreet = "";
            string email = "";
            string sender = "";
            string senderdate = "";
            string emailsubject = "";
            // tempName is never changed after this, so this overload always hands back an empty
            // string.
            tempName = "";
            DateTime emiDate = DateTime.Now;
            Aspose.Email.Mapi.MapiMessage aMailMessage = new Aspose.Email.Mapi.MapiMessage();
            //Read json
            if (FileName != null)
            {
                try
                {

                    if (File.Exists(FileName))
                    {
                        try
                        {
                            // Checked before the extension test; such a file skips every branch
                            // and the empty message is returned.
                            if (FileName.ToLower().EndsWith(".eml.meta"))
                            {
                            }
                            else
                            {
                                if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                                {
                                    aMailMessage = MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load(FileName));
                                }
                                else
                                {
                                    // Throws for text that is not a JSON object; the surrounding
                                    // catch then returns the empty message.
                                    MetaParentNode mpn = LoadZimbraMetaData(FileName);
                                    // Fresh objects on each call, so fields from a previous file
                                    // never carry over; the properties still hold these objects
                                    // after the method returns.
                                    mapiCalendar = new Aspose.Email.Mapi.MapiCalendar();
                                    mapiTask = new Aspose.Email.Mapi.MapiTask();
                                    mapiContact = new Aspose.Email.Mapi.MapiContact();
                                    var customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                                    if (mpn != null)
                                    {
                                        foreach (MetaRootNode mrn in mpn.Metadata)
                                        {
                                            if (mrn.key == "type")
                                            {
                                                string tempValue = mrn.value;
                                                if (tempValue == "6")
                                                {
                                                    msgClassForm = "contact";
                                                }
                                                else if (tempValue == "11")
                                                {
                                                    msgClassForm = "calendar";

                                                }
                                                else
                                                {
                                                    msgClassForm = "task";
                                                }
                                            }
                                            //startdate
                                            if (mrn.key == "startdate")
                                            {
                                                startDate = mrn.value;
                                                startDate = startDate.Replace("-", "");
                                                startDate = startDate.Replace(@"\", "");
                                                startDate = startDate.Replace("/", "");
                                                startDate = startDate.Replace(" ", "");
                                                if (startDate.Contains("T"))
                                                {
                                                    string strDate = startDate.Split('T')[0];
                                                    try
                                                    {
                                                        strDate = GetDate(strDate);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string strTime = startDate.Split('T')[1];
                                                    if (strTime.Length >= 6)
                                                    {
                                                        strTime = strTime.Substring(0, 6);
                                                        strTime = GetTime(strTime);
                                                    }
                                                    startDate = strDate + " " + strTime;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(startDate.Replace(" ", "").Replace(":", "")))
                                                    {
                                                        if (startDate.Length > 8)
                                                        {
                                                            // No ToLocalTime here: 19700101 09:30 is stored as
                                                            // 09:30 with Unspecified kind, unlike in
                                                            // LoadZimbraMessage.
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm", customCulture);
                                                            mapiTask.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm", customCulture);
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd", customCulture);
                                                            mapiTask.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd", customCulture);
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            //enddate
                                            if (mrn.key == "enddate")
                                            {
                                                endDate = mrn.value;
                                                endDate = endDate.Replace("-", "");
                                                endDate = endDate.Replace(@"\", "");
                                                endDate = endDate.Replace("/", "");
                                                endDate = endDate.Replace(" ", "");
                                                if (endDate.Contains("T"))
                                                {
                                                    string strDate = endDate.Split('T')[0];
                                                    try
                                                    {
                                                        strDate = GetDate(strDate);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string strTime = endDate.Split('T')[1];
                                                    if (strTime.Length >= 6)
                                                    {
                                                        strTime = strTime.Substring(0, 6);
                                                        strTime = GetTime(strTime);
                                                    }
                                                    endDate = strDate + " " + strTime;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(endDate.Replace(" ", "").Replace(":", "")))
                                                    {
                                                        if (endDate.Length > 8)
                                                        {
                                                            // End values follow the same rules: 19700101 with no
                                                            // time gives midnight, stored without conversion.
                                                            mapiCalendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", customCulture);
                                                            mapiTask.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", customCulture);
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture);
                                                            mapiTask.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture);
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (mrn.key == "desc")
                                            {
                                                xbody = mrn.value;
                                                mapiCalendar.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                mapiTask.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                mapiContact.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                            }
                                            if (mrn.key == "descH")
                                            {
                                                xbodyHtml = mrn.value;
                                                mapiCalendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiTask.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiContact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            if (mrn.key == "notes")
                                            {
                                                xbody = mrn.value;
                                                mapiCalendar.SetBodyContent(xbody, BodyContentType.PlainText);
                                                mapiTask.SetBodyContent(xbody, BodyContentType.PlainText);
                                                mapiContact.SetBodyContent(xbody, BodyContentType.PlainText);
                                            }
                                            if (mrn.key == "notesHtml")
                                            {
                                                xbodyHtml = mrn.value;
                                                mapiCalendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiTask.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiContact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            if (mrn.key == "frag")
                                            {
                                                string frag = mrn.value;

                                            }
                                            if (mrn.key == "location")
                                            {
                                                location = mrn.value;
                                                mapiCalendar.Location = location;
                                            }
                                            if (mrn.key == "status")
                                            {
                                                status = mrn.value;
                                                try
                                                {
                                                    // Same exact, case-sensitive status mapping as in
                                                    // LoadZimbraMessage, with Free as the fallback.
                                                    if (status == "Busy")
                                                    {

                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Busy;
                                                    }
                                                    else if (status == "Free")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                    }
                                                    else if (status == "OutOfOffice")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.OutOfOffice;
                                                    }
                                                    else if (status == "Tentative")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Tentative;
                                                    }
                                                    else
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                    }
                                                }
                                                catch { }
                                            }
                                            if (mrn.key == "company")
                                            {
                                                comp_name = mrn.value;
                                                mapiContact.ProfessionalInfo.CompanyName = comp_name;
                                            }
                                            if (mrn.key == "birthday")
                                            {
                                                birthday = mrn.value;
                                                birthday = birthday.Replace("-", "");
                                                birthday = birthday.Replace(@"\", "");
                                                birthday = birthday.Replace("/", "");
                                                birthday = birthday.Replace(" ", "");
                                                if (birthday.Contains("T"))
                                                {
                                                    birthday = birthday.Split('T')[0];
                                                }
                                                try
                                                {
                                                    if (birthday.Length > 8)
                                                    {
                                                        birthday = birthday.Substring(0, 8);
                                                    }
                                                    if (!string.IsNullOrEmpty(birthday))
                                                    {
                                                        // Birthday parsing matches LoadZimbraMessage:
                                                        // separators removed, the part before T kept, and at
                                                        // most the first eight characters parsed as
                                                        // yyyyMMdd.
                                                        mapiContact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", customCulture);
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (mrn.key == "middleName")
                                            {
                                                middleName = mrn.value;
                                                mapiContact.NameInfo.MiddleName = middleName;
                                            }
                                            if (mrn.key == "firstName")
                                            {
                                                firstName = mrn.value;
                                                mapiContact.NameInfo.GivenName = firstName;
                                            }
                                            if (mrn.key == "homeCity")
                                            {
                                                homeCity = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.City = homeCity;
                                            }
                                            if (mrn.key == "homeCountry")
                                            {
                                                homeCountry = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                            }
                                            if (mrn.key == "homePostalCode")
                                            {
                                                homePostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                            }
                                            if (mrn.key == "homeState")
                                            {
                                                homeState = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                            }
                                            if (mrn.key == "homeStreet")
                                            {
                                                homeStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                            }
                                            if (mrn.key == "homeURL")
                                            {
                                                homeURL = mrn.value;
                                                homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                                mapiContact.PersonalInfo.PersonalHomePage = homeURL;
                                            }
                                            if (mrn.key == "jobTitle")
                                            {
                                                jobTitle = mrn.value;
                                                jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                                mapiContact.ProfessionalInfo.Title = jobTitle;
                                            }
                                            if (mrn.key == "lastName")
                                            {
                                                lastName = mrn.value;
                                                mapiContact.NameInfo.Surname = lastName;
                                            }
                                            if (mrn.key == "mobilePhone")
                                            {
                                                mobilePhone = mrn.value;
                                                mapiContact.Telephones.MobileTelephoneNumber = mobilePhone;
                                            }
                                            if (mrn.key == "notesHtml")
                                            {
                                                notesHtml = mrn.value;
                                                if (!string.IsNullOrEmpty(notesHtml))
                                                {
                                                    mapiContact.SetBodyContent(notesHtml, BodyContentType.Html);
                                                }
                                            }
                                            // A plain notes value is set as the contact body when
                                            // non-empty, in addition to the generic notes handling
                                            // above that sets all three items.
                                            if (mrn.key == "notes")
                                            {
                                                notesHtml = mrn.value;
                                                if (!string.IsNullOrEmpty(notesHtml))
                                                {
                                                    mapiContact.SetBodyContent(notesHtml, BodyContentType.PlainText);
                                                }
                                            }
                                            if (mrn.key == "otherCity")
                                            {
                                                otherCity = mrn.value;
                                                otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.City = otherCity;
                                            }
                                            if (mrn.key == "otherCountry")
                                            {
                                                otherCountry = mrn.value;
                                                otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                            }
                                            if (mrn.key == "otherPostalCode")
                                            {
                                                otherPostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                            }
                                            if (mrn.key == "otherState")
                                            {
                                                otherState = mrn.value;
                                                otherState = Regex.Replace(otherState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                            }
                                            if (mrn.key == "otherStreet")
                                            {
                                                otherStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                            }
                                            if (mrn.key == "workCity")
                                            {
                                                workCity = mrn.value;
                                                workCity = Regex.Replace(workCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.City = workCity;
                                            }
                                            if (mrn.key == "workCountry")
                                            {
                                                workCountry = mrn.value;
                                                workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                            }
                                            if (mrn.key == "workPostalCode")
                                            {
                                                workPostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                            }
                                            if (mrn.key == "workState")
                                            {
                                                workState = mrn.value;
                                                workState = Regex.Replace(workState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                            }
                                            if (mrn.key == "workStreet")
                                            {
                                                workStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                            }
                                            if (mrn.key == "sender")
                                            {
                                                sender = mrn.value;
                                                mapiContact.NameInfo.DisplayName = sender;
                                            }
                                            if (mrn.key == "email")
                                            {
                                                email = mrn.value;
                                                mapiContact.ElectronicAddresses.Email1 = email;
                                            }
                                            if (mrn.key == "senderdate")
                                            {
                                                senderdate = mrn.value;
                                            }
                                            if (mrn.key == "subject")
                                            {
                                                emailsubject = mrn.value;
                                                mapiContact.Subject = emailsubject;
                                                mapiCalendar.Subject = emailsubject;
                                                mapiTask.Subject = emailsubject;
                                            }
                                            if (mrn.key == "date")
                                            {
                                                // A non-numeric date makes long.Parse throw, ending
                                                // the conversion with the empty message.
                                                emiDate = FromUnixTime(long.Parse(mrn.value));
                                            }
                                        }
                                        // Each branch saves the chosen item to the fixed
                                        // testcontact.msg in tempPath, reloads it and deletes it,
                                        // as LoadZimbraMessage does.
                                        if (msgClassForm == "contact")
                                        {
                                            string saveEmlPath = tempPath + "\\testcontact.msg";
                                            mapiContact.Save(saveEmlPath, Aspose.Email.Mapi.ContactSaveFormat.Msg);
                                            aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                            aMailMessage.SenderName = sender;
                                            // The sender string fills both the sender name and the
                                            // sender email address.
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            File.Delete(saveEmlPath);
                                        }
                                        else if (msgClassForm == "calendar")
                                        {
                                            string saveEmlPath = tempPath + "\\testcontact.msg";
                                            try
                                            {
                                                // No null checks here, unlike the other overloads;
                                                // an exception is swallowed and the calendar is
                                                // still saved.
                                                mapiCalendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                                mapiCalendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                            }
                                            catch
                                            {

                                            }
                                            mapiCalendar.Save(saveEmlPath, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                            aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                            aMailMessage.SenderName = sender;
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            // When descH or notesHtml was read, that HTML is set
                                            // again on the reloaded message itself.
                                            if (!string.IsNullOrEmpty(xbodyHtml))
                                            {
                                                aMailMessage.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            File.Delete(saveEmlPath);
                                        }
                                        else
                                        {
                                            string saveEmlPath = tempPath + "\\testcontact.msg";
                                            mapiTask.Save(saveEmlPath, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                            aMailMessage = MapiMessage.FromFile(saveEmlPath);
                                            aMailMessage.SenderName = sender;
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            // Task results get the same HTML re-application as
                                            // calendar results; contact results do not.
                                            if (!string.IsNullOrEmpty(xbodyHtml))
                                            {
                                                aMailMessage.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            File.Delete(saveEmlPath);
                                        }

                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception msgm)
                {

                }
            }
            return aMailMessage;

        }
        /// <summary>
        /// True when path resolves to a location inside folder. Path.GetFullPath makes both
        /// absolute and collapses .. segments, and folder gets a trailing backslash so a sibling
        /// such as a folder named tempPath2 is not counted as inside tempPath. The comparison
        /// ignores case; any exception returns false.
        /// </summary>
        private bool IsUnderFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder + "\\");
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Appends each segment of append to sourcePath with Path.Combine, after splitting on both
        /// backslash and slash and dropping empty pieces; for example tmp with /a//b\c gives
        /// tmp\a\b\c on Windows. A null or empty append returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (string child in append.Split(new string[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!string.IsNullOrEmpty(child))
                    {
                        sourcePath = Path.Combine(sourcePath, child);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// Entry-based variant: makes sure the item is on disk under tempPath\MessagePrivew,
        /// extracting it from zipfile under a random name when the expected path is missing,
        /// reports the path used through tempName, then converts it like the FileName-only
        /// overload. The extracted file is left in place for the caller to remove.
        /// </summary>
        public Aspose.Email.Mapi.MapiMessage ExtractZimbraMessage(SevenZip.ArchiveFileInfo entry, string FileName, out string tempName)
        {
            string msgClassForm = "contact";
            string startDate = "";
            string endDate = "";
            string xbody = "";
            string xbodyHtml = "";
            string location = "";
            string status = "";
            string comp_name = "";
            string birthday = "";
            string firstName = "";
            string homeCity = "";
            string homeCountry = "";
            string homePostalCode = "";
            string homeState = "";
            string homeStreet = "";
            string homeURL = "";
            string jobTitle = "";
            string middleName = "";
            string lastName = "";
            string mobilePhone = "";
            string otherCity = "";
            string otherCountry = "";
            string otherPostalCode = "";
            string otherState = "";
            string otherStreet = "";
            string workCity = "";
            string workCountry = "";
            string workPostalCode = "";
            string workState = "";
            string workStreet = "";
            string email = "";
            string sender = "";
            string senderdate = "";
            string emailsubject = "";
            // Starts empty and is set to the expected path below as soon as it is known, so
            // callers receive a path even when conversion later fails.
            tempName = "";
            DateTime emiDate = DateTime.Now;
            Aspose.Email.Mapi.MapiMessage aMailMessage = new Aspose.Email.Mapi.MapiMessage();
            //Read json
            if (FileName != null)
            {

                try
                {
                    // The same MessagePrivew folder that ExtractZimbraFileList fills, so
                    // bulk-extracted files are reused instead of being extracted again.
                    string temppath = tempPath + "\\MessagePrivew\\";
                    if (!Directory.Exists(temppath))
                        Directory.CreateDirectory(temppath);
                    // Expected path: the entry name split into folders by PathCombine, which is
                    // where bulk extraction would have placed it.
                    string FilePath = PathCombine(temppath, FileName);
                    tempName = FilePath;
                    // Fallback when the file is not there: the entry is streamed straight out of
                    // the archive to a flat random name with the original extension, so no nested
                    // folders need to exist.
                    if (!File.Exists(FilePath))
                    {
                        try
                        {
                            FilePath = PathCombine(temppath, GetFormNumber() + Path.GetExtension(FileName));
                            tempName = FilePath;
                            // FileMode.Create overwrites any file of the same name, and the using
                            // block closes the stream even when ExtractFile throws.
                            using (FileStream fstr = new FileStream(FilePath, FileMode.Create))
                            {
                                zipfile.ExtractFile(entry.FileName, fstr);
                            }
                        }
                        catch { }
                    }

                    // Conversion only proceeds if a file now exists at FilePath; otherwise the
                    // empty message is returned.
                    if (File.Exists(FilePath))
                    {
                        try
                        {
                            // The name checks use the entry name FileName, while the content is
                            // read from FilePath, which may carry the random name.
                            if (FileName.ToLower().EndsWith(".eml.meta"))
                            {
                            }
                            else
                            {
                                if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                                {
                                    aMailMessage = MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load(FilePath));
                                }
                                else
                                {
                                    // Reads the copy on disk rather than the archive entry itself.
                                    MetaParentNode mpn = LoadZimbraMetaData(FilePath);
                                    mapiCalendar = new Aspose.Email.Mapi.MapiCalendar();
                                    mapiTask = new Aspose.Email.Mapi.MapiTask();
                                    mapiContact = new Aspose.Email.Mapi.MapiContact();
                                    var customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                                    if (mpn != null)
                                    {
                                        foreach (MetaRootNode mrn in mpn.Metadata)
                                        {
                                            if (mrn.key == "type")
                                            {
                                                string tempValue = mrn.value;
                                                if (tempValue == "6")
                                                {
                                                    msgClassForm = "contact";
                                                }
                                                else if (tempValue == "11")
                                                {
                                                    msgClassForm = "calendar";

                                                }
                                                else
                                                {
                                                    msgClassForm = "task";
                                                }
                                            }
                                            //startdate
                                            if (mrn.key == "startdate")
                                            {
                                                startDate = mrn.value;
                                                startDate = startDate.Replace("-", "");
                                                startDate = startDate.Replace(@"\", "");
                                                startDate = startDate.Replace("/", "");
                                                startDate = startDate.Replace(" ", "");
                                                if (startDate.Contains("T"))
                                                {
                                                    string strDate = startDate.Split('T')[0];
                                                    try
                                                    {
                                                        strDate = GetDate(strDate);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string strTime = startDate.Split('T')[1];
                                                    if (strTime.Length >= 6)
                                                    {
                                                        strTime = strTime.Substring(0, 6);
                                                        strTime = GetTime(strTime);
                                                    }
                                                    startDate = strDate + " " + strTime;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(startDate.Replace(" ", "").Replace(":", "")))
                                                    {
                                                        if (startDate.Length > 8)
                                                        {
                                                            // As in the FileName-only overload, parsed dates are
                                                            // stored without ToLocalTime.
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm", customCulture);
                                                            mapiTask.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd HH:mm", customCulture);
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd", customCulture);
                                                            mapiTask.StartDate = DateTime.ParseExact(startDate, "yyyyMMdd", customCulture);
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            //enddate
                                            if (mrn.key == "enddate")
                                            {
                                                endDate = mrn.value;
                                                endDate = endDate.Replace("-", "");
                                                endDate = endDate.Replace(@"\", "");
                                                endDate = endDate.Replace("/", "");
                                                endDate = endDate.Replace(" ", "");
                                                if (endDate.Contains("T"))
                                                {
                                                    string strDate = endDate.Split('T')[0];
                                                    try
                                                    {
                                                        strDate = GetDate(strDate);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string strTime = endDate.Split('T')[1];
                                                    if (strTime.Length >= 6)
                                                    {
                                                        strTime = strTime.Substring(0, 6);
                                                        strTime = GetTime(strTime);
                                                    }
                                                    endDate = strDate + " " + strTime;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(endDate.Replace(" ", "").Replace(":", "")))
                                                    {
                                                        if (endDate.Length > 8)
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", customCulture);
                                                            mapiTask.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd HH:mm", customCulture);
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture);
                                                            mapiTask.DueDate = DateTime.ParseExact(endDate, "yyyyMMdd", customCulture);
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (mrn.key == "desc")
                                            {
                                                xbody = mrn.value;
                                                mapiCalendar.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                mapiTask.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                mapiContact.SetBodyContent(xbody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                            }
                                            if (mrn.key == "descH")
                                            {
                                                xbodyHtml = mrn.value;
                                                mapiCalendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiTask.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiContact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            if (mrn.key == "notes")
                                            {
                                                xbody = mrn.value;
                                                mapiCalendar.SetBodyContent(xbody, BodyContentType.PlainText);
                                                mapiTask.SetBodyContent(xbody, BodyContentType.PlainText);
                                                mapiContact.SetBodyContent(xbody, BodyContentType.PlainText);
                                            }
                                            if (mrn.key == "notesHtml")
                                            {
                                                xbodyHtml = mrn.value;
                                                mapiCalendar.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiTask.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                                mapiContact.SetBodyContent(xbodyHtml, BodyContentType.Html);
                                            }
                                            if (mrn.key == "frag")
                                            {
                                                string frag = mrn.value;

                                            }
                                            if (mrn.key == "location")
                                            {
                                                location = mrn.value;
                                                mapiCalendar.Location = location;
                                            }
                                            if (mrn.key == "status")
                                            {
                                                status = mrn.value;
                                                try
                                                {
                                                    if (status == "Busy")
                                                    {

                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Busy;
                                                    }
                                                    else if (status == "Free")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                    }
                                                    else if (status == "OutOfOffice")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.OutOfOffice;
                                                    }
                                                    else if (status == "Tentative")
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Tentative;
                                                    }
                                                    else
                                                    {
                                                        mapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                                    }
                                                }
                                                catch { }
                                            }
                                            if (mrn.key == "company")
                                            {
                                                comp_name = mrn.value;
                                                mapiContact.ProfessionalInfo.CompanyName = comp_name;
                                            }
                                            if (mrn.key == "birthday")
                                            {
                                                birthday = mrn.value;
                                                birthday = birthday.Replace("-", "");
                                                birthday = birthday.Replace(@"\", "");
                                                birthday = birthday.Replace("/", "");
                                                birthday = birthday.Replace(" ", "");
                                                if (birthday.Contains("T"))
                                                {
                                                    birthday = birthday.Split('T')[0];
                                                }
                                                try
                                                {
                                                    if (birthday.Length > 8)
                                                    {
                                                        birthday = birthday.Substring(0, 8);
                                                    }
                                                    if (!string.IsNullOrEmpty(birthday))
                                                    {
                                                        mapiContact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", customCulture);
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (mrn.key == "middleName")
                                            {
                                                middleName = mrn.value;
                                                mapiContact.NameInfo.MiddleName = middleName;
                                            }
                                            if (mrn.key == "firstName")
                                            {
                                                firstName = mrn.value;
                                                mapiContact.NameInfo.GivenName = firstName;
                                            }
                                            if (mrn.key == "homeCity")
                                            {
                                                homeCity = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.City = homeCity;
                                            }
                                            if (mrn.key == "homeCountry")
                                            {
                                                homeCountry = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                            }
                                            if (mrn.key == "homePostalCode")
                                            {
                                                homePostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                            }
                                            if (mrn.key == "homeState")
                                            {
                                                homeState = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                            }
                                            if (mrn.key == "homeStreet")
                                            {
                                                homeStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                            }
                                            if (mrn.key == "homeURL")
                                            {
                                                homeURL = mrn.value;
                                                homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                                mapiContact.PersonalInfo.PersonalHomePage = homeURL;
                                            }
                                            if (mrn.key == "jobTitle")
                                            {
                                                jobTitle = mrn.value;
                                                jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                                mapiContact.ProfessionalInfo.Title = jobTitle;
                                            }
                                            if (mrn.key == "lastName")
                                            {
                                                lastName = mrn.value;
                                                mapiContact.NameInfo.Surname = lastName;
                                            }
                                            if (mrn.key == "mobilePhone")
                                            {
                                                mobilePhone = mrn.value;
                                                mapiContact.Telephones.MobileTelephoneNumber = mobilePhone;
                                            }
                                            if (mrn.key == "otherCity")
                                            {
                                                otherCity = mrn.value;
                                                otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.City = otherCity;
                                            }
                                            if (mrn.key == "otherCountry")
                                            {
                                                otherCountry = mrn.value;
                                                otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                            }
                                            if (mrn.key == "otherPostalCode")
                                            {
                                                otherPostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                            }
                                            if (mrn.key == "otherState")
                                            {
                                                otherState = mrn.value;
                                                otherState = Regex.Replace(otherState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                            }
                                            if (mrn.key == "otherStreet")
                                            {
                                                otherStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                            }
                                            if (mrn.key == "workCity")
                                            {
                                                workCity = mrn.value;
                                                workCity = Regex.Replace(workCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.City = workCity;
                                            }
                                            if (mrn.key == "workCountry")
                                            {
                                                workCountry = mrn.value;
                                                workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                            }
                                            if (mrn.key == "workPostalCode")
                                            {
                                                workPostalCode = mrn.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                            }
                                            if (mrn.key == "workState")
                                            {
                                                workState = mrn.value;
                                                workState = Regex.Replace(workState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                            }
                                            if (mrn.key == "workStreet")
                                            {
                                                workStreet = mrn.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                            }
                                            if (mrn.key == "sender")
                                            {
                                                sender = mrn.value;
                                                mapiContact.NameInfo.DisplayName = sender;
                                            }
                                            if (mrn.key == "email")
                                            {
                                                email = mrn.value;
                                                mapiContact.ElectronicAddresses.Email1 = email;
                                            }
                                            if (mrn.key == "senderdate")
                                            {
                                                senderdate = mrn.value;
                                            }
                                            if (mrn.key == "subject")
                                            {
                                                emailsubject = mrn.value;
                                                mapiContact.Subject = emailsubject;
                                                mapiCalendar.Subject = emailsubject;
                                                mapiTask.Subject = emailsubject;
                                            }
                                            if (mrn.key == "date")
                                            {
                                                // Same Unix-seconds rule as the other converters; a
                                                // non-numeric date ends the conversion with the
                                                // empty message.
                                                emiDate = FromUnixTime(long.Parse(mrn.value));
                                            }
                                        }
                                        // Output steps match the FileName-only overload, but the
                                        // calendar branch keeps null checks on its recipient lists
                                        // and no branch re-applies HTML after reload.
                                        if (msgClassForm == "contact")
                                        {
                                            string meta_temppath = tempPath + "\\testcontact.msg";
                                            mapiContact.Save(meta_temppath, Aspose.Email.Mapi.ContactSaveFormat.Msg);

                                            aMailMessage = MapiMessage.FromFile(meta_temppath);
                                            aMailMessage.SenderName = sender;
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            File.Delete(meta_temppath);
                                        }
                                        else if (msgClassForm == "calendar")
                                        {
                                            string meta_temppath = tempPath + "\\testcontact.msg";
                                            try
                                            {
                                               if (mapiCalendar.Recipients != null)
                                                {
                                                    mapiCalendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                                }
                                                if (mapiCalendar.Attendees != null && mapiCalendar.Attendees.AppointmentRecipients != null)
                                                {
                                                    mapiCalendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            mapiCalendar.Save(meta_temppath, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                            aMailMessage = MapiMessage.FromFile(meta_temppath);
                                            aMailMessage.SenderName = sender;
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            File.Delete(meta_temppath);
                                        }
                                        else
                                        {
                                            string meta_temppath = tempPath + "\\testcontact.msg";
                                            mapiTask.Save(meta_temppath, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                            aMailMessage = MapiMessage.FromFile(meta_temppath);
                                            aMailMessage.SenderName = sender;
                                            aMailMessage.SenderEmailAddress = sender;
                                            aMailMessage.DeliveryTime = emiDate;
                                            File.Delete(meta_temppath);
                                        }

                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception msgm)
                {

                }
            }
            // Empty when FileName is null, the file could not be obtained, or any step threw;
            // tempName still names the file that was tried.
            return aMailMessage;

        }

        /// <summary>
        /// Convert json to MetaParentNode object
        /// </summary>
        /// <param name="token"></param>
        /// <param name="nodes"></param>
        /// <param name="parentLocation"></param>
        /// <returns></returns>
        private bool ParseJson(JToken token, Dictionary<string, string> nodes, string parentLocation)
        {
            // Flattens a JSON tree into dotted paths: a property adds its name to the path,
            // objects and arrays pass it through, and every leaf is stored under its path. Leaves
            // sharing a path, such as array items, are joined with |; {"a":{"b":1},"c":[2,3]}
            // yields a.b = 1 and c = 2|3. The bool only says whether token had children; callers
            // ignore it.
            if (token.HasValues)
            {
                foreach (JToken child in token.Children())
                {

                    // A JProperty has exactly one child, its value, so its name is appended once;
                    // for objects and arrays the path is handed down unchanged.
                    if (token.Type == JTokenType.Property)
                    {
                        if (parentLocation == "")
                            parentLocation = ((JProperty)token).Name;
                        else
                            parentLocation = parentLocation + '.' + ((JProperty)token).Name;

                    }
                    // Recursion depth follows the nesting depth of the JSON.
                    ParseJson(child, nodes, parentLocation);
                }
                return true;
            }

            // Leaves land here: plain values, and also empty objects or arrays, which are stored
            // as their text such as {} or [].
            if (nodes.ContainsKey(parentLocation))
            {
                // A repeated path appends with a | separator rather than replacing, so no value is
                // lost but the pieces share one string.
                nodes[parentLocation] += "|" + token.ToString();
            }
            else
            {
                nodes.Add(parentLocation, token.ToString());
            }

            return false;
        }
        /// <summary>
        /// Extract the valid string by regex
        /// </summary>
        /// <param name="input">Input string,generally is a string json has extracted from */meta file</param>
        /// <param name="first">start string</param>
        /// <param name="last">End string</param>
        /// <returns>A string</returns>
        private string extractRegexData(string input, string first, string last)
        {
            // Worked example with first TEXTSTART and last ENDOFF: on x
            // :TEXTSTART5:helloENDOFF:din the split gives x and 5:helloENDOFF:din, results becomes
            // :TEXTSTART5:helloENDOFF:din, first becomes TEXTSTART5, the pattern
            // TEXTSTART5:(.*)ENDOFF: matches TEXTSTART5:helloENDOFF:, and stripping TEXTSTART5:
            // and ENDOFF: leaves hello.
            string outResults = "";
            string previous = "";
            if (!string.IsNullOrEmpty(input))
            {

                string stringBoder = ":" + first;
                string results = input;
                // Splitting on the colon-prefixed marker drops everything before the first marker;
                // only inputs with one or two markers are rebuilt below.
                string[] resultsSpArray = results.Split(new string[] { stringBoder }, StringSplitOptions.None);
                results = stringBoder;
                // One marker: results is the marker followed by the text after it.
                if (resultsSpArray.Count() == 2)
                {
                    results += resultsSpArray[1];
                }
                // Two markers: both parts are kept with the marker between them; with three or
                // more markers results stays the bare marker and nothing matches.
                if (resultsSpArray.Count() == 3)
                {
                    results += resultsSpArray[1];
                    results += stringBoder;
                    results += resultsSpArray[2];
                }
                string[] arr = results.Split(new string[] { ":" }, StringSplitOptions.None);
                if (resultsSpArray.Count() > 1)
                {
                    // first becomes the text from the marker up to the next colon, so characters
                    // written right after the marker, such as a length, become part of the
                    // pattern.
                    first = arr[1];
                }
                // (.*) is greedy and . does not match line breaks, which is why callers replace
                // newlines with ---NEWLINE--- first; the match runs to the last end marker on the
                // line.
                string regexString = first + ":" + "(.*)" + last;
                if (!string.IsNullOrEmpty(regexString))
                {
                    // first and last go into the pattern unescaped; the markers callers pass here
                    // contain only letters, digits and a colon.
                    MatchCollection matches = Regex.Matches(results, regexString);
                    try
                    {
                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                outResults += match.Value;
                            }
                        }

                    }
                    catch
                    {

                    }
                }

            }
            // previous starts empty, so this is first followed by a colon, the prefix every match
            // begins with.
            previous = first + previous + ":";
            //remove anything out of json object
            if (!string.IsNullOrEmpty(outResults) && outResults.Length > previous.Length)
            {
                // Removes that prefix and the end marker from the joined matches; a result no
                // longer than the prefix is returned as found.
                outResults = outResults.Substring(previous.Length, outResults.Length - previous.Length - (last.Length));
            }
            return outResults;
        }
        /// <summary>
        /// Cut a split metadata value, which ends with the length of the key after it, to the length its own key element ends with
        /// </summary>
        /// <param name="value">Value element</param>
        /// <param name="keyElement">Key element before it</param>
        /// <returns>At most all but the value's last character</returns>
        private string CutToKeyLength(string value, string keyElement)
        {
            // Example: keyElement homePostalCode5 and value 1234510 give min(7 - 1, 5) = 5, so
            // 12345 is returned. A keyElement without trailing digits makes int.Parse throw
            // FormatException, and an empty value makes Substring throw.
            return value.Substring(0, Math.Min(value.Length - 1, int.Parse(Regex.Match(keyElement, "[0-9]+$").Value)));
        }
        /// <summary>
        /// Reads a JSON file, flattens it with ParseJson and returns a MetaParentNode: Node holds
        /// every flattened path, Metadata holds the fields the converters use. Top-level sender,
        /// date, type, subject and Path are copied as is; the metadata string is split on colons
        /// and scanned for field names, each taking its value from a neighbouring piece. Exceptions
        /// from reading or JSON parsing reach the caller.
        /// </summary>
        public MetaParentNode LoadZimbraMetaData(string filepath)
        {
            MetaParentNode mrp = null;
            using (StreamReader sr = new StreamReader(filepath))
            {
                // JObject.Load requires an object at the root; an array or plain value throws.
                JObject jObject = JObject.Load(new JsonTextReader(sr));
                Dictionary<string, string> nodes = new Dictionary<string, string>();

                // An empty starting path makes top-level property names the keys, without a
                // leading dot, e.g. sender or metadata.
                ParseJson(jObject, nodes, "");
                mrp = new MetaParentNode();
                List<MetaRootNode> nodeList = new List<MetaRootNode>();
                List<MetaRootNode> metadataList = new List<MetaRootNode>();
                foreach (string node in nodes.Keys)
                {
                    MetaRootNode mtemp = new MetaRootNode();
                    mtemp.key = node;
                    mtemp.value = nodes[node];
                    nodeList.Add(mtemp);
                    // The metadata value is one string, or several joined with | when that path
                    // repeated.
                    if (node == "metadata")
                    {
                        string strTemp = nodes[node];
                        // Per the summary on CutToKeyLength, a value piece ends with the length of
                        // the key after it; for example homePostalCode5:1234510:homeStreet would
                        // split into homePostalCode5, 1234510 and homeStreet, so a field's value
                        // sits in the piece after its name.
                        string[] strList = strTemp.Split(':');
                        int indexTemp = 0;
                        // The foreach reads strList by position, so a value that a block below
                        // rewrites into a later slot is what el holds when the loop reaches it.
                        foreach (var el in strList)
                        {
                            MetaRootNode xTemp = new MetaRootNode();
                            string tempCompareValue = el;
                            // Digits are stripped only for the exact tests et, st, frag, l and
                            // status, e.g. st8 compares as st.
                            tempCompareValue = Regex.Replace(tempCompareValue, "[0-9]", "");
                            if (!string.IsNullOrEmpty(el))
                            {
                                // strList[indexTemp] loses its last character before the tests, so
                                // the Contains tests see homeCity for a piece homeCity8; el itself
                                // is unchanged and is what CutToKeyLength reads the trailing
                                // digits from.
                                strList[indexTemp] = el.Substring(0, el.Length - 1);
                                if (el.Length > 4)
                                {
                                    // A piece starting with TZID= adds a TimeZone entry holding
                                    // everything after the five-character prefix, taken from el so
                                    // its last character is kept.
                                    if (el.Substring(0, 5) == "TZID=")//Time zone
                                    {
                                        xTemp.key = "TimeZone";
                                        xTemp.value = el.Substring(5, el.Length - 5);
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // et and st take their value two pieces ahead, dropping its last
                                // character.
                                if (tempCompareValue == "et") //end time
                                {
                                    int tempIndex = indexTemp + 2;
                                    if (tempIndex < strList.Count())
                                    {
                                        string strt_date = strList[tempIndex];
                                        strt_date = strt_date.Substring(0, strt_date.Length - 1);
                                        xTemp.key = "enddate";
                                        xTemp.value = strt_date;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (tempCompareValue == "st") // start time
                                {
                                    int tempIndex = indexTemp + 2;
                                    if (tempIndex < strList.Count())
                                    {
                                        string start_date = strList[tempIndex];
                                        start_date = start_date.Substring(0, start_date.Length - 1);
                                        xTemp.key = "startdate";
                                        xTemp.value = start_date;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // Contains also matches descH pieces.
                                if (strList[indexTemp].Contains("desc"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string htmlDes = strList[tempIndex];
                                        xTemp.key = "desc";
                                        // Instead of the single piece, the whole metadata string
                                        // is searched, so a description that itself contains
                                        // colons stays whole; newlines are masked because the
                                        // regex cannot cross them.
                                        string temp = strTemp;
                                        temp = temp.Replace("\n", "---NEWLINE---");
                                        temp = temp.Replace("4:din", ":din");
                                        // ENDOFF is placed before each :din so the description
                                        // match stops there.
                                        temp = temp.Replace(":din", "ENDOFF:din");
                                        // :descH is replaced before :desc so the HTML marker does
                                        // not become TEXTSTART followed by H.
                                        temp = temp.Replace(":descH", " :HTMLSTART:");
                                        temp = temp.Replace(":desc", " :TEXTSTART");
                                        // Yields the text between the TEXTSTART marker, with any
                                        // characters up to its next colon, and the last ENDOFF:;
                                        // when that is empty, the next piece is used as the
                                        // description instead.
                                        temp = extractRegexData(temp, "TEXTSTART", "ENDOFF:");
                                        if (!string.IsNullOrEmpty(temp))
                                        {
                                            temp = temp.Replace("---NEWLINE---", "\n");
                                            temp = temp.Replace("ENDOFF:", "");
                                        }
                                        else
                                        {
                                            temp = strList[tempIndex];
                                        }
                                        xTemp.value = temp;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // HTML description: same whole-string approach, ending at the
                                // closing HTML tag.
                                if (strList[indexTemp].Contains("descH"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string htmlDes = strList[tempIndex];
                                        xTemp.key = "descH";
                                        string temp = strTemp;
                                        temp = temp.Replace("\n", "---NEWLINE---");
                                        // After this replace and the next, :descH reads ENDOFF
                                        // :HTMLSTART, so the text just before the HTML marker is
                                        // closed off too.
                                        temp = temp.Replace(":descH", "ENDOFF:descH");
                                        temp = temp.Replace(":descH", " :HTMLSTART");
                                        // The lower-case closing html tag is upper-cased first so
                                        // one replace can add ENDOFF after either spelling.
                                        temp = temp.Replace("</html>", "</HTML>");
                                        temp = temp.Replace("</HTML>", "</HTML>ENDOFF");
                                        temp = extractRegexData(temp, "HTMLSTART", "ENDOFF");
                                        if (!string.IsNullOrEmpty(temp))
                                        {
                                            temp = temp.Replace("---NEWLINE---", "\n");
                                            temp = temp.Replace("ENDOFF:", "");
                                        }
                                        else
                                        {
                                            temp = strList[tempIndex];
                                        }
                                        xTemp.value = temp;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // frag, l (location) and status each take the next piece without
                                // its last character.
                                if (tempCompareValue == "frag")
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string frag = strList[tempIndex];
                                        frag = frag.Substring(0, frag.Length - 1);
                                        xTemp.key = "frag";
                                        xTemp.value = frag;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (tempCompareValue == "l")
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string loc = strList[tempIndex];
                                        loc = loc.Substring(0, loc.Length - 1);
                                        xTemp.key = "location";
                                        xTemp.value = loc;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (tempCompareValue == "status")
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string status = strList[tempIndex];
                                        status = status.Substring(0, status.Length - 1);
                                        xTemp.key = "status";
                                        xTemp.value = status;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // Contains is used here, so any piece holding the text company
                                // triggers it, not only an exact name.
                                if (strList[indexTemp].Contains("company"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string comp_name = strList[tempIndex];
                                        comp_name = comp_name.Substring(0, comp_name.Length - 1);
                                        xTemp.key = "company";
                                        xTemp.value = comp_name;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // The next piece is kept whole, trailing digits included; the
                                // converters later keep only the date part.
                                if (strList[indexTemp].Contains("birthday"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string birthday = strList[tempIndex];
                                        strList[tempIndex] = birthday;
                                        xTemp.key = "birthday";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("firstName"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string firstName = strList[tempIndex];
                                        // [0-9]+$ removes only trailing digits, e.g. abc3 gives
                                        // abc; the cleaned text is written back into strList, so
                                        // the loop later sees it without those digits.
                                        strList[tempIndex] = Regex.Replace(firstName, "[0-9]+$", "");
                                        xTemp.key = "firstName";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("homeCity"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homeCity = strList[tempIndex];
                                        strList[tempIndex] = Regex.Replace(homeCity, "[0-9]+$", "");
                                        xTemp.key = "homeCity";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("homeCountry"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homeCountry = strList[tempIndex];
                                        strList[tempIndex] = Regex.Replace(homeCountry, "[0-9]+$", "");
                                        xTemp.key = "homeCountry";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("homePostalCode"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homePostalCode = strList[tempIndex];
                                        // Postal codes and streets can end in digits of their own,
                                        // so instead of stripping trailing digits the value is cut
                                        // to the length carried by the key piece el.
                                        strList[tempIndex] = CutToKeyLength(homePostalCode, el);
                                        xTemp.key = "homePostalCode";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("homeState"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homeState = strList[tempIndex];
                                        strList[tempIndex] = Regex.Replace(homeState, "[0-9]+$", "");
                                        xTemp.key = "homeState";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("homeStreet"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homeStreet = strList[tempIndex];
                                        strList[tempIndex] = CutToKeyLength(homeStreet, el);
                                        xTemp.key = "homeStreet";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // homeURL and jobTitle keep their trailing digits here; the
                                // converters remove every digit from them afterwards.
                                if (strList[indexTemp].Contains("homeURL"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string homeURL = strList[tempIndex];
                                        xTemp.key = "homeURL";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("jobTitle"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string jobTitle = strList[tempIndex];
                                        xTemp.key = "jobTitle";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);
                                    }
                                }

                                // Middle and last names drop trailing digits in the stored value
                                // but, unlike first name and the home city, country and state,
                                // leave strList unchanged.
                                if (strList[indexTemp].Contains("middleName"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string middleName = strList[tempIndex];
                                        xTemp.key = "middleName";
                                        xTemp.value = Regex.Replace(strList[tempIndex], "[0-9]+$", "");
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("lastName"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string lastName = strList[tempIndex];
                                        xTemp.key = "lastName";
                                        xTemp.value = Regex.Replace(strList[tempIndex], "[0-9]+$", "");
                                        metadataList.Add(xTemp);
                                    }
                                }
                                if (strList[indexTemp].Contains("mobilePhone"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string mobilePhone = strList[tempIndex];
                                        xTemp.key = "mobilePhone";
                                        // Mobile phone is cut by the key length like the postal
                                        // codes, since a phone number ends in digits of its own.
                                        xTemp.value = CutToKeyLength(strList[tempIndex], el);
                                        metadataList.Add(xTemp);
                                    }
                                }
                                // notesHtml is taken from the whole string like the descriptions:
                                // newlines masked, the closing HTML tag followed by ENDOFF, and
                                // the text between the notesHtml marker and ENDOFF extracted.
                                if (strList[indexTemp].Contains("notesHtml"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string notesHtml = strList[tempIndex];
                                        xTemp.key = "notesHtml";

                                        string temp = strTemp;
                                        temp = temp.Replace("\n", "---NEWLINE---");
                                        temp = temp.Replace("</html>", "</HTML>");
                                        temp = temp.Replace("</HTML>", "</HTML>ENDOFF");
                                        temp = extractRegexData(temp, "notesHtml", "ENDOFF");
                                        if (!string.IsNullOrEmpty(temp))
                                        {
                                            temp = temp.Replace("---NEWLINE---", "\n");
                                            temp = temp.Replace("ENDOFF", "");
                                        }
                                        else
                                        {
                                            temp = strList[tempIndex];
                                        }
                                        xTemp.value = temp;
                                        metadataList.Add(xTemp);
                                    }
                                }
                                else
                                {
                                    // Plain notes are only tried when the piece does not contain
                                    // notesHtml, because a Contains test for notes would match
                                    // both.
                                    if (strList[indexTemp].Contains("notes"))
                                    {
                                        int tempIndex = indexTemp + 1;
                                        if (tempIndex < strList.Count())
                                        {
                                            string notesHtml = strList[tempIndex];
                                            xTemp.key = "notes";

                                            string temp = strTemp;
                                            temp = temp.Replace("\n", "---NEWLINE---");
                                            temp = temp.Replace("9:notesHtml", "ENDOFF:notesHtml");
                                            temp = extractRegexData(temp, "notes", "ENDOFF:");
                                            if (!string.IsNullOrEmpty(temp))
                                            {
                                                temp = temp.Replace("---NEWLINE---", "\n");
                                                temp = temp.Replace("ENDOFF:", "");
                                            }
                                            else
                                            {
                                                temp = strList[tempIndex];
                                            }
                                            xTemp.value = temp;
                                            metadataList.Add(xTemp);
                                        }
                                    }
                                }
                                // Other and work city, country and state keep trailing digits
                                // here; the converters strip every digit from them later.
                                if (strList[indexTemp].Contains("otherCity"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string otherCity = strList[tempIndex];
                                        xTemp.key = "otherCity";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("otherCountry"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string otherCountry = strList[tempIndex];
                                        xTemp.key = "otherCountry";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("otherPostalCode"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string otherPostalCode = strList[tempIndex];
                                        xTemp.key = "otherPostalCode";
                                        // Other and work postal codes and streets use the
                                        // key-length cut like the home ones.
                                        xTemp.value = CutToKeyLength(strList[tempIndex], el);
                                        metadataList.Add(xTemp);

                                    }
                                }

                                if (strList[indexTemp].Contains("otherState"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string otherState = strList[tempIndex];
                                        xTemp.key = "otherState";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("otherStreet"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string otherStreet = strList[tempIndex];
                                        xTemp.key = "otherStreet";
                                        xTemp.value = CutToKeyLength(strList[tempIndex], el);
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("workCity"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string workCity = strList[tempIndex];
                                        xTemp.key = "workCity";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("workCountry"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string workCountry = strList[tempIndex];
                                        xTemp.key = "workCountry";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("workPostalCode"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string workPostalCode = strList[tempIndex];
                                        xTemp.key = "workPostalCode";
                                        xTemp.value = CutToKeyLength(strList[tempIndex], el);
                                        metadataList.Add(xTemp);

                                    }
                                }

                                if (strList[indexTemp].Contains("workState"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string workState = strList[tempIndex];
                                        xTemp.key = "workState";
                                        xTemp.value = strList[tempIndex];
                                        metadataList.Add(xTemp);

                                    }
                                }
                                if (strList[indexTemp].Contains("workStreet"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string workStreet = strList[tempIndex];
                                        xTemp.key = "workStreet";
                                        xTemp.value = CutToKeyLength(strList[tempIndex], el);
                                        metadataList.Add(xTemp);

                                    }
                                }

                                // Contains matches any piece with the text email in it; trailing
                                // digits are removed from the value.
                                if (strList[indexTemp].Contains("email"))
                                {
                                    int tempIndex = indexTemp + 1;
                                    if (tempIndex < strList.Count())
                                    {
                                        string email = strList[tempIndex];
                                        xTemp.key = "email";
                                        xTemp.value = strList[tempIndex];

                                        xTemp.value = Regex.Replace(xTemp.value, "[0-9]+$", "");
                                        metadataList.Add(xTemp);

                                    }
                                }
                            }
                            // Advances for every piece, empty ones included, so indexTemp always
                            // equals the position of el.
                            indexTemp++;
                        }
                    }
                    else if (node == "sender")
                    {
                        // Top-level sender, date, type, subject and Path are copied with their
                        // flattened value; a repeated key arrives as several values joined with |.
                        MetaRootNode xTemp = new MetaRootNode();
                        xTemp.key = "sender";
                        xTemp.value = nodes[node];
                        metadataList.Add(xTemp);
                    }
                    else if (node == "date")
                    {
                        MetaRootNode xTemp = new MetaRootNode();
                        xTemp.key = "date";
                        xTemp.value = nodes[node];
                        metadataList.Add(xTemp);
                    }
                    else if (node == "type")
                    {
                        MetaRootNode xTemp = new MetaRootNode();
                        xTemp.key = "type";
                        xTemp.value = nodes[node];
                        metadataList.Add(xTemp);
                    }
                    else if (node == "subject")
                    {
                        MetaRootNode xTemp = new MetaRootNode();
                        xTemp.key = "subject";
                        xTemp.value = nodes[node];
                        metadataList.Add(xTemp);
                    }
                    else if (node == "Path")
                    {
                        MetaRootNode xTemp = new MetaRootNode();
                        xTemp.key = "Path";
                        xTemp.value = nodes[node];
                        metadataList.Add(xTemp);
                    }
                }
                // Node keeps every flattened path, including those not copied to Metadata.
                mrp.Node = nodeList;
                mrp.Metadata = metadataList;
            }
            return mrp;
        }
        /// <summary>
        /// Reads the OLM item XML already extracted to tempPath\FileName, writes it back cleaned by
        /// RemoveUnSignedChar, then loads and parses it with ParseOLMFile. A null name, a missing
        /// file, or any read or parse failure gives an empty OLMMessageInfo.
        /// </summary>
        public OLMMessageInfo ExtractOLMMessageNew(string FileName)
        {
            OLMMessageInfo TempMessage = new OLMMessageInfo();
            if (FileName != null)
            { 
                try
                {
                    string raw = "";
                    String temppath = tempPath + "\\" + FileName;
                    if (File.Exists(temppath))
                    {
                        // StreamReader picks the encoding from a byte order mark and otherwise
                        // reads UTF-8.
                        System.IO.StreamReader tempstring = new System.IO.StreamReader(temppath);
                        raw = tempstring.ReadToEnd();
                        raw = RemoveUnSignedChar(raw);
                        tempstring.Close();
                        // The cleaned text overwrites the extracted file. Running this twice
                        // changes nothing further: none of the placeholders contains an ampersand
                        // or the adv tag text, so a second pass finds nothing to replace.
                        System.IO.File.WriteAllText(temppath, raw);
                        // XmlReader reads the rewritten file from disk, so the cleaned version is
                        // what gets parsed.
                        XmlReader reader = XmlReader.Create(temppath);
                        XDocument document = XDocument.Load(reader);
                        TempMessage = ParseOLMFile(document.Root);
                        reader.Close();
                    }
                   
                }
                catch (Exception)
                {
                }
            }
            return TempMessage;
        }
        /// <summary>
        /// Same as ExtractOLMMessageNew but takes the archive entry and reads tempPath plus
        /// entry.FileName; without an existence check, a missing file throws inside the try and
        /// yields an empty result.
        /// </summary>
        public OLMMessageInfo ExtractOLMMessage(SevenZip.ArchiveFileInfo entry)
        {
            OLMMessageInfo TempMessage = new OLMMessageInfo();
            try
            {
                string raw = "";
                String temppath = tempPath + "\\" + entry.FileName;
                System.IO.StreamReader tempstring = new System.IO.StreamReader(temppath);
                raw = tempstring.ReadToEnd();
                raw = RemoveUnSignedChar(raw);
                tempstring.Close();
                System.IO.File.WriteAllText(temppath, raw);
                XmlReader reader = XmlReader.Create(temppath);
                XDocument document = XDocument.Load(reader);
                TempMessage = ParseOLMFile(document.Root);
                reader.Close();
            }
            catch (Exception)
            {

            }
            return TempMessage;

        }
        /// <summary>
        /// Dispatches each child of the root by name: an email child fills MessageInfo, while
        /// contact, appointment, task and note children are each added to their own list.
        /// messagetype ends as the last recognized child's kind. The four lists are always set,
        /// possibly empty; MessageInfo is only set when an email child has child elements.
        /// </summary>
        public OLMMessageInfo ParseOLMFile(XElement node)
        {
            OLMMessageInfo result = new OLMMessageInfo();
            List<ContactInfoData> contactList = new List<ContactInfoData>();
            List<AppointmentInfoData> appointmentList = new List<AppointmentInfoData>();
            List<TaskInfoData> taskList = new List<TaskInfoData>();
            List<NoteInfoData> noteList = new List<NoteInfoData>();
            foreach (XElement el in node.Elements())
            {
                string columnname = el.Name.ToString();

                switch (columnname)
                {
                    case "email":
                        // messagetype is set even for an empty element, so a childless email still
                        // marks the result as email while MessageInfo stays unset.
                        result.messagetype = "email";
                        if (el.HasElements)
                        {
                            // A second email child replaces the first.
                            result.MessageInfo = ParseEmailData(el);
                        }
                        break;
                    case "contact":
                        result.messagetype = "contact";
                        if (el.HasElements)
                        {
                            // Contacts, appointments, tasks and notes accumulate, so one file can
                            // yield several of each.
                            contactList.Add(ParseContactData(el));
                        }
                        break;
                    case "appointment":
                        result.messagetype = "appointment";
                        if (el.HasElements)
                        {
                            appointmentList.Add(ParseAppointmentData(el));
                        }
                        break;
                    case "task":
                        result.messagetype = "task";
                        if (el.HasElements)
                        {
                            taskList.Add(ParseTaskData(el));
                        }
                        break;
                    case "note":
                        result.messagetype = "note";
                        if (el.HasElements)
                        {
                            noteList.Add(ParseNoteData(el));
                        }
                        break;
                    default:
                        // Other element names write a fixed line to the console and are otherwise
                        // ignored.
                        Console.WriteLine("TURNIP");
                        break;
                }
                if (el.HasElements)
                {
                }
            }

            // The lists are attached after the loop, so they are present even when empty.
            result.ContactInfo = contactList;
            result.appointmentList = appointmentList;
            result.taskList = taskList;
            result.noteList = noteList;
            return result;
        }
    }
}
