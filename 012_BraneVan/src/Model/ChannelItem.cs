/*
 * A model tree of channels. A base item carries a display name, leaves add a tick state and a
 * channel index, and groups hold nested items of either kind. The view models copy these values
 * when they build their own tree.
 */
namespace BraneVan.Model
{
    public class ChannelItem
    {
        private string _name;

        public ChannelItem()
        {
            _name = "";
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }

    public class LeafChannelItem : ChannelItem
    {
        private bool _state;
        private int _channelIndex;

        public LeafChannelItem()
        {
            _state = false;
            // A leaf starts unticked with index -1 until the caller sets these values.
            _channelIndex = -1;
        }

        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }

        public int ChannelIndex
        {
            get { return _channelIndex; }
            set { _channelIndex = value; }
        }
    }

    public class GroupChannelItem : ChannelItem
    {
        private readonly System.Collections.Generic.IList<ChannelItem> _collection;

        public GroupChannelItem()
        {
            // A group's children can be leaves or further groups, nested to any depth.
            _collection = new System.Collections.Generic.List<ChannelItem>();
        }

        public System.Collections.Generic.IList<ChannelItem> Collection
        {
            get { return _collection; }
        }
    }

}
