/*
 * Exercises OLMFileReader's Zimbra path directly rather than through Program.Main. Export archives
 * are built from the Eml constant and from .meta JSON made by Meta; ExtractZimbraFileList writes
 * the file entries under tempPath/MessagePrivew, and ExtractZimbraMessage turns one entry into a
 * MapiMessage, also giving back a tempName. That tempName is then handed to the two readers of
 * files on disk, ExtractZimbraMessage(string, out string) and LoadZimbraMessage, to compare their
 * results. The tests cover messages, contacts, appointments, tasks, sidecar and broken meta files
 * that yield no MessageClass, and the small date and time helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using SevenZip;
using Xunit;

namespace ZimbratoOffice365Migration.Tests
{
    public class ZimbraTests
    {
        /// <summary>
        /// A multipart mail with a plain-text body and one text attachment, "menu.txt", whose
        /// content is "soup". Its Date header is the same instant that FromUnixTime gives for
        /// Meta's date field, as the last test asserts.
        /// </summary>
        public const string Eml = "From: Ann <ann@example.org>\r\nTo: Bob <bob@example.org>\r\nSubject: Lunch\r\n"
            + "Date: Fri, 05 Jan 2024 10:00:00 +0000\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n"
            + "--b1\r\nContent-Type: text/plain\r\n\r\nSee you at noon\r\n"
            + "--b1\r\nContent-Type: text/plain; name=\"menu.txt\"\r\nContent-Disposition: attachment; filename=\"menu.txt\"\r\n\r\nsoup\r\n--b1--\r\n";

        // A Zimbra .meta: top-level fields and the colon-separated metadata string, laid out as LoadZimbraMetaData reads it.
        public static string Meta(int type, string subject, string metadata)
        {
            // Subject and metadata are pasted into the JSON string unescaped, so neither may
            // contain a quote or backslash or the result is no longer valid JSON.
            return "{\"type\":" + type + ",\"subject\":\"" + subject + "\",\"sender\":\"ann@example.org\",\"date\":1704448800,\"metadata\":\"" + metadata + "\"}";
        }

        /// <summary>
        /// Arguments alternate between entry path and content; an odd count throws at files[i + 1],
        /// and a repeated path throws from Add.
        /// </summary>
        private static TestArchive Export(string extension, params string[] files)
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            for (int i = 0; i < files.Length; i += 2)
            {
                content.Add(files[i], files[i + 1]);
            }
            return new TestArchive(extension, content);
        }

        // Extracts the export's file entries and converts one, as the start does.
        private static MapiMessage Extract(TestArchive archive, string fileName, out string tempName)
        {
            // Directory entries are left out, and the whole file list is extracted again on every
            // call, so a second Extract on the same archive rewrites the files.
            archive.Reader.ExtractZimbraFileList(archive.Reader.zipfile.ArchiveFileData.Where(entry => !entry.IsDirectory).ToList());
            return archive.Reader.ExtractZimbraMessage(archive.Entry(fileName), fileName, out tempName);
        }

        private static MapiMessage Extract(TestArchive archive, string fileName)
        {
            string tempName;
            return Extract(archive, fileName, out tempName);
        }

        [Fact]
        public void FileListIsExtractedUnderMessagePrivew()
        {
            using (TestArchive archive = Export(".tgz", "Inbox/1.eml", Eml, "Contacts/2.meta", "{}"))
            {
                OLMFileReader reader = archive.Reader;
                // ExtractZimbraFileList writes under this fixed "MessagePrivew" folder inside
                // tempPath, keeping the archive's folder layout below it.
                string preview = Path.Combine(reader.tempPath, "MessagePrivew");
                List<ArchiveFileInfo> entries = reader.zipfile.ArchiveFileData;

                reader.ExtractZimbraFileList(entries);
                Assert.Equal(Eml, File.ReadAllText(Path.Combine(preview, "Inbox", "1.eml")));
                Assert.Equal("{}", File.ReadAllText(Path.Combine(preview, "Contacts", "2.meta")));
                // Deleting the folder between the two calls proves that the second call, which
                // takes xFileInfo wrappers instead of ArchiveFileInfo, writes the files afresh.
                reader.RecursiveDelete(new DirectoryInfo(preview));
                Assert.False(Directory.Exists(preview));

                reader.ExtractZimbraFileList(entries.Select(entry => new xFileInfo { entry = entry }).ToList());
                Assert.True(File.Exists(Path.Combine(preview, "Inbox", "1.eml")));
                Assert.True(File.Exists(Path.Combine(preview, "Contacts", "2.meta")));
            }
        }

        [Fact]
        public void MessageKeepsSenderRecipientsDateBodyAndAttachment()
        {
            using (TestArchive archive = Export(".tgz", "Inbox/1.eml", Eml))
            {
                string tempName;
                string other;
                MapiMessage message = Extract(archive, "Inbox/1.eml", out tempName);

                Assert.Equal("IPM.Note", message.MessageClass);
                Assert.Equal("Lunch", message.Subject);
                Assert.Equal("ann@example.org", message.SenderEmailAddress);
                Assert.Equal("Bob", message.Recipients.Single().DisplayName);
                // DeliveryTime is compared in machine-local time, so the header's +0000 instant is
                // converted with LocalDateTime before the comparison.
                Assert.Equal(new DateTimeOffset(2024, 1, 5, 10, 0, 0, TimeSpan.Zero).LocalDateTime, message.DeliveryTime);
                // Trim allows for the line break that ends the body part in Eml.
                Assert.Equal("See you at noon", message.Body.Trim());
                Assert.Equal("menu.txt", message.Attachments.Single().Name);
                Assert.Equal("soup", System.Text.Encoding.UTF8.GetString(message.Attachments.Single().Content));
                // Reading the extracted file back from disk through tempName gives the same
                // subject and attachment as the archive entry.
                Assert.Equal("Lunch", archive.Reader.ExtractZimbraMessage(tempName, out other).Subject);
                Assert.Equal("menu.txt", archive.Reader.LoadZimbraMessage(tempName).Attachments.Single().Name);
            }
        }

        [Fact]
        public void ContactMetaGivesContact()
        {
            // Each key and value is preceded by its length and a colon: "14:homePostalCode" is a
            // 14-character key, and the "5:69001" after it is a five-character value.
            string metadata = "d9:firstName3:Ann7:company4:Acme5:email19:ann2024@example.org8:homeCity4:Lyon14:homePostalCode5:690018:lastName3:Lee8:workCity5:Paris14:workPostalCode5:75001e";
            using (TestArchive archive = Export(".zip", "Contacts/2.meta", Meta(6, "Ann Lee", metadata)))
            {
                MapiMessage message = Extract(archive, "Contacts/2.meta");
                // The reader keeps the contact it built in its mapiContact field, so its fields
                // can be checked beside the returned message.
                MapiContact contact = archive.Reader.mapiContact;

                Assert.Equal("IPM.Contact", message.MessageClass);
                Assert.Equal("Ann Lee", message.Subject);
                Assert.Equal("Ann", contact.NameInfo.GivenName);
                Assert.Equal("Acme", contact.ProfessionalInfo.CompanyName);
                Assert.Equal("ann2024@example.org", contact.ElectronicAddresses.Email1.EmailAddress);
                Assert.Equal("Lyon", contact.PhysicalAddresses.HomeAddress.City);
                Assert.Equal("69001", contact.PhysicalAddresses.HomeAddress.PostalCode);
                Assert.Equal("Paris", contact.PhysicalAddresses.WorkAddress.City);
                Assert.Equal("75001", contact.PhysicalAddresses.WorkAddress.PostalCode);
                Assert.Equal("Lee", contact.NameInfo.Surname);
                Assert.Equal("Acme", (string)message.Properties["ProfessionalInfo"]["CompanyName"]);
            }
        }

        [Fact]
        public void AppointmentMetaGivesAppointmentWithDateOrTime()
        {
            // The two metadata strings differ only in their st and et values: eight digits in the
            // first, a date, a "T" and six time digits in the second.
            string day = "d1:l6:Room 46:status4:Busy2:st1:d8:202401052:et1:d8:202401064:name3:Fooe";
            string timed = "d1:l6:Room 46:status4:Busy2:st1:d15:20240105T0930002:et1:d15:20240105T1030004:name3:Fooe";
            using (TestArchive archive = Export(".tgz", "Calendar/3.meta", Meta(11, "Standup", day), "Calendar/4.meta", Meta(11, "Standup", timed)))
            {
                MapiMessage message = Extract(archive, "Calendar/3.meta");
                MapiCalendar calendar = archive.Reader.mapiCalendar;

                Assert.Equal("IPM.Appointment", message.MessageClass);
                Assert.Equal("Standup", calendar.Subject);
                Assert.Equal("Room 4", calendar.Location);
                Assert.Equal(MapiCalendarBusyStatus.Busy, calendar.BusyStatus);
                // A date-only start or end becomes midnight of that day.
                Assert.Equal(new DateTime(2024, 1, 5), calendar.StartDate);
                Assert.Equal(new DateTime(2024, 1, 6), calendar.EndDate);

                // Converting the second entry replaces mapiCalendar, so the assertions below read
                // the timed appointment.
                Extract(archive, "Calendar/4.meta");
                Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 0), archive.Reader.mapiCalendar.StartDate);
                Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), archive.Reader.mapiCalendar.EndDate);
            }
        }

        [Fact]
        public void OtherMetaGivesTask()
        {
            // With type 15, desc becomes the task body, and st and et become its StartDate and
            // DueDate properties.
            string metadata = "d2:st1:d8:202402012:et1:d8:202402034:desc9:Utilities4:dinv1:0e";
            using (TestArchive archive = Export(".tgz", "Tasks/5.meta", Meta(15, "Pay bills", metadata)))
            {
                MapiMessage message = Extract(archive, "Tasks/5.meta");

                Assert.Equal("IPM.Task", message.MessageClass);
                Assert.Equal("Pay bills", message.Subject);
                Assert.Equal("Utilities", message.Body);
                Assert.Equal(new DateTime(2024, 2, 1), (DateTime)message.Properties["StartDate"]);
                Assert.Equal(new DateTime(2024, 2, 3), (DateTime)message.Properties["DueDate"]);
            }
        }

        [Fact]
        public void ReadersOfFilesOnDiskKeepTimedStartEndAndPlainBody()
        {
            string metadata = "d2:st1:d15:20240105T0930002:et1:d15:20240105T1030004:desc9:Utilities4:dinv1:0e";
            using (TestArchive archive = Export(".tgz", "Tasks/6.meta", Meta(15, "Call", metadata)))
            {
                string tempName;
                string other;
                Extract(archive, "Tasks/6.meta", out tempName);

                MapiMessage extracted = archive.Reader.ExtractZimbraMessage(tempName, out other);
                MapiMessage loaded = archive.Reader.LoadZimbraMessage(tempName);

                Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 0), (DateTime)extracted.Properties["StartDate"]);
                Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), (DateTime)extracted.Properties["DueDate"]);
                // LoadZimbraMessage passes the times through ToLocalTime while
                // ExtractZimbraMessage keeps them as written, so the two readers agree only on a
                // machine whose local zone is UTC.
                Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 0).ToLocalTime(), (DateTime)loaded.Properties["StartDate"]);
                Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0).ToLocalTime(), (DateTime)loaded.Properties["DueDate"]);
                Assert.Equal("Utilities", extracted.Body);
                Assert.Equal("Utilities", loaded.Body);
            }
        }

        [Fact]
        public void MessageMetaAndBrokenMetaGiveNoItem()
        {
            using (TestArchive archive = Export(".tgz", "Inbox/1.eml.meta", Meta(5, "Lunch", "d1:ae"), "Tasks/7.meta", "not json"))
            {
                string tempName;
                // A sidecar .eml.meta still yields a message, but one with no MessageClass, which
                // is how it is skipped.
                Assert.Null(Extract(archive, "Inbox/1.eml.meta", out tempName).MessageClass);
                // tempName is passed in as the path and is then overwritten by the out parameter
                // of the same call.
                Assert.Null(archive.Reader.ExtractZimbraMessage(tempName, out tempName).MessageClass);
                // Text that is not JSON gives an empty item instead of an exception.
                Assert.Null(Extract(archive, "Tasks/7.meta").MessageClass);
                // This path is built by hand to match where ExtractZimbraFileList puts the entry.
                Assert.Null(archive.Reader.LoadZimbraMessage(Path.Combine(archive.Reader.tempPath, "MessagePrivew", "Tasks", "7.meta")).MessageClass);
            }
        }

        [Fact]
        public void DateAndTimeHelpersReadTheCodesForms()
        {
            OLMFileReader reader = new OLMFileReader();

            // GetDate returns eight digits unchanged; the non-digit in "2024x105" makes it fall
            // back to "00010101".
            Assert.Equal("20240105", reader.GetDate("20240105"));
            Assert.Equal("00010101", reader.GetDate("2024x105"));
            // GetTime turns the HHmmss "093000" into "09:30", and input that is too short, such as
            // "09", gives an empty string.
            Assert.Equal("09:30", reader.GetTime("093000"));
            Assert.Equal("", reader.GetTime("09"));
            // 1704448800 seconds after the Unix epoch is read as a UTC DateTime.
            Assert.Equal(new DateTime(2024, 1, 5, 10, 0, 0, DateTimeKind.Utc), reader.FromUnixTime(1704448800));
            Assert.True(OLMFileReader.IsNumeric("20240105"));
            // The "T" in the timed form is enough to make IsNumeric false.
            Assert.False(OLMFileReader.IsNumeric("20240105T"));
        }
    }
}
