// Stand-in for Aspose.Email's contact work fields (a paid library, not used here).
namespace Aspose.Email.Mapi
{
    public class ContactProfessionalInfo
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string OfficeLocation { get; set; }
        public string Title { get; set; }
    }
}
