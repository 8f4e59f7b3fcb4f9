// Stand-in for Aspose.Email's MapiMessage (a paid library, not used here): a message built from a MailMessage or read from a saved item.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Aspose.Email.Mapi
{
    public class MapiMessage : MapiItem
    {
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public MapiRecipientCollection Recipients { get; set; } = new MapiRecipientCollection();
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
        // The fields of a saved contact, appointment or task that a message has no member for.
        [JsonExtensionData]
        public IDictionary<string, JToken> Properties { get; set; } = new Dictionary<string, JToken>();

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            MapiMessage mapiMessage = new MapiMessage();
            mapiMessage.MessageClass = "IPM.Note";
            mapiMessage.Subject = message.Subject;
            mapiMessage.Body = message.Body;
            mapiMessage.BodyHtml = message.HtmlBody;
            if (message.From != null)
            {
                mapiMessage.SenderName = message.From.DisplayName;
                mapiMessage.SenderEmailAddress = message.From.Address;
            }
            mapiMessage.DeliveryTime = message.Date;
            mapiMessage.ClientSubmitTime = message.Date;
            AddRecipients(mapiMessage.Recipients, message.To, MapiRecipientType.MAPI_TO);
            AddRecipients(mapiMessage.Recipients, message.CC, MapiRecipientType.MAPI_CC);
            AddRecipients(mapiMessage.Recipients, message.Bcc, MapiRecipientType.MAPI_BCC);
            mapiMessage.Attachments.AddRange(message.Attachments);
            return mapiMessage;
        }

        /// <summary>
        /// Parses the file as JSON into the members and Properties, whereas Aspose's FromFile reads
        /// a binary Outlook .msg file.
        /// </summary>
        public static MapiMessage FromFile(string fileName)
        {
            return JsonConvert.DeserializeObject<MapiMessage>(File.ReadAllText(fileName));
        }

        private static void AddRecipients(MapiRecipientCollection recipients, MailAddressCollection addresses, MapiRecipientType type)
        {
            foreach (MailAddress address in addresses)
            {
                recipients.Add(address.DisplayName, address.Address, type);
            }
        }
    }
}
