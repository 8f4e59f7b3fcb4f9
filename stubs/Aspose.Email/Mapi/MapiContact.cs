// Stand-in for Aspose.Email's MapiContact (a paid library, not used here): a contact and its groups of fields.
namespace Aspose.Email.Mapi
{
    public class MapiContact : MapiItem
    {
        public MapiContact()
        {
            MessageClass = "IPM.Contact";
        }

        public ContactNameInfo NameInfo { get; set; } = new ContactNameInfo();
        public ContactElectronicAddresses ElectronicAddresses { get; set; } = new ContactElectronicAddresses();
        public ContactEvents Events { get; set; } = new ContactEvents();
        public ContactPersonalInfo PersonalInfo { get; set; } = new ContactPersonalInfo();
        public ContactPhysicalAddresses PhysicalAddresses { get; set; } = new ContactPhysicalAddresses();
        public ContactProfessionalInfo ProfessionalInfo { get; set; } = new ContactProfessionalInfo();
        public ContactTelephones Telephones { get; set; } = new ContactTelephones();

        /// <summary>
        /// Ignores format, whereas Aspose writes the vCard or MSG format it names.
        /// </summary>
        public void Save(string fileName, ContactSaveFormat format)
        {
            SaveItem(fileName);
        }
    }
}
