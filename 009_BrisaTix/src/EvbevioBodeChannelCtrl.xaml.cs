/*
 * Hosts the Bode channel selection view. The constructor builds a ControlViewModel around the
 * supplied interop object and makes it the DataContext, so the XAML binds to its two channel lists
 * and its button state. Update and Release pass straight through to that view model. The three
 * event handlers turn check-box clicks, double-clicks on item text and the button click into calls
 * on the view model, which keeps the selected-channel sets in step and finally hands the chosen
 * indices to the interop.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using BrisaTix.Model;
using BrisaTix.Interface1;
using BrisaTix.ViewModel;

namespace BrisaTix
{
    /// <summary>
    /// EvbevioBodeChannelCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class EvbevioBodeChannelCtrl : UserControl
    {
        private readonly ControlViewModel _viewModel;


        public EvbevioBodeChannelCtrl(IBodeChannelControlInterop channelControlInterop)
        {
            InitializeComponent();
            _viewModel = new ControlViewModel(channelControlInterop);
            DataContext = _viewModel;
        }


        public void Update(ChannelInfo channelInfo)
        {
            if(_viewModel != null)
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


        /// <summary>
        /// ItemViewModel 单击事件处理函数
        /// </summary>
        private void OnItemClicked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as FrameworkElement;
            if (checkBox != null)
            {
                var itemViewModel = checkBox.DataContext as LeafItemViewModel;
                if (itemViewModel is LeafItemViewModel)
                {
                    // State is read as it stands when the click handler runs; true routes to the
                    // checked path and false to the unchecked one.
                    var state = itemViewModel.State;
                    if (state)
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

        /// <summary>
        /// TextBlock 双击事件处理函数
        /// </summary>
        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                var textBlock = sender as FrameworkElement;
                if (textBlock != null)
                {
                    // The cast yields null when the element is not bound to a leaf; the view
                    // model's ownership lookup then finds nothing, and no selection changes.
                    var itemViewModel = textBlock.DataContext as LeafItemViewModel;
                    if (_viewModel != null)
                    {
                        _viewModel.OnItemDblClick(itemViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Button单击事件处理函数
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var button = sender as FrameworkElement;
            if (button != null)
            {
                if (_viewModel != null)
                {
                    _viewModel.OnBodeCalculate();
                }
            }
        }
    }
}
