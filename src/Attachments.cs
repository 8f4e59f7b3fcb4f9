/*
 * Wraps one list of NodeAttibute name and value pairs.
 */
using System.Collections.Generic;

namespace ZimbratoOffice365Migration
{
    class Attachments
    {
        public List<NodeAttibute> Attachment { get; set; }
    }
}
