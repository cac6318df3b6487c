/*
 * A tree node that holds child items, either leaves or nested groups, and can search its subtree
 * for the leaf with a given channel index.
 */
using System.Collections.ObjectModel;

namespace BrisaTix.ViewModel
{
    /// <summary>
    /// GroupItem ViewModel类
    /// </summary>
    public class GroupItemViewModel : ItemViewModel
    {
        private readonly ObservableCollection<ItemViewModel> _collection;

        public GroupItemViewModel(ViewModelBase parent, string name)
            : base(parent, name)
        {
            _collection = new ObservableCollection<ItemViewModel>();
        }

        public ObservableCollection<ItemViewModel> Collection
        {
            get { return _collection; }
        }

        /// <summary>
        /// The search is depth-first in collection order and returns the first match, or null if
        /// there is none. A leaf is tested directly, and a group only by recursion. For example,
        /// with children [leaf 2, group [leaf 5]], searching for 5 skips leaf 2, recurses into the
        /// group and returns leaf 5.
        /// </summary>
        public LeafItemViewModel FindItemViewModel(int channelIndex)
        {
            foreach (var item in _collection)
            {
                if (item is LeafItemViewModel)
                {
                    LeafItemViewModel itemViewModel = item as LeafItemViewModel;
                    if (itemViewModel.ChannelIndex != channelIndex)
                        continue;
                    return itemViewModel;
                }
                if (item is GroupItemViewModel)
                {
                    GroupItemViewModel groupItemViewModel = item as GroupItemViewModel;
                    LeafItemViewModel leafItemViewModel = groupItemViewModel.FindItemViewModel(channelIndex);
                    if (leafItemViewModel != null)
                        return leafItemViewModel;
                }
            }
            return null;
        }
    }
}
