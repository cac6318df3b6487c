/*
 * A group node in the channel tree. Its Collection holds leaves and nested groups, and leaves are
 * found by channel index through a recursive search. RemoveItem, the override of the base removal,
 * first asks the host through the interop. It then detaches this group from its
 * ControlParameterViewModel or parent group and clears its children. Remove and RemoveGroup drop
 * children from the tree and can tell a ControlParameterViewModel parent about it. State is a
 * check flag that starts true, and checking any child leaf sets it back to true.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using IxvoDor.Interface1;
using System.Windows.Media;

namespace IxvoDor.ViewModel
{
    public class GroupParameterItemViewModel : ParameterItemViewModel
    {
        #region Constructor

        public GroupParameterItemViewModel(IChannelParameterControlInterop interop,
                                           ViewModelBase parent,
                                           string moduleId,
                                           string name,
                                           string groupId)
            : base(interop,parent,name)
        {
            _moduleId = moduleId;
            _collection = new ObservableCollection<ParameterItemViewModel>();
            _groupId = groupId;
            // A new group starts checked and is not a persistence group until
            // IsPersistenceChannelGroup is set.
            _state = true;
            _persistenceChannelGroup = false;
        }
        #endregion

        #region Property Name

        private static class PropertyName
        {
            public const string State = "State";
        }
        #endregion

        #region Public Properties

        public ObservableCollection<ParameterItemViewModel> Collection
        {
            get
            {
                return _collection;
            }
        }

        public override string ModuleId
        {
            get
            {
                return _moduleId;
            }
        }

        public string GroupId
        {
            get
            {
                return _groupId;
            }
        }

        public bool State
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state == value)
                    return;

                _state = value;

                OnPropertyChanged(PropertyName.State);
            }
        }

        /// <summary>
        /// Plain flag with no change notification. The control reads it to decide whether a checked
        /// group only resends the persistence list.
        /// </summary>
        public bool IsPersistenceChannelGroup
        {
            get
            {
                return _persistenceChannelGroup;
            }
            set
            {
                _persistenceChannelGroup = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Searches nested groups too, and removes the leaf from whichever group holds it. The
        /// parent view model is told only when a leaf was found.
        /// </summary>
        public void Remove(string channelIndex)
        {
            LeafParameterItemViewModel l = FindItemViewModel(channelIndex);
            if(l != null)
            {
                // Collection.Remove returns false when the leaf lives in a nested group. The loop
                // then finds the child group whose recursive search returns that same instance and
                // lets it remove the leaf.
                if (!Collection.Remove(l))
                {
                    foreach (ParameterItemViewModel p in Collection)
                    {
                        GroupParameterItemViewModel group = p as GroupParameterItemViewModel;
                        if (group != null && group.FindItemViewModel(channelIndex) == l)
                        {
                            group.Remove(channelIndex);
                            break;
                        }
                    }
                }
            }

            // Runs after the leaf has left the collection, and passes both this group and the
            // removed leaf.
            ControlParameterViewModel c = Parent as ControlParameterViewModel;
            if (c != null && l != null)
            {
                c.RemoveItemViewModel(this, l);
            }
        }

        /// <summary>
        /// Clears the nested group's children before detaching it. The empty check runs even when
        /// no group matched, so an already empty group asks its ControlParameterViewModel parent to
        /// remove it.
        /// </summary>
        public void RemoveGroup(string groupId)
        {
            GroupParameterItemViewModel g = FindGroupItemViewModel(groupId);
            if (g != null)
            {
                g.Collection.Clear();
                Collection.Remove(g);
            }

            if (Collection.Count == 0)
            {
                ControlParameterViewModel c = Parent as ControlParameterViewModel;
                if (c != null)
                    c.RemoveItemViewModel(this);
            }
        }

        /// <summary>
        /// A disabled group does nothing. With an interop, a non-empty GroupId is sent to OnRemove
        /// in place of a channel index, and an empty one goes to OnRemoveModule. A false answer
        /// stops the removal. With no interop, removal goes ahead without asking. The own
        /// collection is cleared last, after the parent has dropped this group.
        /// </summary>
        protected override void RemoveItem()
        {
            if (!Enabled)
                return;

            bool bRemove = true;
            if(Interop != null)
            {
                if (GroupId != "")
                    bRemove = Interop.OnRemove(ModuleId, GroupId);
                else
                    bRemove = Interop.OnRemoveModule(ModuleId);
            }
            if (!bRemove)
                return;

            ControlParameterViewModel c = Parent as ControlParameterViewModel;
            if (c != null)
            {
                c.RemoveItemViewModel(this);
            }

            GroupParameterItemViewModel g = Parent as GroupParameterItemViewModel;
            if (g != null)
            {
                g.RemoveGroup(GroupId);
            }

            Collection.Clear();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Searches nested groups too, and an unknown channel index is ignored. Setting a leaf to
        /// true also sets the leaf's parent group State to true.
        /// </summary>
        public void UpdateItemState(string channelIndex,bool state)
        {
            LeafParameterItemViewModel l = FindItemViewModel(channelIndex);
            if (l != null)
            {
                l.State = state;
            }
        }

        /// <summary>
        /// The leaf shows this colour only while unselected, because a selected leaf's TextColor
        /// getter returns a fixed highlight.
        /// </summary>
        public void UpdateItemColor(string channelIndex, Color color)
        {
            LeafParameterItemViewModel l = FindItemViewModel(channelIndex);
            if (l != null)
            {
                l.TextColor = color;
            }
        }
        #endregion

        #region Find Methods
        /// <summary>
        /// Depth-first search in collection order: each leaf is compared before a nested group is
        /// searched. If channel indices repeat, the first match found wins. Returns null when
        /// nothing matches.
        /// </summary>
        public LeafParameterItemViewModel FindItemViewModel(string channelIndex)
        {
            foreach(ParameterItemViewModel p in _collection)
            {
                if((p as LeafParameterItemViewModel) != null)
                {
                    LeafParameterItemViewModel leaf = p as LeafParameterItemViewModel;
                    if (leaf.ChannelIndex == channelIndex)
                        return leaf;
                }
                else if((p as GroupParameterItemViewModel) != null)
                {
                    GroupParameterItemViewModel group = p as GroupParameterItemViewModel;
                    LeafParameterItemViewModel leaf = group.FindItemViewModel(channelIndex);
                    if (leaf != null)
                        return leaf;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks only at direct children, so groups nested deeper are not found.
        /// </summary>
        public GroupParameterItemViewModel FindGroupItemViewModel(string groupId)
        {
            foreach(ParameterItemViewModel p in _collection)
            {
                if((p as GroupParameterItemViewModel) != null)
                {
                    GroupParameterItemViewModel group = p as GroupParameterItemViewModel;
                    if (group.GroupId == groupId)
                        return group;
                }
            }

            return null;
        }
        #endregion

        #region Private Member
        private readonly ObservableCollection<ParameterItemViewModel> _collection;
        private readonly string _moduleId;
        private readonly string _groupId;
        private bool _state;
        #endregion

        #region Persistence
        private bool _persistenceChannelGroup ;

        #endregion
    }
}
