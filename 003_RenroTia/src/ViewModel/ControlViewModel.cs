/*
 * Holds the tree of channel view models shown by the control and a record of the selected leaves,
 * keyed by module id and then by channel index. UpdateViewModel rebuilds the tree from a
 * ChannelInfo. User actions arrive through OnItemChecked, OnItemUnChecked, OnItemDblClick and the
 * group handlers; these ask the host through IChannelControlInterop and undo the checkbox when the
 * host or the selection limit refuses. UpdateItemState and UpdateModuleItemState take state pushed
 * from the host and only update the tree and the record. The limit counts entries in the record,
 * so the check and uncheck paths also add leaves to it or remove them.
 */
using RenroTia.Interface1;
using RenroTia.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;

namespace RenroTia.ViewModel
{
    /// <summary>
    /// ControlViewModel use to control the interface ui display
    /// </summary>
    public class ControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Constants
        /// </summary>
        internal static class Constants 
        {
           /// <summary>
           /// Limit on selected leaves across all modules together; CanBeCheckedInAllModule
           /// compares the recorded count with it before each new check.
           /// </summary>
           public const int CanBeSelectedMaximumChannelCount = 60;
        }

        /// <summary>
        /// Module id maps to a dictionary of channel index to leaf. The uncheck paths remove an
        /// inner dictionary once it becomes empty, and the total number of inner entries is what
        /// the limit applies to.
        /// </summary>
        private readonly IDictionary<string, IDictionary<int, LeafItemViewModel>> _selectedCollection;
        /// <summary>
        /// Top-level view models bound by the control; groups hold their children in their own
        /// Collection.
        /// </summary>
        private readonly ObservableCollection<ItemViewModel> _collection;
        /// <summary>
        /// May be null; each interop call is guarded, and with no host every check or uncheck is
        /// accepted.
        /// </summary>
        private readonly IChannelControlInterop _interop;
       
        private bool _enabled = true;
        private bool _visible = true;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="channelControlInterop"></param>
        public ControlViewModel(IChannelControlInterop channelControlInterop)
        {
            _collection = new ObservableCollection<ItemViewModel>();
            _selectedCollection = new Dictionary<string, IDictionary<int, LeafItemViewModel>>();
            _interop = channelControlInterop;
        }

        /// <summary>
        /// Get the collection
        /// </summary>
        public ObservableCollection<ItemViewModel> Collection
        {
            get
            {
                return _collection;
            }
        }

        /// <summary>
        /// Enabled
        /// True: enaled control
        /// False: disabled control
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                // Pushes the flag to every leaf checkbox; group checkboxes are not bound to it, so
                // OnGroupItemChecked and OnGroupItemUnChecked put a clicked group box back, and
                // OnItemChecked, OnItemUnChecked and OnItemDblClick refuse work while disabled.
                _enabled = value;

                UpdateItemCheckState(Collection);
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

