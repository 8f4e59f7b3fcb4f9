/*
 * One key and one value, both plain strings with no checks.
 */
namespace ZimbratoOffice365Migration
{
    class MetaRootNode
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
