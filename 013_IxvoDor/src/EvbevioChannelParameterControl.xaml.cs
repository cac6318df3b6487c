/*
 * Code-behind for a tree of channel parameter items. It builds a ControlParameterViewModel from
 * the host interop, makes it the DataContext, and forwards the public Add, Remove, Update and Show
 * calls to it. The mouse, check-box and tree-selection handlers read the sender's DataContext as a
 * leaf or group view model and report it to the view model. A string list of selected persistence
 * indices is kept here. It changes when a persistence leaf is checked or unchecked, and the whole
 * list is sent to the view model after each change and whenever a persistence group is checked.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using IxvoDor.ViewModel;
using System.Windows.Controls;
using System.Collections;


namespace IxvoDor
{
    /// <summary>
    /// Interaction logic for EvbevioChannelParameterControl.xaml
    /// </summary>
    public partial class EvbevioChannelParameterControl : UserControl
    {
        
        #region Constructor    
     
        public EvbevioChannelParameterControl(Interface1.IChannelParameterControlInterop channelParameterControlInterop)
        {
            InitializeComponent();
            // Row 0 of MainGrid is collapsed to zero height at construction, and ShowChannelMode
            // collapses it again.
            MainGrid.RowDefinitions[0].Height = new GridLength(0);
            _selctedPersistenceChannel = new ArrayList();
            _viewModel = new ControlParameterViewModel(channelParameterControlInterop);
            // The persistence list starts with "0" and "1" already in it, so even the first
            // UpdatePersistenceGroup call sends both entries.
            _selctedPersistenceChannel.Add("0");
            _selctedPersistenceChannel.Add("1");
            // DataContext is assigned last, once the view model exists, so bindings resolve
            // against the constructed instance.
            this.DataContext = _viewModel;      
        }
        #endregion

        #region Public Method
        public void Add(string moduleId,string channelIndex,string moduleName,string channelName)
        {
            if (_viewModel != null)
            {
                _viewModel.AddItemViewModel(moduleId,channelIndex,moduleName,channelName);
            }
        }

        public void Remove(string moduleId, string channelIndex)
        {
            if (_viewModel != null)
            {
                _viewModel.RemoveItemViewModel(moduleId,channelIndex);
            }
        }

        public void Release()
        {
            if (_viewModel != null)
            {
                _viewModel.Release();
            }
        }

        /// <summary>
        /// Row 0 is collapsed again before the int mode reaches the view model, so the row stays
        /// hidden whatever mode is shown.
        /// </summary>
        public void ShowChannelMode(int channelMode)
          {
              MainGrid.RowDefinitions[0].Height = new GridLength(0);
              if (_viewModel != null)
              {
                  _viewModel.ChannelMode = channelMode;
              }
          }
       
        public void UpdateItemState(string moduleId,string channelIndex,bool state)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateItemState(moduleId,channelIndex, state);
            }
        }

        public void UpdateItemColor(string moduleId,string channelIndex,System.Windows.Media.Color color)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateItemColor(moduleId, channelIndex, color);
            }
        }

        public void EnableControl(bool enable)
        {
            if (_viewModel != null)
            {
                _viewModel.Enabled = enable;
            }
        }

        public void ShowControl(bool visible)
        {
            if (_viewModel != null)
            {
                _viewModel.Visible = visible;
            }
        }

        public void SetActiveItemViewModel(string moduleId,string channelIndex)
        {
            if (_viewModel != null)
            {
                _viewModel.SetActiveItemViewModel(moduleId, channelIndex);
            }
        }

        #endregion


        #region Private Event

        /// <summary>
        /// WPF raises MouseDown with ClickCount 1 and then again with ClickCount 2 for a double
        /// click. So a double-clicked leaf is made active before OnItemDblClick runs. The
        /// double-click branch passes the cast result even when the DataContext is not a leaf, in
        /// which case it is null. The single-click branch acts only on leaves.
        /// </summary>
        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
           if(e.ClickCount == 2)
           {
               FrameworkElement fe = sender as FrameworkElement;
               if(fe != null)
               {
                   LeafParameterItemViewModel leaf = fe.DataContext as LeafParameterItemViewModel;
                   if (_viewModel != null)
                   {
                       _viewModel.OnItemDblClick(leaf);
                   }
               }
           }

           if(e.ClickCount == 1)
           {
               FrameworkElement fe = sender as FrameworkElement;
               if (fe != null)
               {
                   LeafParameterItemViewModel leaf = fe.DataContext as LeafParameterItemViewModel;
                   if (leaf != null)
                   {
                       _viewModel.UpdateActiveItemViewModel(leaf);
                       // The leaf asks the host through the interop, and if the host refuses, the
                       // leaf clears its own IsSelected.
                       leaf.OnSelectedItemChanged();
                   }
               }
           }
        }

        /// <summary>
        /// Reads State as it stands when the Click handler runs and routes the leaf to
        /// OnItemChecked or OnItemUnChecked. For a persistence leaf, its PersistenceIndex is also
        /// added to or removed from the list. Add keeps duplicates, while ArrayList.Remove drops
        /// only the first equal entry and does nothing if the entry is absent. Example: checking a
        /// leaf with index "2" makes the list "0","1","2", and that list is sent on.
        /// </summary>
        private void OnItemClicked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                LeafParameterItemViewModel leaf = fe.DataContext as LeafParameterItemViewModel;
                if (leaf != null)
                {
                    bool bState = leaf.State;
                    if (bState)
                    {
                        _viewModel.OnItemChecked(leaf);

                        if (leaf.IsPersistenceLeaf)
                        {
                            _selctedPersistenceChannel.Add(leaf.PersistenceIndex);
                            UpdatePersistenceGroup();
                        }
                    }
                    else
                    {
                        _viewModel.OnItemUnChecked(leaf);

                        if (leaf.IsPersistenceLeaf)
                        {
                            _selctedPersistenceChannel.Remove(leaf.PersistenceIndex);
                            UpdatePersistenceGroup();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selection changes whose new value is a group or null are ignored, so only leaves become
        /// active.
        /// </summary>
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            LeafParameterItemViewModel leaf = e.NewValue as LeafParameterItemViewModel;
            if (leaf != null)
            {
                _viewModel.UpdateActiveItemViewModel(leaf);
                leaf.OnSelectedItemChanged();
            }
        }

        /// <summary>
        /// A checked persistence group skips OnGroupItemChecked and only resends the current
        /// persistence list. Unchecking goes to OnGroupItemUnChecked for every group, persistence
        /// or not.
        /// </summary>
        private void OnGroupClicked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                GroupParameterItemViewModel groupcp = fe.DataContext as GroupParameterItemViewModel;
                if (groupcp != null)
                {
                    bool bState = groupcp.State;
                    if (bState)
                    {
                        if (groupcp.IsPersistenceChannelGroup)
                        {
                            UpdatePersistenceGroup();
                        }
                        else
                        {
                            _viewModel.OnGroupItemChecked(groupcp);
                        }
                    }
                    else
                    {
                        _viewModel.OnGroupItemUnChecked(groupcp);
                    }
                }
            }
        }
        #endregion
    
        #region Persistence

        /// <summary>
        /// Persistence indices as strings, shared by OnItemClicked and OnGroupClicked. The same
        /// list object is passed to the view model on every update.
        /// </summary>
        private ArrayList _selctedPersistenceChannel;
        private void UpdatePersistenceGroup()
        {
            if (_viewModel != null)
            {
                _viewModel.UpdatePersistenceGroup(_selctedPersistenceChannel);
            }
        }
        #endregion

        #region Private Member

        /// <summary>
        /// Assigned once in the constructor and never reassigned.
        /// </summary>
        private readonly ControlParameterViewModel _viewModel;

        #endregion

    }
}