                UpdateItemVisible(Collection);
            }
        }

        /// <summary>
        /// UpdateItemVisible
        /// </summary>
        /// <param name="collection"></param>
        private void UpdateItemVisible(ObservableCollection<ItemViewModel> collection)
        {
            // Walks the tree depth first, giving each leaf the current flag and going down into
            // groups; group view models have no Visible property of their own.
            foreach (var model in collection)
            {
                if (model is LeafItemViewModel)
                {
                    var leafModel = model as LeafItemViewModel;
                    leafModel.Visible = _visible;
                }
                else if (model is GroupItemViewModel)
                {
                    var groupModel = model as GroupItemViewModel;
                    UpdateItemVisible(groupModel.Collection);
                }
            }
        }

        /// <summary>
        /// UpdateItemCheckState
        /// </summary>
        /// <param name="collection"></param>
        private void UpdateItemCheckState(ObservableCollection<ItemViewModel> collection)
        {
            // Same depth-first walk as UpdateItemVisible, but for each leaf's Enabled flag.
            foreach (var model in collection)
            {
                if (model is LeafItemViewModel)
                {
                    var leafModel = model as LeafItemViewModel;
                    leafModel.Enabled = _enabled;
                }
                else if (model is GroupItemViewModel)
                {
                    var groupModel = model as GroupItemViewModel;
                    UpdateItemCheckState(groupModel.Collection);
                }
            }
        }

        /// <summary>
        /// Update the view model
        /// </summary>
        /// <param name="channelInfo"></param>
        public void UpdateViewModel(ChannelInfo channelInfo)
        {
            if (channelInfo == null)
            {
                return;
            }

            // The tree and the selection record are both emptied before rebuilding, so the record
            // starts empty even when leaves arrive with State true from the ChannelInfo.
            Collection.Clear();
            _selectedCollection.Clear();
            // Each top-level item becomes a leaf or group view model with this object as parent;
            // the group constructor builds the nested children.
            foreach (var item in channelInfo.Collection)
            {
                //Create item view model
                UpdateItemViewModel(Collection, item);
            }
        }

        /// <summary>
        /// Update the ItemViewModel's state to make the state of ItemViewModel the same as corresponding custom UI widget used by module
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="state"></param>
        public void UpdateItemState(string moduleId, int channelIndex, bool state)
        {
            // Searches the tree for the one leaf with this module and channel and stops at the
            // first match.
            UpdateItemState(Collection, moduleId, channelIndex, state);
        }

        /// <summary>
        /// Update some module's all item state
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="state"></param>
        public void UpdateModuleItemState(string moduleId, bool state)
        {
           // Sets every leaf of the module that the walk reaches; the private overload shows where
           // the walk stops inside each collection.
           UpdateModuleItemState(Collection, moduleId, state); 
        }

        /// <summary>
        /// Clear all the selected item
        /// </summary>
        public void ClearSelectedItem()
        {
            // Only leaves whose State is still true are unchecked and reported to the host; leaves
            // already false are just dropped with the record at the end.
            foreach (var moduleChannel in _selectedCollection)
            {
                var channelCollection = moduleChannel.Value;

                if (channelCollection != null)
                {
                    foreach (var channel in channelCollection)
                    {
                        if (channel.Value.State)
                        {//Set to uncheck state
                            channel.Value.State = false;

                            var moduleId = channel.Value.ModuleId;
                            var channelIndex = channel.Value.ChannelIndex;
                            //If Ui unchecked then recover the state
                            if (_interop != null && !_interop.OnUnSelect(moduleId, channelIndex))
                            {
                                if (!channel.Value.State)
                                {
                                    channel.Value.State = true;
                                }

                                return;
                            }
                        }
                    }
                }
            }

            // Reached only when the host released every checked leaf.
            _selectedCollection.Clear();
        }

        /// <summary>
        /// Event handler item Dbl Mouse down
        /// </summary>
        /// <param name="itemViewModel"></param>
        public void OnItemDblClick(LeafItemViewModel itemViewModel)
        {
            // A double click only ever checks: a disabled control, a null item or an already
            // checked leaf is ignored, so it never unchecks.
            if (!_enabled)
            {
                return;
            }

            if (itemViewModel == null)
            {
                return;
            }

            if (itemViewModel.State)
            {
                return;
            }

            // Goes through the same limit and host checks as a click.
            this.OnItemChecked(itemViewModel);
        }

        /// <summary>
        /// Event handler item checked
        /// </summary>
        /// <param name="itemViewModel"></param>
        /// <returns></returns>
        public bool OnItemChecked(LeafItemViewModel itemViewModel)
        {
            // Returns true only when the leaf ends checked and recorded. On a limit or host
            // refusal it also sets State false, which rolls back a box the click had already
            // ticked. When disabled or given null it returns false without touching State.
            if (!_enabled)
            {
                return false;
            }

            if (itemViewModel == null)
            {
                return false;
            }

            var moduleId = itemViewModel.ModuleId;
            var channelIndex = itemViewModel.ChannelIndex;

            // The limit is tested first: with 60 leaves already recorded the message box shows and
            // the host is never asked; with 59 the host is asked, and a yes brings the count to
            // 60.
            if (CanBeChecked(itemViewModel))
            {
                if (_interop != null && !_interop.OnSelect(moduleId, channelIndex))
                {
                    if (itemViewModel.State)
                    {
                        itemViewModel.State = false;
                    }

                    return false;
                }

                // State may still be false here when the call comes from a double click, so it is
                // set true only after the host accepts.
                if (!itemViewModel.State)
                {
                    itemViewModel.State = true;
                }

            }
            else//if can't be selected, then don't do anything
            {
                if (itemViewModel.State)
                {
                    itemViewModel.State = false;
                }

                return false;
            }

            //Add checked model
            if (!_selectedCollection.ContainsKey(moduleId))
            {
                var channelCollection = new Dictionary<int, LeafItemViewModel>();
                _selectedCollection[moduleId] = channelCollection;
            }

            var dictionary = _selectedCollection[moduleId];
            if (!dictionary.ContainsKey(channelIndex))
            {
                dictionary[channelIndex] = itemViewModel;
            }

            return true;
        }

        /// <summary>
        /// Event handler item unchecked
        /// </summary>
        /// <param name="itemViewModel"></param>
        public void OnItemUnChecked(LeafItemViewModel itemViewModel)
        {
            // Unlike the check path there is no limit to test; only the host can refuse, and then
            // State is put back to true.
            if (!_enabled)
            {
                return;
            }

            if (itemViewModel == null)
            {
                return;
            }

            var moduleId = itemViewModel.ModuleId;
            var channelIndex = itemViewModel.ChannelIndex;

            if (_interop != null && !_interop.OnUnSelect(moduleId, channelIndex))
            {
                if (!itemViewModel.State)
                {
                    itemViewModel.State = true;
                }

                return;
            }

            // The record changes only after the host accepts. Removing a module's last channel
            // also removes the module key; for example, a module holding only channel 3 disappears
            // once 3 is cleared.
            if (_selectedCollection.ContainsKey(moduleId))
            {
                var channelCollection = _selectedCollection[moduleId];
                if (channelCollection != null)
                {
                    if (channelCollection.ContainsKey(channelIndex))
                    {
                        channelCollection.Remove(channelIndex);
                    }

                    if (channelCollection.Count <= 0)
                    {
                        _selectedCollection.Remove(moduleId);
                    }
                }
            }
        }

        /// <summary>
        /// Update the ItemViewModel
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="channelItem"></param>
        private void UpdateItemViewModel(ObservableCollection<ItemViewModel> collection, ChannelItem channelItem)
        {
            // Items of any other ChannelItem subclass are ignored.
            if (channelItem == null || collection == null)
            {
                return;
            }

            // Only one level is added here; each group view model builds its own children in its
            // constructor.
            if (channelItem is LeafChannelItem)
            {
                var leafChannelItem = channelItem as LeafChannelItem;
                var leafItemViewModel = new LeafItemViewModel(this, leafChannelItem);
                collection.Add(leafItemViewModel);
            }
            else if (channelItem is GroupChannelItem)
            {
                var groupChannelItem = channelItem as GroupChannelItem;
                var groupItemViewModel = new GroupItemViewModel(this, groupChannelItem);
                collection.Add(groupItemViewModel);
            }
        }

        /// <summary>
        /// Check item can be channeled
        /// The different osc module can't add too many channels
        /// </summary>
        /// <param name="itemViewModel"></param>
        /// <returns>
        /// True: can be checked
        /// False: can't be checked
        /// </returns>
        private bool CanBeChecked(LeafItemViewModel itemViewModel)
        {
            // Besides returning the answer, it shows a modal message box and clears the leaf's
            // State when the limit is reached.
            if (!CanBeCheckedInAllModule())
            {
                string message = ConstructMessage();

                MessageBox.Show(message);

                itemViewModel.State = false;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if can be checked in all module
        /// </summary>
        /// <returns></returns>
        private bool CanBeCheckedInAllModule()
        {
            // Counts entries over all modules; modules with no entry in the record count as zero.
            var count = 0;
            foreach (var moduleChannel in _selectedCollection)
            {
                var channelCollection = moduleChannel.Value;

                if (channelCollection != null)
                {
                    count += channelCollection.Count;
                }
            }

            // Strict less-than: the count may reach the limit, but a check that would pass it is
            // refused.
            return count < Constants.CanBeSelectedMaximumChannelCount;
        }

        /// <summary>
        /// Construct the warning message
        /// </summary>
        /// <returns></returns>
        private string ConstructMessage()
        {
            // Builds the text CanBeChecked shows, naming the limit value; AppendLine ends it with
            // a newline.
            var messageBuilder = new StringBuilder();

            messageBuilder.Append("If add new channel");
            messageBuilder.AppendLine(string.Format("will be out of the maximum channel count:{0}",Constants.CanBeSelectedMaximumChannelCount));

             return messageBuilder.ToString();
        }

        /// <summary>
        /// Update the ItemViewModel's state to make the state of ItemViewModel the same as corresponding custom UI widget used by module
        /// </summary>
        /// <remarks>
        /// Need it, or when info panel's state and widget's state is not the same
        /// </remarks>
        /// <param name="moduleId"></param>
        /// <param name="state"></param>
        private bool UpdateItemState(ObservableCollection<ItemViewModel> collection, string moduleId, int channelIndex, bool state)
        {
            // Returns true once the matching leaf is updated, which lets the recursive callers
            // stop; false means it was not found in this collection.
            foreach (var node in collection)
            {
                if (node is LeafItemViewModel)
                {
                    var viewModel = node as LeafItemViewModel;

                    // The scan of this collection ends at the first leaf from another module and
                    // returns false, so the caller moves on to its next sibling; leaves of the
                    // same module with another index are skipped and the scan goes on.
                    if (moduleId != viewModel.ModuleId)
                    {
                        return false;
                    }

                    if (channelIndex != viewModel.ChannelIndex)
                    {
                        continue;
                    }

                    // State is set directly, with no host call and no limit check; the record is
                    // then brought in line with it.
                    viewModel.State = state;

                    //Update selected collection
                    if (state)
                    {
                        if (!_selectedCollection.ContainsKey(moduleId))
                        {
                            var channelCollection = new Dictionary<int, LeafItemViewModel>();
                            _selectedCollection[moduleId] = channelCollection;
                        }

                        var dictionary = _selectedCollection[moduleId];
                        // The indexer assignment overwrites, so setting a leaf that is already
                        // recorded adds no second entry.
                        dictionary[channelIndex] = viewModel;

                    }
                    else if(_selectedCollection.ContainsKey(moduleId))
                    {
                        var channelCollection = _selectedCollection[moduleId];
                        if (channelCollection != null)
                        {
                            if (channelCollection.ContainsKey(channelIndex))
                            {
                                channelCollection.Remove(channelIndex);
                            }

                            if (channelCollection.Count <= 0)
                            {
                                _selectedCollection.Remove(moduleId);
                            }
                        }
                    }

                    return true;
                }
                else if (node is GroupItemViewModel)
                {
                    var groupModel = node as GroupItemViewModel;

                    // A group reports true only if the leaf was found inside it, which ends the
                    // whole search.
                    if (UpdateItemState(groupModel.Collection, moduleId, channelIndex, state))
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        #region state update for special
        /// <summary>
        /// Walks the tree and sets State on each leaf of the module it reaches, recording or
        /// removing each one as UpdateItemState does. It always returns false, and the recursive
        /// result is not looked at, so every group before a stopping leaf is visited.
        /// </summary>
        private bool UpdateModuleItemState(ObservableCollection<ItemViewModel> collection, string moduleId,  bool state)
        {
            foreach (var node in collection)
            {
                if (node is LeafItemViewModel)
                {
                    var viewModel = node as LeafItemViewModel;

                    // A leaf of another module stops the scan of this collection, including any
                    // groups after it; leaves of the module that came earlier are already set.
                    if (moduleId != viewModel.ModuleId)
                    {
                        return false;
                    }

                    viewModel.State = state;

                    var channelIndex = viewModel.ChannelIndex;

                    //Update selected collection
                    if (state)
                    {
                        if (!_selectedCollection.ContainsKey(moduleId))
                        {
                            var channelCollection = new Dictionary<int, LeafItemViewModel>();
                            _selectedCollection[moduleId] = channelCollection;
                        }

                        var dictionary = _selectedCollection[moduleId];
                        dictionary[channelIndex] = viewModel;

                    }
                    else if (_selectedCollection.ContainsKey(moduleId))
                    {
                        var channelCollection = _selectedCollection[moduleId];
                        if (channelCollection != null)
                        {
                            if (channelCollection.ContainsKey(channelIndex))
                            {
                                channelCollection.Remove(channelIndex);
                            }

                            if (channelCollection.Count <= 0)
                            {
                                _selectedCollection.Remove(moduleId);
                            }
                        }
                    }
                    
                }
                else if (node is GroupItemViewModel)
                {
                    var groupModel = node as GroupItemViewModel;

                    UpdateModuleItemState(groupModel.Collection, moduleId, state);
                }
            }

            return false;

        }
        #endregion

        #region group operation
        /// <summary>
        /// Checks each child in order and stops at the first one the limit or the host refuses,
        /// returning false. Children before it stay checked and those after it are not touched. For
        /// example, with 58 leaves recorded and four unchecked leaves in the group, the first two
        /// are checked and the third hits the limit.
        /// </summary>
        public bool OnGroupItemChecked(GroupItemViewModel groupViewModel)
        {
            //The root group should not be checked
            if (groupViewModel == null || groupViewModel.Name == "RootGroup")
            {
                return false;
            }

            // When disabled, the clicked group box is put back to unchecked and no child changes.
            if (!_enabled)
            {
                groupViewModel.State = false;
                return false;
            }

            foreach (var node in groupViewModel.Collection)
            {
                if (node is LeafItemViewModel)
                {
                    var leafNodeViewModel = node as LeafItemViewModel;
                    // Leaves that are already checked are skipped, so the host is not asked about
                    // them again.
                    if (leafNodeViewModel.State)
                    {
                        continue;
                    }

                    // Setting State first makes the leaf match a direct click; on a refusal
                    // OnItemChecked clears it again.
                    leafNodeViewModel.State = true;

                    if (!OnItemChecked(leafNodeViewModel))
                    {
                        return false;
                    }
                }
                else if (node is GroupItemViewModel)
                {
                    var groupNodeViewModel = node as GroupItemViewModel;
                    // Nested groups are ticked as well and handled recursively; a refusal inside
                    // one also ends this loop.
                    if (!groupNodeViewModel.State)
                    {
                        groupNodeViewModel.State = true;
                    }

                    if(!OnGroupItemChecked(groupNodeViewModel))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// There is no RootGroup test and no early stop here: each checked leaf is cleared and
        /// reported, and a host refusal only puts that one leaf back while the loop goes on.
        /// </summary>
        public void OnGroupItemUnChecked(GroupItemViewModel groupViewModel)
        {
            if (groupViewModel == null)
            {
                return;
            }

            if (!_enabled)
            {
                // When disabled, the box is put back to checked and no child changes.
                groupViewModel.State = true;
                return;
            }

            foreach (var node in groupViewModel.Collection)
            {
                if (node is LeafItemViewModel)
                {
                    var leafNodeViewModel = node as LeafItemViewModel;
                    if (leafNodeViewModel.State)
                    {
                        leafNodeViewModel.State = false;
                        OnItemUnChecked(leafNodeViewModel);
                    }
                }
                else if (node is GroupItemViewModel)
                {
                    var groupNodeViewModel = node as GroupItemViewModel;
                    if (groupNodeViewModel.State)
                    {
                        groupNodeViewModel.State = false;
                    }

                    // Recurses into every subgroup, whether its box was ticked or not, so leaves
                    // checked one by one inside it are cleared as well.
                    OnGroupItemUnChecked(groupNodeViewModel);
                }
            }
        }
        #endregion
    }
}
