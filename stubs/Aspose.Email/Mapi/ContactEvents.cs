// Stand-in for Aspose.Email's contact dates (a paid library, not used here).
using System;

namespace Aspose.Email.Mapi
{
    public class ContactEvents
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }
}
