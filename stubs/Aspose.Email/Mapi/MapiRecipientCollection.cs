// Stand-in for Aspose.Email's MAPI recipient list (a paid library, not used here).
using System.Collections.Generic;

namespace Aspose.Email.Mapi
{
    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string displayName, string address, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { DisplayName = displayName, EmailAddress = address, RecipientType = recipientType });
        }
    }
}
