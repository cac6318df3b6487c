/*
 * Hosts a page view built by MainViewModel and exposes it to the host window. The constructor
 * stores the product line, module and language IDs, then Initialize creates the view model, sets
 * it as DataContext and moves its PageView into DockContainer. Refresh start and stop requests are
 * queued to the UI dispatcher, and binding variable IDs are read through the view model.
 * DestroyWindow first notifies disposable child controls and then tears down the view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using JalnoNia.ViewModel;
using System.Threading;

namespace JalnoNia
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        private Thread _mainThread;

        private uint _productLineID;

        private uint _productModuleID;

        public int _languageLCID;

        /// <summary>
        /// Initializes a new instance of the MainControl class.
        /// </summary>
        public MainControl(JalnoNia.Interop.IManageWindowInterop interop, string moduleGuid, string itemId, uint uiProductID,uint uiModuleID, int iLanguageLCID)
        {
            InitializeComponent();
            // These fields must be assigned before Initialize runs, because Initialize passes them
            // to MainViewModel; calling it earlier would hand the view model zeros for both IDs
            // and the language.
            this._productLineID = uiProductID;
            this._productModuleID = uiModuleID;
            _languageLCID = iLanguageLCID;
            this.Initialize(interop, moduleGuid, itemId);
        }

        public void StartRefreshVariableValue()
        {
            // BeginInvoke queues the work on the control's dispatcher, so callers on any thread
            // are accepted and the view model's DispatcherTimer is created on the UI thread; this
            // method returns before the timer has started.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                MainViewModel mainViewModel = this.DataContext as MainViewModel;
                if (mainViewModel != null)
                {
                    mainViewModel.StartRefreshVariableValue();
                }
            }));
        }
        public void StopRefreshVariableValue()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                MainViewModel mainViewModel = this.DataContext as MainViewModel;
                if (mainViewModel != null)
                {
                    mainViewModel.StopRefreshVariableValue();
                }
            }));
        }

        public IList<string> GetBindingVariableIdCollection()
        {
            // A new list is returned on every call, empty when there is no view model or it
            // reports null, so callers never get null. DataContext is read here without
            // marshalling, so this must be called on the UI thread.
            List<string> colBindingVariableId = new List<string>();
            MainViewModel mainViewModel = this.DataContext as MainViewModel;
            if (mainViewModel != null)
            {
                IList<string> bindingVariableIds = mainViewModel.GetBindingVariableIdCollection();
                if (bindingVariableIds != null)
                {
                    colBindingVariableId.AddRange(bindingVariableIds);
                }
            }
            return colBindingVariableId;
        }
        private void Initialize(JalnoNia.Interop.IManageWindowInterop interop, string moduleGuid, string itemId)
        {
            _mainThread = System.Threading.Thread.CurrentThread;
            MainViewModel mainViewModel = new MainViewModel(interop, moduleGuid, itemId, this._productLineID, this._productModuleID,this._languageLCID);
            this.DataContext = mainViewModel;
            PageView pageView = mainViewModel.PageView;
            if (pageView != null)
            {
                try
                {
                    // A WPF element can have only one parent, so removing it from its previous
                    // Grid first avoids the exception Add would throw. If either step fails, the
                    // message goes to the console and the page is not shown.
                    Grid parentGrid = pageView.Parent as Grid;
                    if (parentGrid != null)
                    {
                        parentGrid.Children.Remove(pageView);
                    }
                    DockContainer.Children.Add(pageView);
                }catch (Exception ex1)
                {
                    Console.WriteLine(ex1.Message);
                }
            }
        }

        public void DestroyWindow()
        {
            // Child controls are notified before the view model drops its interop reference.
            List<UserControlDisposeBase> lstcontrols = Helper.FindVisualChild<UserControlDisposeBase>(this);
            foreach (UserControlDisposeBase uc in lstcontrols)
            {
                uc.OnDestroyWindow();
            }
            MainViewModel mainViewModel = this.DataContext as MainViewModel;
            if (mainViewModel != null)
            {
                mainViewModel.Destroy();
            }
        }
       
    }
}
