/*
 * One name and value pair of strings, as listed by Attachments.
 */
namespace ZimbratoOffice365Migration
{
    class NodeAttibute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
