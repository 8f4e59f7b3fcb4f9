// Stand-in for Aspose.Email's Attachment (a paid library, not used here): a named file's bytes.
using System.IO;
using Newtonsoft.Json;

namespace Aspose.Email
{
    public class Attachment
    {
        public Attachment(string fileName, string name)
            : this(name, File.ReadAllBytes(fileName))
        {
        }

        internal Attachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; set; }
        [JsonIgnore]
        public byte[] Content { get; set; }
        public int Size
        {
            get { return Content.Length; }
        }
    }
}
