/*
 * An address and a display name; the tests include entries that lack one of them.
 */
namespace ZimbratoOffice365Migration
{
    class OLMEmailAddress
    {
        public string type { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
    }
}
