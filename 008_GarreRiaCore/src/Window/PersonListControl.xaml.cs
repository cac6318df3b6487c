/*
 * Code-behind of the room member list. On Loaded it gives its PersonListViewModel itself as owner
 * plus a dispatcher-based runner, then asks for the room members. ShowTipInfo and HideTipInfo
 * queue their work on the dispatcher, so they can be called from any thread. They return before
 * the tip changes, and queued calls run in the order they were made.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using GarreRia.Core.ViewModel;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// 房间人员列表：人员、状态消息，以及覆盖其上的提示。
    /// </summary>
    public partial class PersonListControl : UserControl
    {
        /// <summary>
        /// 在界面线程上执行任务。
        /// </summary>
        public delegate void DoActionHandler(ParameterizedThreadStart task, object data);

        public PersonListControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// 显示提示（在界面线程上）。
        /// </summary>
        internal void ShowTipInfo(ViewModelBase tipViewModel)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UserControl control;
                // The view model's type picks the control; any other type, including null, gets a
                // MessageBoxControl.
                if (tipViewModel is InteractiveTipViewModel)
                {
                    control = new InteractiveTipControl();
                }
                else if (tipViewModel is InteractiveTipPlusViewModel)
                {
                    control = new InteractiveTipPlusControl();
                }
                else
                {
                    control = new MessageBoxControl();
                }

                control.DataContext = tipViewModel;
                // This replaces any tip already shown, so only one tip is visible at a time.
                TipContent.Content = control;
                TipPanel.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// 隐藏提示（在界面线程上）。
        /// </summary>
        internal void HideTipInfo()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TipPanel.Visibility = Visibility.Collapsed;
                TipContent.Content = null;
            }));
        }

        /// <summary>
        /// By Loaded the window has its room info, so the member list can be asked for.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PersonListViewModel;
            // Without a PersonListViewModel as DataContext at load time, nothing is wired and no
            // members are requested.
            if (viewModel == null)
            {
                return;
            }

            viewModel.OwnerWindow = this;
            viewModel.SetExecuteAction(DoAction);
            viewModel.GetRoomMembers();
        }

        private void DoAction(ParameterizedThreadStart task, object data)
        {
            // Queues the task with data as its argument and returns without waiting for it to run.
            Dispatcher.BeginInvoke(task, data);
        }
    }
}
