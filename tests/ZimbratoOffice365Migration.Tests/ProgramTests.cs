/*
 * Runs Program.Main end to end on archives built by TestArchive and checks what it prints and
 * returns. Run turns one call into a string array: the exit code first, then each non-empty line
 * written to the console. The .olm test expects one JSON line per message and contact, with the
 * attachment's size but no content, and no GUID-named temp folder left behind. The .tgz test does
 * the same for a Zimbra export, and the last test checks exit code 1 and usage text on missing
 * input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The start's tests catch the console, and the reader writes to it too: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZimbratoOffice365Migration.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Swaps Console.Out for a StringWriter for the length of one Main call, so only what that
        /// call prints is captured.
        /// </summary>
        private static string[] Run(params string[] args)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                int exitCode = Program.Main(args);
                // Splitting on '\n' and dropping empty entries leaves one element per printed
                // line, so index 1 onward lines up with the printed items.
                return new[] { exitCode.ToString() }.Concat(output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            }
            finally
            {
                // Restoring in finally means a Main that throws still hands the real console back
                // to later tests.
                Console.SetOut(console);
            }
        }

        [Fact]
        public void OlmArchivePrintsEachItemAsJson()
        {
            // The attachment URL names the archive entry "Local/Files/1", whose content "12345" is
            // five bytes, which gives the Size of 5 checked below.
            string email = "<emails><email><OPFMessageCopySubject>Hello</OPFMessageCopySubject><OPFMessageCopyBody>Body text</OPFMessageCopyBody>"
                + "<OPFMessageCopyFromAddresses><emailAddress OPFContactEmailAddressAddress=\"ann@example.org\"/></OPFMessageCopyFromAddresses>"
                + "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"a.txt\" OPFAttachmentURL=\"Local/Files/1\"/></OPFMessageCopyAttachmentList></email></emails>";
            string contact = "<contacts><contact><OPFContactCopyDisplayName>Bob Ray</OPFContactCopyDisplayName></contact></contacts>";
            Dictionary<string, string> files = new Dictionary<string, string> { { "Local/Inbox/m1.xml", email }, { "Local/Files/1", "12345" }, { "Local/Contacts/c1.xml", contact } };
            using (TestArchive archive = new TestArchive(".olm", files))
            {
                // The temp folder is listed before the run so the check at the end sees only
                // folders the run created; TestArchive's own GUID folder already exists here and
                // is excluded.
                string[] tempFolders = Directory.GetDirectories(Path.GetTempPath());

                string[] lines = Run(archive.ArchivePath);

                Assert.Equal(new[] { "0" }, lines.Take(1));
                JObject message = JObject.Parse(lines[1]);
                Assert.Equal("IPM.Note", (string)message["MessageClass"]);
                Assert.Equal("Hello", (string)message["Subject"]);
                Assert.Equal("ann@example.org", (string)message["SenderEmailAddress"]);
                Assert.Equal("a.txt", (string)message["Attachments"][0]["Name"]);
                Assert.Equal(5, (int)message["Attachments"][0]["Size"]);
                Assert.Null(message["Attachments"][0]["Content"]);
                JObject person = JObject.Parse(lines[2]);
                Assert.Equal("IPM.Contact", (string)person["MessageClass"]);
                Assert.Equal("Bob Ray", (string)person["NameInfo"]["DisplayName"]);
                // Exactly three lines: the exit code, the message and the contact, so the
                // attachment's file entry is never printed as an item of its own.
                Assert.Equal(3, lines.Length);
                Guid name;
                // Any new temp folder whose name parses as a GUID counts as a working folder the
                // run left behind.
                Assert.DoesNotContain(Directory.GetDirectories(Path.GetTempPath()).Except(tempFolders), path => Guid.TryParse(Path.GetFileName(path), out name));
            }
        }

        [Fact]
        public void ZimbraExportPrintsItemsAndSkipsMessageMeta()
        {
            string contact = ZimbraTests.Meta(6, "Ann Lee", "d9:firstName3:Ann8:lastName3:Leee");
            // The .eml.meta sidecar sits beside its .eml; the three-line count below shows it adds
            // no item of its own.
            Dictionary<string, string> files = new Dictionary<string, string> { { "Inbox/1.eml", ZimbraTests.Eml }, { "Inbox/1.eml.meta", ZimbraTests.Meta(5, "Lunch", "d1:ae") }, { "Contacts/2.meta", contact } };
            using (TestArchive archive = new TestArchive(".tgz", files))
            {
                string[] lines = Run(archive.ArchivePath);

                Assert.Equal(3, lines.Length);
                Assert.Equal("0", lines[0]);
                Assert.Equal("IPM.Note", (string)JObject.Parse(lines[1])["MessageClass"]);
                Assert.Equal("Lunch", (string)JObject.Parse(lines[1])["Subject"]);
                Assert.Equal("IPM.Contact", (string)JObject.Parse(lines[2])["MessageClass"]);
                Assert.Equal("Ann", (string)JObject.Parse(lines[2])["NameInfo"]["GivenName"]);
            }
        }

        [Fact]
        public void MissingArchivePrintsUsageAndFails()
        {
            // With no arguments at all, Main returns 1.
            Assert.Equal("1", Run()[0]);
            // A fresh GUID file name under the temp path gives an .olm path that does not exist.
            string[] lines = Run(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".olm"));
            Assert.Equal(2, lines.Length);
            Assert.Equal("1", lines[0]);
            Assert.StartsWith("Usage:", lines[1]);
        }
    }
}
