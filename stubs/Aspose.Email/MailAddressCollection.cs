// Stand-in for Aspose.Email's MailAddressCollection (a paid library, not used here): a list of addresses.
using System.Collections.Generic;

namespace Aspose.Email
{
    public class MailAddressCollection : List<MailAddress>
    {
    }
}
