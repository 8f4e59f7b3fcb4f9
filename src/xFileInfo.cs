/*
 * Wraps one SevenZip archive entry in a settable property.
 */
namespace ZimbratoOffice365Migration
{
    class xFileInfo
    {
        public SevenZip.ArchiveFileInfo entry { get; set; }
    }
}
