// Stand-in for LumiSoft's AddressList (not to be had here): the mailboxes of one header.
using System.Collections.Generic;

namespace LumiSoft.Net.Mime
{
    public class AddressList : List<MailboxAddress>
    {
    }
}
