/*
 * Holds the top-level list of channel items, created empty and filled by the caller through
 * Collection.
 */
using System.Collections.Generic;

namespace BraneVan.Model
{
    public class ChannelInfo
    {
        private readonly IList<ChannelItem> _collection;

        public ChannelInfo()
        {
            _collection = new List<ChannelItem>();
        }

        public IList<ChannelItem> Collection
        {
            get { return _collection; }
        }
    }
}
