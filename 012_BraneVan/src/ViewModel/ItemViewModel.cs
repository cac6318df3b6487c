/*
 * A view-model tree for the channel list. A shared base holds a name and a parent; leaves expose a
 * tick state, a channel index and a colour with change notifications; groups hold child view
 * models. Building a group from its model item recursively builds every nested leaf and group with
 * that group as parent, and FindItemViewModel walks the tree to find a leaf by channel index.
 * ControlViewModel and the control's handlers change leaf State and Color, and listeners are told
 * through PropertyChanged.
 */
using BraneVan.Model;

namespace BraneVan.ViewModel
{
    public class ItemViewModel : ViewModelBase
    {
        private string _name;
        /// <summary>
        /// Null for items at the top of ControlViewModel's list; for nested items, the owning
        /// group.
        /// </summary>
        private readonly ViewModelBase _parent;

        protected ItemViewModel(ViewModelBase parent, string name)
        {
            _name = name;
            _parent = parent;
        }

        protected ItemViewModel(ViewModelBase parent, ChannelItem channelItem)
        {
            // With a null item, the name and the parent both stay null.
            if (channelItem == null)
            {
                return;
            }

            _name = channelItem.Name;
            _parent = parent;
        }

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
        #region Private Fields

        private System.Windows.Media.Color _color;
        private bool _state;
        private readonly int _channelIndex;

        #endregion // Private Fields

        #region Constructor

        public LeafItemViewModel(ViewModelBase parent, LeafChannelItem leafChannelItem)
            : base(parent, leafChannelItem)
        {
            // With a null model item, the leaf keeps its default field values.
            if (leafChannelItem == null)
            {
                return;
            }

            _state = leafChannelItem.State;
            _channelIndex = leafChannelItem.ChannelIndex;
            // Every leaf starts black whatever its state, and the host sets its real colour
            // through UpdateItemColor.
            _color = System.Windows.Media.Colors.Black;
        }

        #endregion // Constructor

        #region State

        public bool State
        {
            get { return _state; }
            set
            {
                // An unchanged value raises no event and leaves the colour alone.
                if (_state == value)
                {
                    return;
                }

                _state = value;

                // Unticking resets the colour to black, which equals Colors.Black. Color is raised
                // before State, and only if the colour actually changed.
                if (!_state)
                {
                    Color = System.Windows.Media.Color.FromRgb(0, 0, 0);
                }
                
                OnPropertyChanged(PropertyName.State);
            }
        }

        public int ChannelIndex
        {
            get { return _channelIndex; }
        }

        public System.Windows.Media.Color Color
        {
            get { return _color; }
            set
            {
                // Assigning the current colour raises no event.
                if (_color == value)
                {
                    return;
                }

                _color = value;
                OnPropertyChanged(PropertyName.Color);
            }
        } 

        #endregion // Properties

        #region Internal Functions
        /// <summary>
        /// Names passed to OnPropertyChanged. They must equal the property names for listeners to
        /// match them.
        /// </summary>
        static class PropertyName
        {
            public const string State = "State";
            public const string Color = "Color";
        }
        #endregion
    }

    public class GroupItemViewModel : ItemViewModel 
    {
        private readonly System.Collections.ObjectModel.ObservableCollection<ItemViewModel> _collection;

        /// <summary>
        /// Builds an empty group with no model behind it.
        /// </summary>
        public GroupItemViewModel(ViewModelBase parent, string name)
            : base(parent, name)
        {
            _collection = new System.Collections.ObjectModel.ObservableCollection<ItemViewModel>();
        }

        public GroupItemViewModel(ViewModelBase parent, GroupChannelItem groupChannelItem)
            : base(parent, groupChannelItem)
        {
            // With a null model item the collection is never created, so Collection returns null.
            if (groupChannelItem == null)
            {
                return;
            }

            _collection = new System.Collections.ObjectModel.ObservableCollection<ItemViewModel>();
            foreach (var childItem in groupChannelItem.Collection)
            {
                // Each child group built here fills its own children in its constructor, so the
                // whole subtree is built at once.
                UpdateItemViewModel(_collection, childItem);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ItemViewModel> Collection
        {
            get { return _collection; }
        }

        /// <summary>
        /// Works like ControlViewModel's builder, except that children get this group as their
        /// parent. Kinds other than leaf or group are skipped.
        /// </summary>
        private void UpdateItemViewModel(System.Collections.ObjectModel.ObservableCollection<ItemViewModel> collection, ChannelItem channelItem)
        {
            if (channelItem == null || collection == null)
            {
                return;
            }
            //construct model for leaf viewModel
            if (channelItem is LeafChannelItem)
            {
                var leafChannelItem = channelItem as LeafChannelItem;
                var viewModelChild = new LeafItemViewModel(this, leafChannelItem);
                collection.Add(viewModelChild);

            }//child group fills its own collection
            else if (channelItem is GroupChannelItem)
            {
                var groupChannelItem = channelItem as GroupChannelItem;
                var viewModelChild = new GroupItemViewModel(this, groupChannelItem);
                collection.Add(viewModelChild);
            }
        }

        /// <summary>
        /// Searches depth-first in list order and returns the first leaf with the index, or null.
        /// For children [leaf 3, group [leaf 5], leaf 5], searching for 5 descends into the group
        /// and returns its leaf before reaching the last one.
        /// </summary>
        public LeafItemViewModel FindItemViewModel(int channelIndex)
        {
            foreach (var item in _collection)
            {
                if (item is LeafItemViewModel)
                {
                    var leafItemViewModel = item as LeafItemViewModel;
                    if (leafItemViewModel.ChannelIndex == channelIndex)
                    {
                        return leafItemViewModel;
                    }
                }
                else if (item is GroupItemViewModel)
                {
                    var groupItemViewModel = item as GroupItemViewModel;
                    var result = groupItemViewModel.FindItemViewModel(channelIndex);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }
    }

}
