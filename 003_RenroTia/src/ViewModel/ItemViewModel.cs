/*
 * View models for the channel tree. Each copies its fields once from the matching ChannelInfo
 * model and raises change notifications for the values the UI binds to. A group builds its
 * children in its constructor, recursing through nested groups. A group named RootGroup is
 * flattened: it keeps no collection of its own and puts its children into the enclosing group's
 * collection instead. ControlViewModel changes State, Enabled and Visible afterwards, and those
 * changes are not written back to the models.
 */
using System.Collections.ObjectModel;
using RenroTia.Model;

namespace RenroTia.ViewModel
{
    /// <summary>
    /// ItemViewModel
    /// </summary>
    public class ItemViewModel : ViewModelBase
    {
        private string _name;
        private readonly ViewModelBase _parent;

        /// <summary>
        /// ItemViewModel constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="channelItem"></param>
        protected ItemViewModel(ViewModelBase parent, ChannelItem channelItem)
        {
            // With a null item, Name and Parent both stay null.
            if (channelItem == null)
            {
                return;
            }

            _name = channelItem.Name;
            _parent = parent;
        }

        public ViewModelBase Parent
        {
            get
            {
                return _parent;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }
    }

    /// <summary>
    /// LeafItemViewModel
    /// </summary>
    public class LeafItemViewModel : ItemViewModel
    {
        /// <summary>
        /// Copied from the LeafChannelItem at construction; the model object is not read again.
        /// </summary>
        private bool _state;
        private string _moduleId;
        /// <summary>
        /// ModuleId and ChannelIndex have no setters and serve as the two keys of
        /// ControlViewModel's selection record.
        /// </summary>
        private int _channelIndex;

        /// <summary>
        /// Property name
        /// </summary>
        private static class PropertyName
        {
            public const string State = "State";
            public const string Enabled = "Enabled";
            public const string Visible = "Visible"; 
        }

        /// <summary>
        /// Driven by ControlViewModel's own Enabled and Visible flags, which its tree walks push to
        /// each leaf.
        /// </summary>
        private bool _enabled = true;
        private bool _visible = true;

        /// <summary>
        /// LeafItemViewModel constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="leafChannelItem"></param>
        public LeafItemViewModel(ViewModelBase parent, LeafChannelItem leafChannelItem)
            : base(parent, leafChannelItem)
        {
            if (leafChannelItem == null)
            {
                return;
            }

            _state = leafChannelItem.State;
            _moduleId = leafChannelItem.ModuleId;
            _channelIndex = leafChannelItem.ChannelIndex;
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // An equal value returns early, so setting the same value raises no
                // PropertyChanged.
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;

                OnPropertyChanged(PropertyName.Enabled);
            }
        }

        /// <summary>
        /// Visible
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;

                OnPropertyChanged(PropertyName.Visible);
            }
        }

        /// <summary>
        /// State
        /// </summary>
        public bool State
        {
            get { return _state; }
            // ControlViewModel writes State to roll back or force a checkbox; each real change
            // raises State so the bound box follows.
            set
            {
                if (_state == value)
                {
                    return;
                }

                _state = value;

                OnPropertyChanged(PropertyName.State);
            }
        }

        /// <summary>
        /// ModuleId
        /// </summary>
        public string ModuleId
        {
            get { return _moduleId; }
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
        }
    }

    /// <summary>
    /// GroupItemViewModel
    /// </summary>
    public class GroupItemViewModel : ItemViewModel
    {
        private readonly ObservableCollection<ItemViewModel> _collection;
        private bool _state;

        /// <summary>
        /// Property names
        /// </summary>
        private static class PropertyName
        {
            public const string State = "State";
        }

        /// <summary>
        /// GroupItemViewModel constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="groupChannelItem"></param>
        public GroupItemViewModel(ViewModelBase parent, GroupChannelItem groupChannelItem)
            : base(parent, groupChannelItem)
        {
            // Every group starts unchecked, whatever the states of its children.
            _state = false;

            if (groupChannelItem == null)
            {
                return;
            }

            // A group named RootGroup gets no collection of its own, and its Collection stays
            // null. Its children go into the parent group's collection, and if the parent is not a
            // GroupItemViewModel they are not added anywhere.
            if(groupChannelItem.Name == "RootGroup")
            { 
                var parentGroupItemViewModel = parent as GroupItemViewModel;
                if(parentGroupItemViewModel != null)
                {
                   foreach(var item in groupChannelItem.Collection)
                   {
                      // The items are built by this RootGroup instance, so their Parent is this
                      // instance and not the group whose collection holds them.
                      UpdateItemViewModel(parentGroupItemViewModel.Collection, item); 
                   }
                }
            }
            else//Non root group
            {  
                // A non-root group owns a new collection and builds each child into it, recursing
                // for nested groups.
                _collection = new ObservableCollection<ItemViewModel>();

                foreach (var item in groupChannelItem.Collection)
                {
                    UpdateItemViewModel(_collection, item);
                }
            }
        }

        /// <summary>
        /// Collection
        /// </summary>
        public ObservableCollection<ItemViewModel> Collection
        {
            get
            {
                return _collection;
            }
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
                if (_state == value)
                {
                    return;
                }

                _state = value;
                OnPropertyChanged(PropertyName.State);
            }
        }

        /// <summary>
        /// Update the ItemViewModel
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="channelItem"></param>
        private void UpdateItemViewModel(ObservableCollection<ItemViewModel> collection, ChannelItem channelItem)
        {
            if (channelItem == null || collection == null)
            {
                return;
            }

            if (channelItem is LeafChannelItem)
            {
                var leafChannelItem = channelItem as LeafChannelItem;
                var leafItemViewModel = new LeafItemViewModel(this, leafChannelItem);
                collection.Add(leafItemViewModel);
            }
            else if (channelItem is GroupChannelItem)
            {
                var groupChannelItem = channelItem as GroupChannelItem;
                // The view model is always constructed, because a RootGroup does its work in its
                // constructor, and it is then left out of the collection. For example, a group A
                // holding RootGroup{L1, L2} and then L3 ends with A.Collection = L1, L2, L3.
                var groupItemViewModel = new GroupItemViewModel(this, groupChannelItem);

                //For compatible
                if(groupChannelItem.Name != "RootGroup")
                {
                    collection.Add(groupItemViewModel);
                }
            }
        }
    }
}
