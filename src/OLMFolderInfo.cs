/*
 * A class with no fields or methods.
 */
namespace ZimbratoOffice365Migration
{
    class OLMFolderInfo
    {
    }
}
