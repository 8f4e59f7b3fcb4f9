// Stand-in for what Aspose.Email's MAPI items share (a paid library, not used here): message class, subject and bodies.
// An item holds one body: setting it in one form drops the other.
// Saving an item writes it as JSON, a plain stand-in for the .msg format that MapiMessage.FromFile reads back.
using System.IO;
using Newtonsoft.Json;

namespace Aspose.Email.Mapi
{
    public class MapiItem
    {
        public string MessageClass { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            if (contentType == BodyContentType.Html)
            {
                BodyHtml = content;
                Body = null;
            }
            else
            {
                Body = content;
                BodyHtml = null;
            }
        }

        protected void SaveItem(string fileName)
        {
            File.WriteAllText(fileName, JsonConvert.SerializeObject(this));
        }
    }
}
