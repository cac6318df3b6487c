/*
 * Shows the channel tree as a WPF user control. The constructor wraps the host's interop object in
 * a ControlViewModel and makes it the DataContext. Public methods pass host commands (enable,
 * rebuild, sync one item or a module, clear) on to that view model. The XAML event handlers turn
 * mouse and checkbox clicks into its check, uncheck and double-click calls. The tree stays empty
 * until Update is called with a ChannelInfo, because the view model starts with an empty
 * collection.
 */
using RenroTia.Interface1;
using RenroTia.Model;
using RenroTia.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RenroTia
{
    /// <summary>
    /// Implement logic for EvbevioChannelControl UI
    /// </summary>
    public partial class EvbevioChannelControl : UserControl
    {
        private readonly ControlViewModel _viewModel;

        public EvbevioChannelControl(IChannelControlInterop channelControlInterop)
        {
            InitializeComponent();

            // The interop is passed on as it is; the view model calls its OnSelect and OnUnSelect
            // and rolls a checkbox back when they return false.
            _viewModel = new ControlViewModel(channelControlInterop);
            DataContext = _viewModel;
        }

        /// <summary>
        /// Enable the control
        /// </summary>
        /// <param name="enable"></param>
        public void EnableControl(bool enable)
        {
            if (_viewModel != null)
            {
                _viewModel.Enabled = enable;
            }
        }

        /// <summary>
        /// Update interface ui
        /// </summary>
        /// <param name="channelInfo"></param>
        public void Update(ChannelInfo channelInfo)
        {
            if (_viewModel != null)
            {
                // Rebuilds the whole tree and drops the current selection record without calling
                // the interop for the leaves that were dropped.
                _viewModel.UpdateViewModel(channelInfo);
            }
        }

        /// <summary>
        /// Update the ItemViewModel's state to make the state of ItemViewModel the same as corresponding custom UI widget used by module
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="state"></param>
        public void UpdateItemState(string moduleId, int channelIndex, bool state)
        {
            if(_viewModel != null)
            {
               // Mirrors a change made on the host side, so no interop call and no limit check
               // happen on this path.
               _viewModel.UpdateItemState(moduleId, channelIndex, state);
            }
        }

        /// <summary>
        /// Update some module's all item state
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="state"></param>
        public void UpdateModuleItemState(string moduleId, bool state)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateModuleItemState(moduleId, state);
            }
        }

       /// <summary>
       /// Clear all selected items
       /// </summary>
        public void ClearSelectedItem()
        {
            if (_viewModel != null)
            {
                // Asks the host to unselect each checked leaf; a refusal stops the clear part way.
                _viewModel.ClearSelectedItem();
            }
        }
        #region eventHandler
        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the second press of a double click acts here; single presses do nothing in this
            // handler.
            if (e.ClickCount == 2)
            {
                FrameworkElement fe = sender as FrameworkElement;
                if(fe != null)
                {
                    // The DataContext may not be a leaf, which gives null; OnItemDblClick ignores
                    // null, so such presses do nothing.
                    var itemViewModel = fe.DataContext as LeafItemViewModel;
                    if(_viewModel != null)
                    {
                       _viewModel.OnItemDblClick(itemViewModel);
                    }
                }
            }
        }

        private void OnItemClicked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                var itemViewModel = fe.DataContext as LeafItemViewModel;
                if (itemViewModel != null)
                {
                    // The handler takes State as the box's new value: true means it was just
                    // ticked, false that it was just cleared; the view model may set it back if
                    // the limit or the host refuses.
                    var checkState = itemViewModel.State;
                    if (checkState)
                    {
                        _viewModel.OnItemChecked(itemViewModel);
                    }
                    else
                    { 
                        _viewModel.OnItemUnChecked(itemViewModel);
                    }
                }
            }
        }

        private void OnGroupClicked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                var itemViewModel = fe.DataContext as GroupItemViewModel;
                if (itemViewModel != null)
                {
                    // The group's new State decides whether all its children are checked or
                    // cleared; with the control disabled the view model puts the group box back.
                    var checkState = itemViewModel.State;
                    if (checkState)
                    {
                        _viewModel.OnGroupItemChecked(itemViewModel);
                    }
                    else
                    {
                        _viewModel.OnGroupItemUnChecked(itemViewModel);
                    }
                }
            }
        }
        #endregion
    }
}
