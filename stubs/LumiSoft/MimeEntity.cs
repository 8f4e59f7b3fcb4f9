// Stand-in for LumiSoft's MimeEntity (not to be had here): the headers of a message.
using System;

namespace LumiSoft.Net.Mime
{
    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
    }
}
