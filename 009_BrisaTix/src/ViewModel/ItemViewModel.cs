/*
 * A base item with a name and an optional parent view model, plus a leaf subclass that adds a
 * checked state and a fixed channel index. Both take their values from a ChannelItem when
 * constructed. Only State can change afterwards, and it raises a change notification for bindings.
 */
using BrisaTix.Model;

namespace BrisaTix.ViewModel
{
    public class ItemViewModel : ViewModelBase
    {
        private string _name;
        private readonly ViewModelBase _parent;

        protected ItemViewModel(ViewModelBase parent, string name)
        {
            _name = name;
            _parent = parent;
        }
        protected ItemViewModel(ViewModelBase parent, ChannelItem channelItem)
        {
            // A null ChannelItem returns early, leaving both the name and the parent unset even if
            // a parent was passed.
            if (channelItem == null)
                return;
            _name = channelItem.Name;
            _parent = parent;
        }
       
        /// <summary>
        /// 父ViewModel
        /// </summary>
        public ViewModelBase Parent
        {
            get { return _parent; }
        }

        public string Name
        {
            get { return _name; }
        }
    }

    public class LeafItemViewModel : ItemViewModel
    {
        private bool _state;
        private int _channelIndex;

        public LeafItemViewModel(ViewModelBase parent, ChannelItem leafChannelItem)
            : base(parent, leafChannelItem)
        {
            if (leafChannelItem == null)
                return;
            _state = leafChannelItem.State;
            _channelIndex = leafChannelItem.ChannelIndex;
        }

        public bool State
        {
            get
            { return _state; }
            set
            {
                // Notifies only on an actual change, so setting the same value again raises no
                // event.
                if (_state == value)
                    return;
                _state = value;
                OnPropertyChanged(PropertyName.State);
            }
        }

        public int ChannelIndex
        {
            get { return _channelIndex; }
        }

        private static class PropertyName
        {
            public const string State = "State";
        }

    }

}
