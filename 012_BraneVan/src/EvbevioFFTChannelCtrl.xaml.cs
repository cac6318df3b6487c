/*
 * Code-behind for a user control that shows the channel list. It builds a ControlViewModel from
 * the host's interop, sets it as DataContext and passes the host's update, release, state and
 * colour calls on to it. The mouse handlers read the leaf view model from the sender's DataContext
 * and send double-clicks and tick changes back to the view model, which checks the selection cap
 * and asks the interop before recording a change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraneVan.Interface1;
using BraneVan.Model;
using BraneVan.ViewModel;

namespace BraneVan
{
    /// <summary>
    /// Interaction logic for EvbevioFFTChannelCtrl.xaml
    /// </summary>
    public partial class EvbevioFFTChannelCtrl : UserControl
    {
        #region Private Members

        /// <summary>
        /// Created once in the constructor and shared by every forwarding call and handler.
        /// </summary>
        private readonly ControlViewModel _viewModel; 

        #endregion

        #region Constructor
        /// <summary>
        /// The interop may be null; the view model then treats every host call as approved, though
        /// the cap of eight still applies.
        /// </summary>
        public EvbevioFFTChannelCtrl(IFFTChannelControlInterop channelControlInterop)
        {
            InitializeComponent();

            _viewModel = new ControlViewModel(channelControlInterop);
            DataContext = _viewModel;
        } 
        #endregion

        #region External Interface
        /// <summary>
        /// Rebuilds the whole list and empties the selection record.
        /// </summary>
        public void Update(ChannelInfo channelInfo)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateViewModel(channelInfo);
            }
        }

        public void Release()
        {
            if (_viewModel != null)
            {
                _viewModel.Release();
            }
        }

        public void UpdateItemState(int channelIndex, bool state)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateItemState(channelIndex, state);
            }
        }

        public void UpdateItemColor(int channelIndex, System.Windows.Media.Color color)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateItemColor(channelIndex, color);
            }
        }
        #endregion

        #region Internal Methods
        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the second click of a double-click acts here.
            if (e.ClickCount == 2)
            {
                var element = sender as FrameworkElement;
                if (element != null)
                {
                    // This is null when the element is not a leaf, and OnItemDblClick then does
                    // nothing.
                    LeafItemViewModel viewModel = element.DataContext as LeafItemViewModel;
                    if (_viewModel != null)
                    {
                        _viewModel.OnItemDblClick(viewModel);
                    }
                }
            }
        }

        private void OnItemClicked(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element != null)
            {
                var viewModel = element.DataContext as LeafItemViewModel;
                if (viewModel != null)
                {
                    // The branch follows the State the leaf holds when the handler runs. A ticked
                    // leaf is checked against the cap and the interop, and an unticked one is
                    // offered to the interop for release.
                    if (viewModel.State)
                    {
                        _viewModel.OnItemChecked(viewModel);
                    }
                    else
                    {
                        _viewModel.OnItemUnChecked(viewModel);
                    }
                }
            }
        }
        #endregion

    }
}
