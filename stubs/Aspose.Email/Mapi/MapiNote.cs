// Stand-in for Aspose.Email's MapiNote (a paid library, not used here): a note with its title as subject.
namespace Aspose.Email.Mapi
{
    public class MapiNote : MapiItem
    {
        public MapiNote()
        {
            MessageClass = "IPM.StickyNote";
        }
    }
}
