/*
 * Two lists of key and value pairs, Node and Metadata, with no behaviour.
 */
using System.Collections.Generic;

namespace ZimbratoOffice365Migration
{
    class MetaParentNode
    {
        public List<MetaRootNode> Node { get; set; }
        public List<MetaRootNode> Metadata { get; set; }
    }
}
