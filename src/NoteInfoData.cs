/*
 * Note fields kept as text; the tests expect Title to become the subject and Text the body.
 */
namespace ZimbratoOffice365Migration
{
    class NoteInfoData
    {
        public string OPFNoteCopyCreationDate { get; set; }
        public string OPFNoteCopyModDate { get; set; }
        public string OPFNoteCopyText { get; set; }
        public string OPFNoteCopyTitle { get; set; }
    }
}
