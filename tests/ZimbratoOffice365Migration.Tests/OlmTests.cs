/*
 * xUnit tests that build small .olm archives through TestArchive, extract them as Program does,
 * and check how OLMFileReader turns each kind of item into MAPI objects. Each test writes one item
 * XML at ItemName, plus any extra files given as path and content pairs, reads it back through
 * Read and calls the matching Create method. The expected values show the mapping rules: XML
 * entities come back decoded, date text becomes DateTime, empty elements become null, and an
 * attachment is kept only when its file exists inside tempPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Xunit;

namespace ZimbratoOffice365Migration.Tests
{
    public class OlmTests
    {
        /// <summary>
        /// Every test archive holds its item at this path, so Read and ExtractOLMMessageNew can
        /// both find it by name.
        /// </summary>
        private const string ItemName = "Local/Items/item.xml";

        // Makes an .olm of the item and the other files, extracts it into tempPath as the start does and reads the item.
        private static OLMMessageInfo Read(TestArchive archive)
        {
            archive.ExtractAll();
            return archive.Reader.ExtractOLMMessage(archive.Entry(ItemName));
        }

        /// <summary>
        /// otherFiles is read in pairs, path then content, so Olm(xml, "Local/Files/1", "attached")
        /// adds one file. An odd count throws IndexOutOfRangeException on the last path, and a path
        /// that repeats or equals ItemName throws in Dictionary.Add.
        /// </summary>
        private static TestArchive Olm(string xml, params string[] otherFiles)
        {
            Dictionary<string, string> files = new Dictionary<string, string> { { ItemName, xml } };
            for (int i = 0; i < otherFiles.Length; i += 2)
            {
                files.Add(otherFiles[i], otherFiles[i + 1]);
            }
            return new TestArchive(".olm", files);
        }

        /// <summary>
        /// Builds one element wrapping an emailAddress with address and name attributes. The values
        /// go in unescaped, so they must not contain quotes or angle brackets.
        /// </summary>
        private static string Address(string element, string address, string name)
        {
            return "<" + element + "><emailAddress OPFContactEmailAddressAddress=\"" + address + "\" OPFContactEmailAddressName=\"" + name + "\"/></" + element + ">";
        }

        [Fact]
        public void ContactFromArchiveHasNameAndDefaultAddress()
        {
            // The default address sits in a contactEmailAddress element, not the emailAddress
            // element that Address builds, and is still expected in Email1.
            string xml = "<contacts><contact><OPFContactCopyDisplayName>Ann Lee</OPFContactCopyDisplayName>"
                + "<OPFContactCopyDefaultEmailAddress><contactEmailAddress OPFContactEmailAddressAddress=\"ann@example.org\" OPFContactEmailAddressName=\"Ann\"/></OPFContactCopyDefaultEmailAddress>"
                + "</contact></contacts>";
            using (TestArchive archive = Olm(xml))
            {
                OLMMessageInfo message = Read(archive);
                // Index 0 relies on ContactInfo keeping contacts in document order.
                MapiContact contact = archive.Reader.CreateMapiContact(message.ContactInfo[0]);

                Assert.Equal("contact", message.messagetype);
                Assert.Equal("Ann Lee", contact.NameInfo.DisplayName);
                Assert.Equal("ann@example.org", contact.ElectronicAddresses.Email1.EmailAddress);
                Assert.Equal("Ann", contact.ElectronicAddresses.Email1.DisplayName);
            }
        }

        [Fact]
        public void EmailKeepsAddressesSubjectTimeBodyAndAttachments()
        {
            // Entities such as &amp; are escaped in the XML and expected decoded in the result;
            // the HTML body is escaped markup that should come back as <b>Cats</b>.
            string xml = "<emails><email><OPFMessageCopySubject>Tom &amp; Jerry</OPFMessageCopySubject>"
                + "<OPFMessageCopyBody>Cats &amp; mice</OPFMessageCopyBody>"
                + "<OPFMessageCopyHTMLBody>&lt;b&gt;Cats&lt;/b&gt;</OPFMessageCopyHTMLBody>"
                + "<OPFMessageCopyReceivedTime>2024-01-05T10:20:30</OPFMessageCopyReceivedTime>"
                + Address("OPFMessageCopyFromAddresses", "ann@example.org", "Ann")
                + Address("OPFMessageCopyToAddresses", "bob@example.org", "Bob")
                + Address("OPFMessageCopyCCAddresses", "cy@example.org", "Cy")
                + "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"notes.txt\" OPFAttachmentURL=\"Local/Files/1\"/></OPFMessageCopyAttachmentList>"
                + "</email></emails>";
            // Adds the attachment's file at the path its OPFAttachmentURL names, with the content
            // "attached".
            using (TestArchive archive = Olm(xml, "Local/Files/1", "attached"))
            {
                OLMMessageInfo message = Read(archive);
                MapiMessage text = archive.Reader.CreateMapiMessage(message);
                // The same parsed message is converted twice, before and after HasHTML is set to
                // "1", to show that BodyHtml depends on that flag alone.
                message.MessageInfo.HasHTML = "1";
                MapiMessage html = archive.Reader.CreateMapiMessage(message);

                Assert.Equal("email", message.messagetype);
                Assert.Equal("IPM.Note", text.MessageClass);
                Assert.Equal("Tom & Jerry", text.Subject);
                Assert.Equal("Ann", text.SenderName);
                Assert.Equal("ann@example.org", text.SenderEmailAddress);
                // Recipients keep XML order, To before CC; the From address is not among them.
                Assert.Equal(new[] { "bob@example.org/MAPI_TO", "cy@example.org/MAPI_CC" }, text.Recipients.Select(r => r.EmailAddress + "/" + r.RecipientType));
                // The time has no zone and is expected back with the same clock values.
                Assert.Equal(new DateTime(2024, 1, 5, 10, 20, 30), text.DeliveryTime);
                // Trim allows for whitespace around the plain body.
                Assert.Equal("Cats & mice", text.Body.Trim());
                Assert.Null(text.BodyHtml);
                Assert.Equal("<b>Cats</b>", html.BodyHtml);
                Assert.Equal("notes.txt", text.Attachments.Single().Name);
                Assert.Equal("attached", System.Text.Encoding.UTF8.GetString(text.Attachments.Single().Content));
            }
        }

        [Fact]
        public void AttachmentsOutsideTempPathOrMissingAreLeftOut()
        {
            // Three attachments: one whose file was never added, one whose URL starts with ..\ to
            // step out of tempPath, and one that exists. Only the last should be kept.
            string xml = "<emails><email><OPFMessageCopySubject>Files</OPFMessageCopySubject><OPFMessageCopyAttachmentList>"
                + "<messageAttachment OPFAttachmentName=\"gone.txt\" OPFAttachmentURL=\"Local/Files/gone\"/>"
                + "<messageAttachment OPFAttachmentName=\"outside.txt\" OPFAttachmentURL=\"..\\outside.txt\"/>"
                + "<messageAttachment OPFAttachmentName=\"kept.txt\" OPFAttachmentURL=\"Local/Files/1\"/>"
                + "</OPFMessageCopyAttachmentList></email></emails>";
            using (TestArchive archive = Olm(xml, "Local/Files/1", "kept"))
            {
                // Places a real file in archive.Folder, where the test expects the ..\ URL to
                // point. The outside attachment is then left out for leaving tempPath, not for
                // being missing.
                File.WriteAllText(Path.Combine(archive.Folder, "outside.txt"), "secret");
                MapiMessage message = archive.Reader.CreateMapiMessage(Read(archive));

                Assert.Equal("Files", message.Subject);
                Assert.Equal(new[] { "kept.txt" }, message.Attachments.Select(a => a.Name));
            }
        }

        [Fact]
        public void ContactFillsItsFieldsAndEmptyElementsStayUnset()
        {
            // An empty MiddleName element is expected to give null rather than an empty string,
            // and the default address and the two lists fill Email1 to Email3 in order.
            string xml = "<contacts><contact>"
                + "<OPFContactCopyFirstName>Ann</OPFContactCopyFirstName><OPFContactCopyLastName>Lee</OPFContactCopyLastName><OPFContactCopyMiddleName></OPFContactCopyMiddleName>"
                + Address("OPFContactCopyDefaultEmailAddress", "ann@example.org", "Ann")
                + Address("OPFContactCopyEmailAddressList1", "ann@work.example", "Work")
                + Address("OPFContactCopyEmailAddressList2", "ann@home.example", "Home")
                + "<OPFContactCopyCellPhone>555-1</OPFContactCopyCellPhone><OPFContactCopyHomePhone>555-2</OPFContactCopyHomePhone><OPFContactCopyBusinessPhone>555-3</OPFContactCopyBusinessPhone>"
                + "<OPFContactCopyHomeCity>Lyon</OPFContactCopyHomeCity><OPFContactCopyHomeStreetAddress>1 Rue</OPFContactCopyHomeStreetAddress>"
                + "<OPFContactCopyBusinessCity>Paris</OPFContactCopyBusinessCity><OPFContactCopyBusinessZip>75001</OPFContactCopyBusinessZip>"
                + "<OPFContactCopyOtherCity>Nice</OPFContactCopyOtherCity><OPFContactCopyOtherCountry>France</OPFContactCopyOtherCountry>"
                + "<OPFContactCopyBusinessCompany>Acme</OPFContactCopyBusinessCompany><OPFContactCopyBusinessTitle>Engineer</OPFContactCopyBusinessTitle>"
                + "<OPFContactCopyBirthday>1980-02-03T00:00:00</OPFContactCopyBirthday><OPFContactCopyNotesPlain>Met in Lyon</OPFContactCopyNotesPlain>"
                + "</contact></contacts>";
            using (TestArchive archive = Olm(xml))
            {
                MapiContact contact = archive.Reader.CreateMapiContact(Read(archive).ContactInfo.Single());

                Assert.Equal("Ann", contact.NameInfo.GivenName);
                Assert.Equal("Lee", contact.NameInfo.Surname);
                Assert.Null(contact.NameInfo.MiddleName);
                Assert.Equal("ann@example.org", contact.ElectronicAddresses.Email1.EmailAddress);
                Assert.Equal("ann@work.example", contact.ElectronicAddresses.Email2.EmailAddress);
                Assert.Equal("Home", contact.ElectronicAddresses.Email3.DisplayName);
                Assert.Equal("555-1", contact.Telephones.MobileTelephoneNumber);
                Assert.Equal("555-2", contact.Telephones.HomeTelephoneNumber);
                Assert.Equal("555-3", contact.Telephones.BusinessTelephoneNumber);
                Assert.Equal("Lyon", contact.PhysicalAddresses.HomeAddress.City);
                Assert.Equal("1 Rue", contact.PhysicalAddresses.HomeAddress.Street);
                Assert.Equal("Paris", contact.PhysicalAddresses.WorkAddress.City);
                Assert.Equal("75001", contact.PhysicalAddresses.WorkAddress.PostalCode);
                Assert.Equal("Nice", contact.PhysicalAddresses.OtherAddress.City);
                Assert.Equal("France", contact.PhysicalAddresses.OtherAddress.Country);
                Assert.Equal("Acme", contact.ProfessionalInfo.CompanyName);
                Assert.Equal("Engineer", contact.ProfessionalInfo.Title);
                // Birthday text with a midnight time is expected as that date, and NotesPlain
                // becomes the contact body.
                Assert.Equal(new DateTime(1980, 2, 3), contact.Events.Birthday);
                Assert.Equal("Met in Lyon", contact.Body);
            }
        }

        [Fact]
        public void AppointmentKeepsSubjectTimesLocationAndReminder()
        {
            // ReminderDelta arrives as the text 15 and HasReminder as 1; both are expected as
            // typed values, an int and a bool.
            string xml = "<appointments><appointment><OPFCalendarEventCopySummary>Review &amp; plan</OPFCalendarEventCopySummary>"
                + "<OPFCalendarEventCopyStartTime>2024-03-01T09:00:00</OPFCalendarEventCopyStartTime><OPFCalendarEventCopyEndTime>2024-03-01T10:30:00</OPFCalendarEventCopyEndTime>"
                + "<OPFCalendarEventCopyLocation>Room 4</OPFCalendarEventCopyLocation><OPFCalendarEventCopyReminderDelta>15</OPFCalendarEventCopyReminderDelta>"
                + "<OPFCalendarEventGetHasReminder>1</OPFCalendarEventGetHasReminder></appointment></appointments>";
            using (TestArchive archive = Olm(xml))
            {
                OLMMessageInfo message = Read(archive);
                MapiCalendar appointment = archive.Reader.CreateMapiAppointment(message.appointmentList.Single());

                Assert.Equal("appointment", message.messagetype);
                Assert.Equal("Review & plan", appointment.Subject);
                Assert.Equal(new DateTime(2024, 3, 1, 9, 0, 0), appointment.StartDate);
                Assert.Equal(new DateTime(2024, 3, 1, 10, 30, 0), appointment.EndDate);
                Assert.Equal("Room 4", appointment.Location);
                Assert.Equal(15, appointment.ReminderDelta);
                Assert.True(appointment.ReminderSet);
            }
        }

        [Fact]
        public void TaskKeepsNameAsSubjectAndNoteAsBody()
        {
            // No start element is given, so the start date is expected to equal the reminder time.
            string xml = "<tasks><task><OPFTaskCopyName>Call Bob</OPFTaskCopyName><OPFTaskCopyNote>About the plan</OPFTaskCopyNote>"
                + "<OPFTaskCopyNotePlain>About the plan</OPFTaskCopyNotePlain><OPFTaskCopyReminderTime>2024-04-01T08:00:00</OPFTaskCopyReminderTime>"
                + "<OPFTaskCopyDueDateTime>2024-04-02T17:00:00</OPFTaskCopyDueDateTime></task></tasks>";
            using (TestArchive archive = Olm(xml))
            {
                OLMMessageInfo message = Read(archive);
                MapiTask task = archive.Reader.CreateMapiTask(message.taskList.Single());

                Assert.Equal("task", message.messagetype);
                Assert.Equal("Call Bob", task.Subject);
                Assert.Equal("About the plan", task.Body);
                Assert.Equal(new DateTime(2024, 4, 1, 8, 0, 0), task.StartDate);
                Assert.Equal(new DateTime(2024, 4, 1, 8, 0, 0), task.ReminderTime);
                Assert.Equal(new DateTime(2024, 4, 2, 17, 0, 0), task.DueDate);
            }
        }

        [Fact]
        public void NoteKeepsTitleAndText()
        {
            string xml = "<notes><note><OPFNoteCopyTitle>Shopping</OPFNoteCopyTitle><OPFNoteCopyText>Milk &amp; bread</OPFNoteCopyText></note></notes>";
            using (TestArchive archive = Olm(xml))
            {
                OLMMessageInfo message = Read(archive);
                MapiNote note = archive.Reader.CreateMapiNote(message.noteList.Single());

                Assert.Equal("note", message.messagetype);
                Assert.Equal("Shopping", note.Subject);
                Assert.Equal("Milk & bread", note.Body);
            }
        }

        [Fact]
        public void ItemReadByNameEqualsItemReadByEntry()
        {
            // Two notes in one file check that both lookups keep every note in order.
            string xml = "<notes><note><OPFNoteCopyTitle>One</OPFNoteCopyTitle></note><note><OPFNoteCopyTitle>Two</OPFNoteCopyTitle></note></notes>";
            using (TestArchive archive = Olm(xml))
            {
                OLMMessageInfo byEntry = Read(archive);
                // ExtractOLMMessageNew takes an archive path instead of an entry. A path absent
                // from the archive gives an OLMMessageInfo with null fields rather than an
                // exception.
                OLMMessageInfo byName = archive.Reader.ExtractOLMMessageNew(ItemName);
                OLMMessageInfo missing = archive.Reader.ExtractOLMMessageNew("Local/Items/none.xml");

                Assert.Equal(new[] { "One", "Two" }, byEntry.noteList.Select(n => n.OPFNoteCopyTitle));
                Assert.Equal(byEntry.noteList.Select(n => n.OPFNoteCopyTitle), byName.noteList.Select(n => n.OPFNoteCopyTitle));
                Assert.Equal(byEntry.messagetype, byName.messagetype);
                Assert.Null(missing.messagetype);
                Assert.Null(missing.noteList);
            }
        }

        [Fact]
        public void AttachmentByArchivePathIsExtractedOnlyWhenListed()
        {
            // An empty emails root is enough, because WriteOLMAttachment is called directly with
            // the attachment's archive path.
            using (TestArchive archive = Olm("<emails/>", "Local/Files/1", "data"))
            {
                // Only paths in this list may be written, and the archive: prefix is part of what
                // is matched.
                List<OLMFileInfo> listed = new List<OLMFileInfo> { new OLMFileInfo { FullFilePath = "archive:Local/Files/1" } };

                // A second argument missing from the list writes nothing, and the returned path is
                // expected not to exist.
                string none = archive.Reader.WriteOLMAttachment("Local/Files/1", "archive:other", listed);
                Assert.False(File.Exists(none));
                string path = archive.Reader.WriteOLMAttachment("Local/Files/1", "archive:Local/Files/1", listed);

                // The file lands under tempPath at its archive path, with Path.Combine using the
                // platform's separators.
                Assert.Equal(Path.Combine(archive.Reader.tempPath, "Local", "Files", "1"), Path.GetFullPath(path));
                Assert.Equal("data", File.ReadAllText(path));
            }
        }

        [Fact]
        public void EmailAddressToStringShowsNameOrAddressThenAddress()
        {
            // No archive or tempPath is needed to format addresses.
            OLMFileReader reader = new OLMFileReader();
            List<OLMEmailAddress> addresses = new List<OLMEmailAddress>
            {
                new OLMEmailAddress { Name = "Ann", Address = "ann@example.org" },
                new OLMEmailAddress { Address = "bob@example.org" },
                new OLMEmailAddress { Name = "Cy" }
            };

            // Each entry gives Name [Address]. One without a name uses the address in both places,
            // and one without an address is the name alone. Entries are joined by commas with no
            // space.
            Assert.Equal("Ann [ann@example.org],bob@example.org [bob@example.org],Cy", reader.EmailAddressToString(addresses));
            // null gives an empty string, not an exception.
            Assert.Equal("", reader.EmailAddressToString(null));
        }

        [Fact]
        public void RootOfOtherKindsGivesEmptyLists()
        {
            // ParseOLMFile takes an XElement directly. A root of no known kind leaves messagetype
            // null but still creates all four lists, empty, unlike the missing-file case that
            // leaves noteList null.
            OLMMessageInfo message = new OLMFileReader().ParseOLMFile(System.Xml.Linq.XElement.Parse("<items><folder><name>x</name></folder></items>"));

            Assert.Null(message.messagetype);
            Assert.Empty(message.ContactInfo);
            Assert.Empty(message.appointmentList);
            Assert.Empty(message.taskList);
            Assert.Empty(message.noteList);
        }
    }
}
