/*
 * Keeps the bindable tree of module groups, optional sub-groups and channel leaves in Collection,
 * plus _selectedCollection, a per-module record of checked leaves capped at 60. Indexes containing
 * "_BIT" go into sub-groups of their own module, and those containing "_Persistence" go into
 * sub-groups of the first top-level group; the remove methods prune both tree and record. Checking
 * a leaf must pass the cap and then the host interop, and either refusal clears its State. Each
 * add or remove remeasures the widest leaf label and, on change, has every leaf re-read Width.
 * Enabled and Visible are pushed down the whole tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using IxvoDor.Interface1;
using IxvoDor.Utility;

namespace IxvoDor.ViewModel
{
    /// <summary>
    /// Class Name:ControlParameterViewModel
    /// Description:ViewModel for channel selection
    /// </summary>
    public class ControlParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// The cap on checked leaves summed over all modules. CanBeChecked() allows a check only
        /// while fewer than 60 are recorded, so 59 recorded lets one more through and 60 blocks the
        /// next.
        /// </summary>
        internal static class Constants
        {
            public const int CanBeSelectedCount = 60;
        }

        #region Fields
        /// <summary>
        /// The one leaf currently highlighted through IsSelected, separate from the checked State.
        /// SetActiveItemViewModel and UpdateActiveItemViewModel clear the old highlight before
        /// setting a new one.
        /// </summary>
        private ParameterItemViewModel _selectedViewModel = null;
        /// <summary>
        /// Checked leaves keyed by module id, then by channel index. Each path that removes a
        /// single key also drops a module whose inner dictionary becomes empty, so summing the
        /// inner counts in CanBeChecked() gives the number of recorded checks.
        /// </summary>
        private readonly IDictionary<string, IDictionary<string, LeafParameterItemViewModel>> _selectedCollection;
        private readonly ObservableCollection<ParameterItemViewModel> _collection = null;
        /// <summary>
        /// Host callbacks. When null, ChannelMode, OnItemChecked and OnItemUnChecked skip the host
        /// and proceed as if it had agreed.
        /// </summary>
        private readonly IChannelParameterControlInterop _interop = null;
        private bool _visible = false;
        private bool _enabled = true;
        /// <summary>
        /// Starts at 200, the same fallback ParameterItemViewModel.Width uses, until the first add
        /// or remove replaces it with a measured value.
        /// </summary>
        private int _maximumItemWidth = 200;
        private int _channelMode = 5;
        #endregion

        #region Constructor

        // constructor
        public ControlParameterViewModel(IChannelParameterControlInterop channelParameterControlInterop)
        {
            _selectedViewModel = null;
            _collection = new ObservableCollection<ParameterItemViewModel>();
            _selectedCollection =  new Dictionary<string, IDictionary<string, LeafParameterItemViewModel>>();
            _interop = channelParameterControlInterop;
        }
        #endregion

        #region Properties
        public IList<string> ChannelModeCollection
        {
            get { return StaticData.ModeList; }
        }

        public int ChannelMode
        {
            get { return _channelMode; }
            set
            {
                // An unchanged value returns early, so the host hears nothing and no
                // PropertyChanged is raised. Otherwise the host is told before the field changes.
                if (_channelMode == value)
                {
                    return;
                }
                if (_interop != null)
                {
                    _interop.OnChannelModeChanged(value);                    
                }
                this._channelMode = value;
                OnPropertyChanged("ChannelMode");
            }
        }

        /// <summary>
        /// Data source
        /// </summary>
        public ObservableCollection<ParameterItemViewModel> Collection
        {
            get { return _collection; }
        }

        /// <summary>
        /// Rewalks the tree on every set, even when the value is unchanged, and raises no
        /// PropertyChanged for Enabled itself. Items added later still start enabled, because
        /// ParameterItemViewModel's constructor sets true.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                this._enabled = value;
                EnableItemControl(Collection);
            }
        }

        /// <summary>
        /// Like Enabled, this pushes _visible to every group and leaf on each set without notifying
        /// for Visible itself. Items added later start visible.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                this._visible = value;
                ShowItemControl(Collection);
            }
        }

        /// <summary>
        /// Raises no change of its own. The view learns of a new value only through the Width
        /// notifications that UpdateWidthChanged(collection) sends to the leaves.
        /// </summary>
        public int MaximumItemWidth
        {
            get { return _maximumItemWidth;}
        }
        #endregion

        #region Methods

        #region CalculateWidth
        /// <summary>
        /// Depth-first scan that raises width to the widest leaf label; group names are not
        /// measured. Example: starting at -1 with leaves measuring 120 and 140, width ends at 140.
        /// </summary>
        private void GetMaximumItemWidth(ObservableCollection<ParameterItemViewModel> collection, ref int width)
        {
            foreach (ParameterItemViewModel model in collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    int textWidth = GetTextWidth(leafParameterItemViewModel.Name, leafParameterItemViewModel.IsSelected);
                    if (textWidth > width)
                    {
                        width = textWidth;
                    }
                }
                else if ((model as GroupParameterItemViewModel )!= null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    GetMaximumItemWidth(groupParameterItemViewModel.Collection, ref width);
                }
            }
        }

        private void UpdateWidthChanged()
        {
            // Starting at -1 means an empty tree yields -1, and that value is stored as the
            // maximum.
            int width = -1;
            GetMaximumItemWidth(_collection, ref width);
            // Leaves are notified only when the maximum actually changes, so adding a short label
            // to a wider tree costs one scan and no notifications.
            if (_maximumItemWidth != width)
            {
                _maximumItemWidth = width;
                UpdateWidthChanged(_collection);
            }
        }

        /// <summary>
        /// Only leaves get a Width notification; groups are walked into but not notified.
        /// </summary>
        private void UpdateWidthChanged(ObservableCollection<ParameterItemViewModel> collection)
        {            
            foreach (ParameterItemViewModel model in collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    leafParameterItemViewModel.OnPropertyChanged("Width");
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    UpdateWidthChanged(groupParameterItemViewModel.Collection);
                }
            }
        }

        /// <summary>
        /// Measures the label in the "simsun" typeface at size 18, or 22 for a highlighted leaf,
        /// and truncates the result to int. A long highlighted label can therefore set the maximum.
        /// </summary>
        private int GetTextWidth(string text, bool isSelected)
        {
            double fontSize = 18;
            if (isSelected)
            {
                fontSize = 22;
            }
            FormattedText formattedText = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("simsun"),
                fontSize,
                Brushes.Black
                );
            return (int)formattedText.Width;
        }
        #endregion

        /// <summary>
        /// Copies _enabled onto every leaf and group at each depth. ParameterItemViewModel.Enabled
        /// raises PropertyChanged only for items whose value differs.
        /// </summary>
        private void EnableItemControl(ObservableCollection<ParameterItemViewModel> collection)
        {
            foreach (ParameterItemViewModel model in collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    leafParameterItemViewModel.Enabled = _enabled;
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    groupParameterItemViewModel.Enabled = _enabled;
                    EnableItemControl(groupParameterItemViewModel.Collection);
                }
            }
        }

        /// <summary>
        /// Same walk as EnableItemControl, but copies _visible.
        /// </summary>
        private void ShowItemControl(ObservableCollection<ParameterItemViewModel> collection)
        {
            foreach (ParameterItemViewModel model in collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    leafParameterItemViewModel.Visible = _visible;
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    groupParameterItemViewModel.Visible = _visible;
                    ShowItemControl(groupParameterItemViewModel.Collection);
                }
            }
        }

        /// <summary>
        /// Host-driven highlight. The previous leaf loses IsSelected first. The new leaf is then
        /// looked up by module id among the top-level groups and by channelIndex inside that group.
        /// If either lookup fails, no leaf is highlighted, yet _selectedViewModel still refers to
        /// the old leaf.
        /// </summary>
        public void SetActiveItemViewModel(string moduleId, string channelIndex)
        {
            if (_selectedViewModel != null)
            {
                LeafParameterItemViewModel item = (_selectedViewModel as LeafParameterItemViewModel);
                if (item != null)
                {
                    item.IsSelected = false;
                }
            }
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel != null)
            {
                LeafParameterItemViewModel leafItemViewModel = groupItemViewModel.FindItemViewModel(channelIndex);
                if (leafItemViewModel != null)
                {
                    leafItemViewModel.IsSelected = true;
                    _selectedViewModel = leafItemViewModel;
                }
            }
        }

        public void UpdateActiveItemViewModel(LeafParameterItemViewModel leafItemViewModel)
        {
            // A null leaf is ignored. Passing the current active leaf again highlights it again,
            // since a host refusal in OnSelectedItemChanged may have cleared its highlight.
            if (leafItemViewModel == null)
            {
                return;
            }
            if (_selectedViewModel != leafItemViewModel || !leafItemViewModel.IsSelected)
            {
                LeafParameterItemViewModel item = (_selectedViewModel as LeafParameterItemViewModel);
                if (leafItemViewModel == item)
                {
                    leafItemViewModel.IsSelected = true;
                    return;
                }
                // The old leaf is unhighlighted before the new one is highlighted and recorded,
                // which keeps a single highlighted leaf.
                if (item != null)
                {
                    item.IsSelected = false;
                }
                leafItemViewModel.IsSelected = true;
                _selectedViewModel = leafItemViewModel;
            }
        }

        /// <summary>
        /// Entry point for a new channel. Indexes containing "_BIT" (tested first, with an ordinal,
        /// case-sensitive match) or "_Persistence" take their own paths. A plain index gets a leaf
        /// in its module's top-level group, which is created on first use with this controller as
        /// parent and an empty group id. No duplicate check is made, so adding the same index twice
        /// gives two leaves.
        /// </summary>
        public void AddItemViewModel(string moduleId, string channelIndex, string moduleName, string channelName)
        {
            if (channelIndex.Contains("_BIT"))
            {
                AddBitItemViewModel(moduleId, channelIndex, moduleName, channelName);
                return;
            }
            if (channelIndex.Contains("_Persistence"))
            {
                AddPersistenceItemViewModel(moduleId, channelIndex, moduleName, channelName);
                return;
            }
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel == null)
            {
                groupItemViewModel = new GroupParameterItemViewModel(_interop, this, moduleId, moduleName, string.Empty);
                Collection.Add(groupItemViewModel);
            }
            LeafParameterItemViewModel leafItemViewModel = new LeafParameterItemViewModel(_interop, groupItemViewModel, channelName, channelIndex, true);
            groupItemViewModel.Collection.Add(leafItemViewModel);            
            // Remeasures after every add so that MaximumItemWidth covers the new label.
            UpdateWidthChanged();
        }

        /// <summary>
        /// Splitting "X_BIT3" gives prefix "X" and suffix "3". The prefix is the sub-group id
        /// within the module, and the leaf is named "3:" plus channelName but keeps the full index.
        /// The sub-group's caption comes from the host through OnGetChannelName when the first bit
        /// of that prefix arrives. An index containing "_BIT" more than once splits into three or
        /// more parts and adds nothing, though the module group may already have been created.
        /// </summary>
        private void AddBitItemViewModel(string moduleId, string channelIndex, string moduleName, string channelName)
        {
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel == null)
            {
                groupItemViewModel = new GroupParameterItemViewModel(_interop, this, moduleId, moduleName, string.Empty);
                Collection.Add(groupItemViewModel);
            }
            string[] strings = Regex.Split(channelIndex, "_BIT");
            if (strings.Length == 2)
            {
                GroupParameterItemViewModel subGroupItemViewModel = FindGroupItemInModule(moduleId, strings[0]);
                if (subGroupItemViewModel == null)
                {
                    string groupName = _interop.OnGetChannelName(moduleId, channelIndex);
                    subGroupItemViewModel = new GroupParameterItemViewModel(_interop, groupItemViewModel, moduleId,
                                                                            groupName, strings[0]);
                    channelName = strings[1] + ":" + channelName;
                    LeafParameterItemViewModel leafItemViewModel = new LeafParameterItemViewModel(_interop, subGroupItemViewModel, channelName, 
                                                                                                  channelIndex, false);
                    // The first leaf is added to the new sub-group before the sub-group joins the
                    // module, so the sub-group enters the tree already holding that leaf.
                    subGroupItemViewModel.Collection.Add(leafItemViewModel);
                    groupItemViewModel.Collection.Add(subGroupItemViewModel);
                }
                else
                {
                    channelName = strings[1] + ":" + channelName;
                    LeafParameterItemViewModel leafItemViewModel = new LeafParameterItemViewModel(_interop, subGroupItemViewModel, channelName, 
                                                                                                  channelIndex, false);
                    subGroupItemViewModel.Collection.Add(leafItemViewModel);
                }
            }
            UpdateWidthChanged();
        }

        /// <summary>
        /// Persistence channels attach to the first top-level group in Collection, whatever
        /// moduleId they carry; a group with this moduleId is created only when the tree has none.
        /// Splitting "P_Persistence2" gives prefix "P", which names the sub-group and becomes the
        /// leaf's channel index, and suffix "2", which gives the name "History:2"; a suffix of "0"
        /// gives "Current". The real moduleId and the suffix are kept on the leaf as
        /// PersistenceModuleGuid and PersistenceIndex.
        /// </summary>
        private void AddPersistenceItemViewModel(string moduleId, string channelIndex, string moduleName, string channelName)
        {
            GroupParameterItemViewModel groupItemViewModel = FindFirstGroupItemViewModel();
            if (groupItemViewModel == null)
            {
                groupItemViewModel = new GroupParameterItemViewModel(_interop, this, moduleId, moduleName, string.Empty);
                Collection.Add(groupItemViewModel);
            }
            string firstModuleId = groupItemViewModel.ModuleId;
            string[] strings = Regex.Split(channelIndex, "_Persistence");
            if (strings.Length == 2)
            {
                GroupParameterItemViewModel subGroupItemViewModel = FindGroupItemInModule(firstModuleId, strings[0]);
                if (subGroupItemViewModel == null)
                {
                    string groupName = _interop.OnGetChannelName(firstModuleId, channelIndex);
                    subGroupItemViewModel = new GroupParameterItemViewModel(_interop, groupItemViewModel, 
                                                                            firstModuleId, groupName, strings[0]);
                    // Marks the sub-group so that UpdatePersistenceGroup manages its leaves.
                    subGroupItemViewModel.IsPersistenceChannelGroup = true;
                    groupItemViewModel.Collection.Add(subGroupItemViewModel);
                }
                channelName = "History:" + strings[1];
                if (strings[1].Equals("0"))
                {
                    channelName = "Current";
                }
                LeafParameterItemViewModel leafItemViewModel = new LeafParameterItemViewModel(_interop, subGroupItemViewModel, channelName,
                                                                                              strings[0], false);
                leafItemViewModel.IsPersistenceLeaf = true;
                leafItemViewModel.PersistenceModuleGuid = moduleId;
                leafItemViewModel.PersistenceIndex = strings[1];
                // int.Parse throws on a non-numeric suffix, which can happen after the sub-group
                // was added but before the leaf is. Suffixes 0 and 1 start with State set to true
                // directly, without OnItemChecked, so the host is not asked and nothing is
                // recorded in _selectedCollection.
                int nNum = int.Parse(strings[1]);
                if(nNum <= 1)
                {
                    leafItemViewModel.State = true;
                }
                subGroupItemViewModel.Collection.Add(leafItemViewModel);
            }
            UpdateWidthChanged();
        }

        /// <summary>
        /// A "_BIT" index hands its prefix to RemoveGroup; any other index goes to Remove. The
        /// module group leaves the tree once it has no children. The record is pruned by the exact
        /// channelIndex even when no module group is found.
        /// </summary>
        public void RemoveItemViewModel(string moduleId, string channelIndex)
        {
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel != null)
            {
                string[] strings = Regex.Split(channelIndex, "_BIT");
                if (strings.Length == 2)
                {
                    groupItemViewModel.RemoveGroup(strings[0]);
                }
                else
                {
                    groupItemViewModel.Remove(channelIndex);
                }
                if (groupItemViewModel.Collection.Count <= 0)
                {
                    Collection.Remove(groupItemViewModel);
                }
            }
            if (_selectedCollection.ContainsKey(moduleId))
            {
                IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                if (dictionary.ContainsKey(channelIndex))
                {
                    dictionary.Remove(channelIndex);
                }
                if (dictionary.Count <= 0)
                {
                    _selectedCollection.Remove(moduleId);
                }
            }
            UpdateWidthChanged();
        }

        /// <summary>
        /// Does not take the leaf out of the group. The group is dropped from the tree only if it
        /// already has no children, and the leaf is read for its ChannelIndex only when its module
        /// has a record.
        /// </summary>
        public void RemoveItemViewModel(GroupParameterItemViewModel groupItemViewModel, LeafParameterItemViewModel leafParameterItemViewModel)
        {
            if (groupItemViewModel != null)
            {
                string moduleId = groupItemViewModel.ModuleId;
                if (groupItemViewModel.Collection.Count <= 0)
                {
                    Collection.Remove(groupItemViewModel);
                }
                if (_selectedCollection.ContainsKey(moduleId))
                {
                    IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                    string channelIndex = leafParameterItemViewModel.ChannelIndex;
                    if (dictionary.ContainsKey(channelIndex))
                    {
                        dictionary.Remove(channelIndex);
                    }
                    if (dictionary.Count <= 0)
                    {
                        _selectedCollection.Remove(moduleId);
                    }
                }
            }
            UpdateWidthChanged();
        }

        /// <summary>
        /// Drops the whole module group and its entire record, which frees those entries toward the
        /// cap of 60.
        /// </summary>
        public void RemoveItemViewModel(GroupParameterItemViewModel groupItemViewModel)
        {
            if (groupItemViewModel != null)
            {
                string moduleId = groupItemViewModel.ModuleId;
                Collection.Remove(groupItemViewModel);

                if (_selectedCollection.ContainsKey(moduleId))
                {
                    IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                    dictionary.Clear();
                    _selectedCollection.Remove(moduleId);
                }
            }
            UpdateWidthChanged();
        }

        /// <summary>
        /// Empties both record and tree without remeasuring width, calling the host or clearing
        /// _selectedViewModel.
        /// </summary>
        public void Release()
        {
            _selectedCollection.Clear();
            Collection.Clear();
        }

        /// <summary>
        /// Applies a state decided elsewhere. The group updates its leaf, then the record is
        /// adjusted directly, with no host call and no cap check. Only top-level groups are
        /// searched.
        /// </summary>
        public void UpdateItemState(string moduleId, string channelIndex, bool state)
        {
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel != null)
            {
                groupItemViewModel.UpdateItemState(channelIndex, state);
                LeafParameterItemViewModel leafItem = groupItemViewModel.FindItemViewModel(channelIndex);
                if (state)
                {
                    if (!_selectedCollection.ContainsKey(moduleId))
                    {
                        _selectedCollection[moduleId] = new Dictionary<string, LeafParameterItemViewModel>();
                    }
                    IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                    // If the group finds no leaf, the key is still recorded, with a null value,
                    // and it counts toward the cap.
                    dictionary[channelIndex] = leafItem;
                }
                else
                {
                    if (_selectedCollection.ContainsKey(moduleId))
                    {
                        IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                        if (dictionary.ContainsKey(channelIndex))
                        {
                            dictionary.Remove(channelIndex);
                        }
                        if (dictionary.Count <= 0)
                        {
                            _selectedCollection.Remove(moduleId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards a colour to the module's top-level group; an unknown module is ignored.
        /// </summary>
        public void UpdateItemColor(string moduleId, string channelIndex, Color color)
        {
            GroupParameterItemViewModel groupItemViewModel = FindGroupItemViewModel(moduleId);
            if (groupItemViewModel != null)
            {
                groupItemViewModel.UpdateItemColor(channelIndex, color);
            }
        }

        /// <summary>
        /// A double-click only checks: a leaf that is already checked is left alone and never
        /// unchecked here.
        /// </summary>
        public void OnItemDblClick(LeafParameterItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }
            if (itemViewModel.State)
            {   // if the item is checked, do nothing
                return;
            }
            OnItemChecked(itemViewModel);
        }

        /// <summary>
        /// Checks a leaf in this order: cap, then host, then record. Callers may set State to true
        /// first, and any refusal sets it back to false. With 60 entries recorded, CanBeChecked
        /// shows the limit message and the call ends; with fewer, OnSelect returning false also
        /// ends it.
        /// </summary>
        public void OnItemChecked(LeafParameterItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }
            string moduleId = itemViewModel.ModuleId;
            string channelIndex = itemViewModel.ChannelIndex;

            if (!CanBeChecked(itemViewModel))
            {
                if (itemViewModel.State)
                {
                    itemViewModel.State = false;
                }
                return;
            }
            else
            {
                if (_interop != null)
                {
                    if (!_interop.OnSelect(moduleId, channelIndex))
                    {
                        if (itemViewModel.State)
                        {
                            itemViewModel.State = false;
                        }
                        return;
                    }
                }
                // With a null interop the check is accepted without asking anyone.
                itemViewModel.State = true;
            }
            if (!_selectedCollection.ContainsKey(moduleId))
            {
                _selectedCollection[moduleId] = new Dictionary<string, LeafParameterItemViewModel>();
            }
            IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
            // An existing key is kept, so checking a channel that is already recorded does not
            // replace its stored leaf.
            if (!dictionary.ContainsKey(channelIndex))
            {
                dictionary[channelIndex] = itemViewModel;
            }
        }

        /// <summary>
        /// Callers clear State before calling. If the host refuses, State is set back to true and
        /// the entry stays recorded.
        /// </summary>
        public void OnItemUnChecked(LeafParameterItemViewModel itemViewModel)
        {
            if (itemViewModel == null)
            {
                return;
            }
            string moduleId = itemViewModel.ModuleId;
            string channelIndex = itemViewModel.ChannelIndex;
            // A host refusal restores State and keeps the record; a null interop always proceeds.
            if (_interop != null)
            {
                if (!_interop.OnUnSelect(moduleId, channelIndex))
                {
                    itemViewModel.State = true;
                    return;
                }
            }

            // Removes the key and drops the module once its dictionary is empty, which lowers the
            // count CanBeChecked() sees.
            if (_selectedCollection.ContainsKey(moduleId))
            {
                IDictionary<string, LeafParameterItemViewModel> dictionary = _selectedCollection[moduleId];
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey(channelIndex))
                    {
                        dictionary.Remove(channelIndex);
                    }
                    if (dictionary.Count <= 0)
                    {
                        _selectedCollection.Remove(moduleId);
                    }
                }
            }
        }

        /// <summary>
        /// Checks every descendant. Each unchecked leaf gets State true and then OnItemChecked,
        /// which can set it back. Sub-groups get State true and are walked whether or not their
        /// leaves were accepted. Once the cap is reached, each further leaf shows its own message
        /// box.
        /// </summary>
        public void OnGroupItemChecked(GroupParameterItemViewModel groupViewModel)
        {
            if (groupViewModel == null)
            {
                return;
            }
            foreach (ParameterItemViewModel model in groupViewModel.Collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    if (!leafParameterItemViewModel.State)
                    {
                        leafParameterItemViewModel.State = true;
                        OnItemChecked(leafParameterItemViewModel);
                    }                 
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    if (!groupParameterItemViewModel.State)
                    {
                        groupParameterItemViewModel.State = true;
                    }
                    OnGroupItemChecked(groupParameterItemViewModel);
                }
            }
        }


        /// <summary>
        /// Walks the group exactly as OnGroupItemChecked(groupViewModel) does, and recursion into
        /// sub-groups goes through that overload.
        /// </summary>
        public void OnGroupItemChecked(GroupParameterItemViewModel groupViewModel, ArrayList selctedPersistenceChannel)
        {
            if (groupViewModel == null)
            {
                return;
            }
            foreach (ParameterItemViewModel model in groupViewModel.Collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    if (!leafParameterItemViewModel.State)
                    {
                        leafParameterItemViewModel.State = true;
                        OnItemChecked(leafParameterItemViewModel);
                    }
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    if (!groupParameterItemViewModel.State)
                    {
                        groupParameterItemViewModel.State = true;
                    }
                    OnGroupItemChecked(groupParameterItemViewModel);
                }
            }
        }

        /// <summary>
        /// Mirror of OnGroupItemChecked. Each checked leaf gets State false and then
        /// OnItemUnChecked, which sets it back to true if the host refuses. Sub-groups get State
        /// false and are walked regardless.
        /// </summary>
        public void OnGroupItemUnChecked(GroupParameterItemViewModel groupViewModel)
        {
            if (groupViewModel == null)
            {
                return;
            }
            foreach (ParameterItemViewModel model in groupViewModel.Collection)
            {
                if ((model as LeafParameterItemViewModel) != null)
                {
                    var leafParameterItemViewModel = (model as LeafParameterItemViewModel);
                    if (leafParameterItemViewModel.State)
                    {
                        leafParameterItemViewModel.State = false;
                        OnItemUnChecked(leafParameterItemViewModel);
                    }
                }
                else if ((model as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (model as GroupParameterItemViewModel);
                    if (groupParameterItemViewModel.State)
                    {
                        groupParameterItemViewModel.State = false;                            
                    }
                    OnGroupItemUnChecked(groupParameterItemViewModel);
                }
            }
        }
        #endregion


        #region Helper

        /// <summary>
        /// Returns the first top-level group whose ModuleId matches by string value, or null;
        /// nested groups are not searched.
        /// </summary>
        private GroupParameterItemViewModel FindGroupItemViewModel(string moduleId)
        {
            foreach (ParameterItemViewModel model in _collection)
            {
                if (!(model is GroupParameterItemViewModel))
                {
                    continue;
                }
                GroupParameterItemViewModel groupItemViewModel = (model as GroupParameterItemViewModel);
                if (groupItemViewModel.ModuleId == moduleId)
                {
                    return groupItemViewModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first group in Collection order, or null for an empty tree; top-level leaves
        /// are skipped.
        /// </summary>
        private GroupParameterItemViewModel FindFirstGroupItemViewModel()
        {
            foreach (ParameterItemViewModel model in _collection)
            {
                if (!(model is GroupParameterItemViewModel))
                {
                    continue;
                }
                GroupParameterItemViewModel groupItemViewModel = (model as GroupParameterItemViewModel);
                return groupItemViewModel;
            }
            return null;
        }

        /// <summary>
        /// Searches the direct child groups of each top-level group with the given ModuleId and
        /// returns the first whose GroupId matches, or null. Deeper groups are not searched.
        /// </summary>
        private GroupParameterItemViewModel FindGroupItemInModule(string moduleId, string groupId)
        {
            foreach (ParameterItemViewModel model in _collection)
            {
                if (!(model is GroupParameterItemViewModel))
                {
                    continue;
                }
                GroupParameterItemViewModel groupItemViewModel = (model as GroupParameterItemViewModel);

                if (groupItemViewModel.ModuleId != moduleId)
                {
                    continue;
                }
                foreach (ParameterItemViewModel subModel in groupItemViewModel.Collection)
                {
                    if (!(subModel is GroupParameterItemViewModel))
                    {
                        continue;
                    }
                    GroupParameterItemViewModel subGroupItemViewModel = (subModel as GroupParameterItemViewModel);

                    if (subGroupItemViewModel.GroupId == groupId)
                    {
                        return subGroupItemViewModel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// On refusal, shows a modal message box that blocks until dismissed, then clears the
        /// leaf's State.
        /// </summary>
        private bool CanBeChecked(LeafParameterItemViewModel itemViewModel)
        {
            if (!CanBeChecked())
            {
                string message = ConstructMessage();
                MessageBox.Show(message);
                itemViewModel.State = false;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Counts every recorded entry across modules; a null inner dictionary counts as zero.
        /// </summary>
        private bool CanBeChecked()
        {
            int count = 0;
            foreach (KeyValuePair<string, IDictionary<string, LeafParameterItemViewModel>> pair in _selectedCollection)
            {
                IDictionary<string, LeafParameterItemViewModel> dictionary = pair.Value;
                if (dictionary != null)
                {
                    count += dictionary.Count;
                }
            }
            return count < Constants.CanBeSelectedCount;
        }

        /// <summary>
        /// Builds the refusal text naming the cap, ending with the line break added by AppendLine.
        /// </summary>
        private string ConstructMessage()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("If add new channel");
            builder.AppendLine(string.Format("will be out of the maximum channel count:{0}", Constants.CanBeSelectedCount));
            return builder.ToString();
        }
        #endregion


        /// <summary>
        /// Within every checked persistence group, a leaf is checked exactly when its
        /// PersistenceIndex is in the list.
        /// </summary>
        public void UpdatePersistenceGroup(ArrayList selctedPersistenceChannel)
        {
            // Looks only one level down, at sub-groups that are both checked and marked as
            // persistence groups.
            foreach (ParameterItemViewModel model in _collection)
            {
                if ((model is GroupParameterItemViewModel))
                {
                    GroupParameterItemViewModel groupItemViewModel = (model as GroupParameterItemViewModel);
                    foreach (ParameterItemViewModel subModel in groupItemViewModel.Collection)
                    {
                        if ((subModel is GroupParameterItemViewModel))
                        {
                            GroupParameterItemViewModel subGroupItemViewModel = (subModel as GroupParameterItemViewModel);
                            if (subGroupItemViewModel.State && subGroupItemViewModel.IsPersistenceChannelGroup)
                            {
                                foreach (ParameterItemViewModel item in subGroupItemViewModel.Collection)
                                {
                                    if (item is LeafParameterItemViewModel)
                                    {
                                        LeafParameterItemViewModel leafItemViewModel = (item as LeafParameterItemViewModel);
                                        // ArrayList.IndexOf compares with Equals, so list elements
                                        // must be strings such as "2" to match PersistenceIndex. A
                                        // boxed int 2 would never match, and the leaf would be
                                        // unchecked.
                                        if (selctedPersistenceChannel.IndexOf(leafItemViewModel.PersistenceIndex) != -1)
                                        {
                                            if (!leafItemViewModel.State)
                                            {
                                                // State is set before OnItemChecked and
                                                // OnItemUnChecked, as they expect, and a refusal can
                                                // revert it.
                                                leafItemViewModel.State = true;
                                                OnItemChecked(leafItemViewModel);
                                            }
                                        }
                                        else
                                        {
                                            if (leafItemViewModel.State)
                                            {                                                
                                                leafItemViewModel.State = false;
                                                OnItemUnChecked(leafItemViewModel);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
