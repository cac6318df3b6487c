using System.Collections.Generic;

namespace RenroTia.Model
{
    /// <summary>
    /// ChannelItem is the base class for a channel
    /// </summary>
    public class ChannelItem
    {
        /// <summary>
        /// Defaults to empty, never null. The view models merge the children of a group named
        /// exactly "RootGroup" into the enclosing group.
        /// </summary>
        private string _name;

        /// <summary>
        /// ChannelItem initer
        /// </summary>
        public ChannelItem()
        {
            _name = "";
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }

    /// <summary>
    /// LeafChannelItem is leaf channel item
    /// </summary>
    public class LeafChannelItem : ChannelItem
    {
        private bool _state;
        private string _moduleId;
        /// <summary>
        /// ModuleId together with ChannelIndex is the key used for selection tracking and host
        /// callbacks. ChannelIndex defaults to -1.
        /// </summary>
        private int _channelIndex;

        /// <summary>
        /// LeafChannelItem initer
        /// </summary>
        public LeafChannelItem()
        {
            // Read once when the leaf view model is built, and sets the initial checkbox.
            _state = false;
            _moduleId = "";
            _channelIndex = -1;
        }

        /// <summary>
        /// State
        /// </summary>
        public bool State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// ModuleId
        /// </summary>
        public string ModuleId
        {
            get
            {
                return _moduleId;
            }
            set
            {
                _moduleId = value;
            }
        }

        /// <summary>
        /// Channel index
        /// </summary>
        public int ChannelIndex
        {
            get
            {
                return _channelIndex;
            }
            set
            {
                _channelIndex = value;
            }
        }
    }

    /// <summary>
    /// GroupChannelItem is group channel item
    /// </summary>
    public class GroupChannelItem : ChannelItem
    {
        /// <summary>
        /// May hold leaves and nested groups. The view models skip any other ChannelItem subclass.
        /// </summary>
        private readonly IList<ChannelItem> _collection;

        /// <summary>
        /// GroupChanelItem initer
        /// </summary>
        public GroupChannelItem()
        {
            _collection = new List<ChannelItem>();
        }

        /// <summary>
        /// Get the collection
        /// </summary>
        public IList<ChannelItem> Collection
        {
            get
            {
                return _collection;
            }
        }
    }

    /// <summary>
    /// ChannelInfo use to update the interface ui
    /// </summary>
    public class ChannelInfo
    {
        /// <summary>
        /// Top-level items. Each Update call rebuilds the whole tree from this list.
        /// </summary>
        private readonly IList<ChannelItem> _collection;

        /// <summary>
        /// Initer
        /// </summary>
        public ChannelInfo()
        {
            _collection = new List<ChannelItem>();
        }

        /// <summary>
        /// Get the collection contains 2 kind of channel item:
        /// 1: GroupChannelItem
        /// 2: LeafChannelItem
        /// </summary>
        public IList<ChannelItem> Collection
        {
            get
            {
                return _collection;
            }
        }
    }
}
