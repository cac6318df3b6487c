/*
 * Keeps one list of channel items for display and a separate dictionary of the currently selected
 * items, keyed by channel index. UpdateViewModel rebuilds the list from a ChannelInfo. The check,
 * uncheck and double-click handlers add entries to the dictionary or remove them.
 * FindItemViewModel tells a caller whether a given item object belongs to this list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BrisaTix.Model;

namespace BrisaTix.ViewModel
{
    /// <summary>
    /// 通道选择控件 Item ViewModel类
    /// </summary>
    public class ControlItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds at most one item per channel index; the ContainsKey checks below keep a repeated
        /// check or uncheck from changing anything.
        /// </summary>
        private readonly IDictionary<int, ItemViewModel> _selectedCollection;
        private readonly ObservableCollection<ItemViewModel> _collection;

        public ControlItemViewModel()
        {
            _collection = new ObservableCollection<ItemViewModel>();
            _selectedCollection = new Dictionary<int, ItemViewModel>();
        }

        public ObservableCollection<ItemViewModel> Collection
        {
            get { return _collection; }
        }

        public IDictionary<int, ItemViewModel> SelectedCollection
        {
            get { return _selectedCollection; }
        }

        /// <summary>
        /// 打开文件，更新ViewModel
        /// </summary>
        public void UpdateViewModel(ChannelInfo channelInfo)
        {
            if (channelInfo == null)
                return;
            // Both collections are cleared before rebuilding. Each new item takes its initial
            // State from its ChannelItem, but nothing is added to the selection here, so the
            // dictionary starts empty.
            _selectedCollection.Clear();
            Collection.Clear();
            foreach (var item in channelInfo.Collection)
            {
                // Items get a null parent, so this list is flat.
                var itemViewModel = new LeafItemViewModel(null, item);
                Collection.Add(itemViewModel);
            }
        }

        public void Release()
        {
            _selectedCollection.Clear();
        }


        /// <summary>
        /// ItemViewModel双击事件，设置Item为选择状态,模拟CheckBox单击事件
        /// </summary>
        /// <param name="itemViewModel">双击Item</param>
        public void OnItemDblClick(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
                return;
            // An item that is already checked is left alone, so a double-click never unchecks it.
            if (itemViewModel.State)
                return;
            itemViewModel.State = true;
            OnItemChecked(itemViewModel);
        }


        /// <summary>
        /// ItemViewModel选择，添加到已选集合
        /// </summary>
        /// <param name="itemViewModel">选择Item</param>
        public void OnItemChecked(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
                return;
            int channelIndex = itemViewModel.ChannelIndex;
            if (_selectedCollection.ContainsKey(channelIndex) == false)
            {
                _selectedCollection[channelIndex] = itemViewModel;
            }
        }

        /// <summary>
        /// ViewModelItem取消选择，从已选集合中移除
        /// </summary>
        /// <param name="itemViewModel">取消选择Item</param>
        public void OnItemUnChecked(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
                return;
            int channelIndex = itemViewModel.ChannelIndex;
            if (_selectedCollection.ContainsKey(channelIndex))
            {
                _selectedCollection.Remove(channelIndex);
            }
        }

        public bool FindItemViewModel(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
                return false;
            foreach (var item in _collection)
            {
                // This is a reference comparison: an item from another list built from the same
                // ChannelInfo has equal data but is a different object, so it does not match.
                if (item == itemViewModel)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
