// Stand-in for SevenZipSharp's ArchiveFileInfo (not to be had here): one entry of an archive.
namespace SevenZip
{
    public class ArchiveFileInfo
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }
}
