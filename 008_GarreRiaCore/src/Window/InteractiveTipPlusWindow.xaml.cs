/*
 * Shows a centred tip window. Its view model gets the window's Close method so it can close the
 * window itself. The native handle goes to CloseButton.Disable once the window has loaded, and
 * SetWindowInfo and CloseWindow let other code update or close it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using GarreRia.Core.Utility;
using GarreRia.Core.Interface;
using System.Windows.Threading;
using GarreRia.Core.ViewModel;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// InteractiveTipPlusWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InteractiveTipPlusWindow : System.Windows.Window
    {
        public InteractiveTipPlusWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InteractiveTipPlusViewModel viewModel = new InteractiveTipPlusViewModel(Close);
            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handle exists only after the native window is created, which is why this runs on
            // Loaded and not in the constructor.
            int hwnd = new WindowInteropHelper(this).Handle.ToInt32();
            CloseButton.Disable(hwnd);
        }

        public void CloseWindow()
        {
            // Invoke runs the close on the window's dispatcher thread and waits, so other threads
            // may call this.
            Dispatcher.Invoke(new Action(() =>
            {
                this.Close();
            }), DispatcherPriority.Normal, null);
        }

        public void SetWindowInfo(object info)
        {
            InteractiveTipPlusViewModel viewModel = DataContext as InteractiveTipPlusViewModel;
            if (viewModel!=null)
            {
                // Info of any other type reaches the view model as null.
                viewModel.SetInfo(info as InteractivePlusTipInfo);
            }
        }
    }
}
