using System.Collections.Generic;
using Aspose.Email.Mapi;
using Xunit;

namespace ZimbratoOffice365Migration.Tests
{
    public class OlmTests
    {
        [Fact]
        public void ContactFromArchiveHasNameAndDefaultAddress()
        {
            string xml = "<contacts><contact><OPFContactCopyDisplayName>Ann Lee</OPFContactCopyDisplayName>"
                + "<OPFContactCopyDefaultEmailAddress><contactEmailAddress OPFContactEmailAddressAddress=\"ann@example.org\" OPFContactEmailAddressName=\"Ann\"/></OPFContactCopyDefaultEmailAddress>"
                + "</contact></contacts>";
            using (TestArchive archive = new TestArchive(".olm", new Dictionary<string, string> { { "Local/Contacts/contact.xml", xml } }))
            {
                archive.ExtractAll();
                OLMMessageInfo message = archive.Reader.ExtractOLMMessage(archive.Entry("Local/Contacts/contact.xml"));
                MapiContact contact = archive.Reader.CreateMapiContact(message.ContactInfo[0]);

                Assert.Equal("contact", message.messagetype);
                Assert.Equal("Ann Lee", contact.NameInfo.DisplayName);
                Assert.Equal("ann@example.org", contact.ElectronicAddresses.Email1.EmailAddress);
                Assert.Equal("Ann", contact.ElectronicAddresses.Email1.DisplayName);
            }
        }
    }
}
