/*
 * One file path; the tests list archive:-prefixed paths of attachments that may be extracted.
 */
namespace ZimbratoOffice365Migration
{
    class OLMFileInfo
    {
        public string FullFilePath { get; set; }
    }
}
