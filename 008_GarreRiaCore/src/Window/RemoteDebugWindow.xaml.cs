/*
 * Window for a remote debugging room, backed by a RemoteDebugViewModel that it creates itself. The
 * host closes it through CloseWindow or RemoteDebugBreak. In both cases OnClosing asks the
 * interop's OnClose whether to allow the close, passing whether it came from a debug break.
 * _closingFlag stops these methods from starting a second close while one is in progress or done.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GarreRia.Core.Communication;
using GarreRia.Core.ViewModel;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// 远程调试室窗口
    /// </summary>
    public partial class RemoteDebugWindow 
    {
        private bool _closingFlag = false;
        /// <summary>
        /// Set by RemoteDebugBreak just before Close, so OnClosing reports the break to OnClose.
        /// </summary>
        private bool _debugBreak = false;

        #region Method

        /// <summary>
        /// 构造函数。
        /// </summary>
        public RemoteDebugWindow()
        {
            InitializeComponent();

            var viewModel = new RemoteDebugViewModel();
            viewModel.OwnerWindow = this;
            DataContext = viewModel;

            _debugBreak = false;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// 关闭窗口（自己。不是由对端关闭调用）。
        /// </summary>
        /// <remarks>由app调用</remarks>
        public void CloseWindow()
        {
            // Invoke runs synchronously on the window's UI thread, so a caller on another thread
            // waits until the room is left and Close has been requested.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { 
                var viewModel = DataContext as RemoteDebugViewModel; 
                if (viewModel != null) 
                { 
                    viewModel.LeaveRoom(); 
                }
                if (!_closingFlag)
                {
                    Close();
                } 
            }));
        }

        /// <summary>
        /// 调试断开。
        /// </summary>
        public void RemoteDebugBreak()
        {
            if (_closingFlag)
            {
                return;
            }

            _debugBreak = true;
            // The close runs on the UI thread first, and the message box is then shown on the
            // calling thread.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { Close(); }));
            MessageBox.Show((string)Application.Current.FindResource("msgDebugSiteDisconnectRemoteDebuggingInterrupted"), 
                (string)Application.Current.FindResource("labelRemoteDebugging"));
        }

        public void SetRoomInfo(Object roomInfo)
        {
            var viewModel = DataContext as RemoteDebugViewModel;
            if (viewModel != null)
            {
                viewModel.SetRoomInfo(roomInfo);
            }
        }

        /// <summary>
        /// 关闭远程调试室触发的事件。
        /// </summary>
        /// <param name="sender">触发对象。</param>
        /// <param name="e">事件参数。</param>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _closingFlag = true;
            bool b = false;
            // Without a communication interop, b stays false and the close is cancelled.
            if ((WSCommunication.Instance != null) && (WSCommunication.Instance.CommunicationInterop != null))
            {
                b = WSCommunication.Instance.CommunicationInterop.OnClose(_debugBreak);
            }
            e.Cancel = !b;
            // A cancelled close resets the flag, so later CloseWindow or RemoteDebugBreak calls
            // can try again.
            _closingFlag = b;

        }
        #endregion
    }
}
