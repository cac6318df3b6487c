/*
 * Keeps the nested list of channel view models shown by the control, plus a record of ticked
 * channels keyed by channel index. The record is capped at eight for user ticks. UpdateViewModel
 * rebuilds the tree from a ChannelInfo. User ticks go through OnItemChecked and OnItemUnChecked,
 * which check the cap and ask the interop before recording. Host calls to UpdateItemState and
 * UpdateItemColor find leaves by index and change them directly. The record is filled only by
 * ticks made through these methods, because UpdateViewModel clears it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using BraneVan.Interface1;
using BraneVan.Model;
using System.Linq;

namespace BraneVan.ViewModel
{
    public class ControlViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Maps a channel index to its ticked leaf. Its Count is what the cap of eight is checked
        /// against, and a duplicate index is stored only once.
        /// </summary>
        private readonly IDictionary<int, ItemViewModel> _selectedCollection;
        private readonly ObservableCollection<ItemViewModel> _collection;
        /// <summary>
        /// May be null; every call to it is guarded, and a null interop counts as approval.
        /// </summary>
        private readonly IFFTChannelControlInterop _interop;

        #endregion

        #region Constructor

        public ControlViewModel(IFFTChannelControlInterop channelControlInterop)
        {
            _collection = new ObservableCollection<ItemViewModel>();
            
            _selectedCollection = new Dictionary<int, ItemViewModel>();
            _interop = channelControlInterop;
        } 
        #endregion


        #region public inteface
        public ObservableCollection<ItemViewModel> Collection
        {
            get { return _collection; }
        }

        public void UpdateViewModel(ChannelInfo channelInfo)
        {
            if (channelInfo == null)
            {
                return;
            }

            // The record is cleared along with the items so it can't point at leaves from the old
            // tree. Leaves that arrive already ticked are not added to it.
            _selectedCollection.Clear();
            Collection.Clear();

            foreach (var childItem in channelInfo.Collection)
            {
                UpdateItemViewModel(Collection, childItem);
            }
        }

        /// <summary>
        /// Wraps one top-level model item. A group's constructor builds its whole subtree, and
        /// items of any other kind are skipped.
        /// </summary>
        private void UpdateItemViewModel(ObservableCollection<ItemViewModel> collection, ChannelItem channelItem)
        {
            if (channelItem == null || collection == null)
            {
                return;
            }
            //construct model for leaf viewModel
            if (channelItem is LeafChannelItem)
            {
                var leafChannelItem = channelItem as LeafChannelItem;
                // Top-level items get a null parent.
                var viewModelChild = new LeafItemViewModel(null, leafChannelItem);
                collection.Add(viewModelChild);

            }//iterate again for child of group item
            else if (channelItem is GroupChannelItem)
            {
                var groupChannelItem = channelItem as GroupChannelItem;
                var viewModelChild = new GroupItemViewModel(null, groupChannelItem);
                collection.Add(viewModelChild);
            }
        }

        /// <summary>
        /// Only forgets the selection; the item tree stays as it is.
        /// </summary>
        public void Release()
        {
            _selectedCollection.Clear();
        }


        /// <summary>
        /// Host-driven change: sets the tick and keeps the selection record in step without asking
        /// the interop to approve. Leaves are found at the top level or by searching the groups.
        /// </summary>
        public void UpdateItemState(int channelIndex, bool state)
        {
            // For each top-level item, a leaf is used when its index matches, and a group is
            // searched depth-first. A match in every top-level item is changed, but the record
            // keeps the first leaf stored for that index.
            foreach (var item in Collection)
            {
                var leaf = item as LeafItemViewModel;
                if (leaf == null || leaf.ChannelIndex == channelIndex)
                {
                    var result = leaf ?? ((GroupItemViewModel)item).FindItemViewModel(channelIndex);
                    if (result != null)
                    {
                        // Unticking through this setter also resets the leaf's colour to black.
                        // The cap of eight is not checked here.
                        result.State = state;
                        if (state)
                        {
                            if (!_selectedCollection.ContainsKey(channelIndex))
                            {
                                _selectedCollection[channelIndex] = result;
                            }
                        }
                        else
                        {
                            if (_selectedCollection.ContainsKey(channelIndex))
                            {
                                _selectedCollection.Remove(channelIndex);
                            }
                        }
                    }
                }
            }
        }

        public void UpdateItemColor(int channelIndex, System.Windows.Media.Color color)
        {
            // Uses the same lookup as UpdateItemState, but only the colour changes and the record
            // is left untouched.
            foreach (var item in Collection)
            {
                var leaf = item as LeafItemViewModel;
                if (leaf == null || leaf.ChannelIndex == channelIndex)
                {
                    var result = leaf ?? ((GroupItemViewModel)item).FindItemViewModel(channelIndex);
                    if (result != null)
                    {
                        result.Color = color;
                    }
                }
            }
        }

        #endregion

        #region Relay Command

        /// <summary>
        /// A double-click only ticks. On a leaf that is already ticked it does nothing, so it never
        /// unticks.
        /// </summary>
        public void OnItemDblClick(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }

            if (!itemViewModel.State)
            {
                OnItemChecked(itemViewModel);
            }
        }
    
        
        public void OnItemChecked(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }

            var channelIndex = itemViewModel.ChannelIndex;
            // The cap is checked before the interop, so the host is not asked when the record is
            // full. With 7 recorded, 7 < 8 passes and an eighth is added; with 8 recorded, the
            // tick is refused and a message box is shown.
            if (CanBeCheckedEx(itemViewModel))
            {
                // If the host refuses, the tick is cleared and nothing is recorded.
                if (_interop != null && !_interop.OnSelect(channelIndex))
                {
                    if (itemViewModel.State)
                    {
                        itemViewModel.State = false;
                    }
                    return;
                }

                itemViewModel.State = true;
            }
            else
            {
                if (itemViewModel.State)
                {
                    itemViewModel.State = false;
                }
                return;
            }

            // A duplicate index keeps the leaf that was stored first.
            if (!_selectedCollection.ContainsKey(channelIndex))
            {
                _selectedCollection[channelIndex] = itemViewModel;
            }
        }

        public void OnItemUnChecked(LeafItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }

            var channelIndex = itemViewModel.ChannelIndex;
            // If the host refuses, the box is ticked again and the channel stays in the selection
            // record, still counting toward the limit.
            if (_interop != null && !_interop.OnUnSelect(channelIndex))
            {
                itemViewModel.State = true;
                return;
            }

            // The removal is skipped when the index was never recorded, for example for a leaf
            // that arrived ticked from UpdateViewModel.
            if (_selectedCollection.ContainsKey(channelIndex))
            {
                _selectedCollection.Remove(channelIndex);
            }
        }

        /// <summary>
        /// When the cap is reached, this shows the limit message and unticks the leaf.
        /// MessageBox.Show blocks until the message is dismissed.
        /// </summary>
        private bool CanBeCheckedEx(LeafItemViewModel itemViewModel)
        {
            if (!CanBeChecked())
            {
                var textToShow = ConstructMessage();
                System.Windows.MessageBox.Show(textToShow);
                itemViewModel.State = false;
                return false;
            }
            return true;
        }

        #endregion

        #region Internal Logic
        internal static class Constants
        {
            /// <summary>
            /// The most entries the selection record may hold when a user ticks a channel.
            /// </summary>
            public const int CanBeSelectedCount = 8; 
        }

        private bool CanBeChecked()
        {
            var selectedCount = _selectedCollection.Count;
            return selectedCount < Constants.CanBeSelectedCount;
        }

        /// <summary>
        /// Builds the text shown when the cap is hit, including the cap value and ending in a line
        /// break.
        /// </summary>
        private string ConstructMessage()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("If add new channel");
            stringBuilder.AppendLine(string.Format("will be out of the maximum channel count:{0}", Constants.CanBeSelectedCount));
            return stringBuilder.ToString();
        }
        #endregion

    }

}
