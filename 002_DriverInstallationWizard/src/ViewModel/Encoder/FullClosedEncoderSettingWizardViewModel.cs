/*
 * Drives a small page wizard over page view models that share one host BasePage. Pages builds the
 * page list on first read. The CurrentPage setter keeps each page's IsCurrentPage flag in step
 * with the selection and raises change events for the view. The three commands are created on
 * first read and call the navigation methods, and Next runs the current page's IsValid before it
 * moves. Finishing hands the collected variables to the host with the motor encoder step type and
 * then raises RequestClose, while Cancel raises RequestClose alone, so the view closes only
 * through a RequestClose handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
namespace DriverInstallationWizard.ViewModel.Encoder
{
    /// <summary>
    /// Two-page external encoder setup, shown only with the full closed loop: pulse count first,
    /// then rotation direction. After the last page, every page's SettingVars go to the page in
    /// one list and the wizard asks to close.
    /// </summary>
    public class FullClosedEncoderSettingWizardViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Host page, passed to each page view model and told which variables to apply when the
        /// wizard finishes.
        /// </summary>
        private BasePage _basePage;
        /// <summary>
        /// Read only once, when Pages first builds the list.
        /// </summary>
        private readonly bool _bUseFullLoop;
        #region Constructor

        public FullClosedEncoderSettingWizardViewModel(BasePage basePage,bool bUseFullLoop)
        {
            _basePage = basePage;
            _bUseFullLoop = bUseFullLoop;
            // Reading Pages builds the page list, so the first page is current from the start.
            // Without the full closed loop there is no external encoder and so no page.
            if (this.Pages.Count > 0)
                this.CurrentPage = this.Pages[0];
       
        }
        #endregion // Constructor

        #region CancelCommand

        /// <summary>
        /// cancel
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    // Built on first read and cached, so bindings always get the same command
                    // instance.
                    _cancelCommand = new RelayCommand(
                        () => this.CancelOrder()
                    );
                }
                return _cancelCommand;
            }
        }

        void CancelOrder()
        {
            // Ends the wizard without running IsValid or calling OnNotifyApplyed, so nothing is
            // applied.
            this.OnRequestClose();
        }

        #endregion // CancelCommand

        #region MovePreviousCommand

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(
                        () => this.MoveToPreviousPage(),
                        () => this.CanMoveToPreviousPage
                    );
                }
                return _movePreviousCommand;
            }
        }

        bool CanMoveToPreviousPage
        {
            // CurrentPageIndex is -1 with no current page and 0 on the first page, so both give
            // false; on the second of two pages it gives true.
            get { return 0 < this.CurrentPageIndex; }
        }

        void MoveToPreviousPage()
        {
            // Checked again because Execute can be called without first asking CanExecute.
            if (this.CanMoveToPreviousPage)
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];
        }

        #endregion // MovePreviousCommand

        #region MoveNextCommand

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        () => this.MoveToNextPage(),
                        () => this.CanMoveToNextPage
                    );
                }
                return _moveNextCommand;
            }
        }

        bool CanMoveToNextPage
        {
            get
            {
                // True on every page including the last, where Next finishes instead of moving;
                // false only when no page is current, as with an empty list.
                return this.CurrentPage != null;
            }
        }

        void MoveToNextPage()
        {
            if (this.CanMoveToNextPage)
            {
                // A page that fails stays on screen, and nothing from any page is applied.
                if(!this.CurrentPage.IsValid())
                {
                    return;
                }

                // With two pages, index 0 is below 1 and moves to page 1, while index 1 falls
                // through to finishing.
                if (this.CurrentPageIndex < this.Pages.Count - 1)
                {
                    this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
                    
                }
                else
                {
                    // Variables are collected in page order, so the pulse count page's entries
                    // come before the rotation page's.
                    List<VariableInfo_Iner> list = new List<VariableInfo_Iner>();
                    foreach(ViewModelWizardBase  vm in this.Pages)
                    {
                        // Each list is read as it stands now, after the IsValid call that Next
                        // made when leaving that page; the last page's IsValid ran just above.
                        list.AddRange(vm.SettingVars);
                    }
                    Collection< VariableInfo_Iner> lstModifyVar = new Collection<VariableInfo_Iner>(list);
                    _basePage.OnNotifyApplyed(StepType.Step_MotorEncoderSetting, lstModifyVar);
                    // Closing is requested only after the host has been handed the variables.
                    this.OnRequestClose();
                }

              
            }
        }

        #endregion // MoveNextCommand

        #region CurrentPage

        public ViewModelWizardBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                // Setting the same page again raises no events and leaves the flags as they are.
                if (value == _currentPage)
                    return;

                // The old page is cleared before the new one is set, so at most one page reports
                // itself current.
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                this.OnPropertyChanged("CurrentPage");
                // IsOnLastPage is computed from CurrentPage, so it is announced together with it
                // for bound views.
                this.OnPropertyChanged("IsOnLastPage");
            }
        }

        #endregion // CurrentPage

        #region CreatePages

        void CreatePages()
        {
            // This is where you can define the order of the pages in the Wizard.
            List<ViewModelWizardBase> list = new List<ViewModelWizardBase>();
         // Both view models are constructed whether or not the full loop is on; only the list
         // decides which pages are shown.
         var pulseCountVM= new EncoderIdentify.ExternalEncoderPulseCountViewModel(this._basePage);
            var RotationVM = new EncoderIdentify.ExternalEncoderUsingModeViewModel(this._basePage);
            // The order of the Add calls is the page order.
            if (_bUseFullLoop)
            {
                list.Add(pulseCountVM);
                list.Add(RotationVM);
            }
            _pages = new ReadOnlyCollection<ViewModelWizardBase>(list);
        }

        #endregion // CreatePages

        #region Private Helpers

        int CurrentPageIndex
        {
            get
            {
                if (this.CurrentPage == null)
                    return -1;
                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        #endregion // Private Helpers

        #region Events

        /// <summary>
        /// Raised by Cancel and by finishing; the owner closes the view in its handler.
        /// </summary>
        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // leave a null delegate.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Fields

        DriverInstallationWizard.Command.RelayCommand _cancelCommand;
        DriverInstallationWizard.Command.RelayCommand  _moveNextCommand;
        DriverInstallationWizard.Command.RelayCommand  _movePreviousCommand;

        #endregion // Fields

        #region IsOnLastPage

        /// <summary>
        /// 是否是最后一页
        /// </summary>
        public bool IsOnLastPage
        {
            get
            {
                // With no pages, Count - 1 and CurrentPageIndex are both -1, so this is true; with
                // two pages it is true only at index 1.
                return this.CurrentPageIndex == this.Pages.Count - 1;
            }
        }

        #endregion // IsOnLastPage

        #region Pages

        /// <summary>
        /// Returns a read-only list of the wizard's page view models.
        /// </summary>
        public ReadOnlyCollection<ViewModelWizardBase> Pages
        {
            get
            {
                // Built lazily; the constructor's first read creates it, after _bUseFullLoop has
                // been set.
                if (_pages == null)
                    this.CreatePages();

                return _pages;
            }
        }

        #endregion // Pages


        private ViewModelWizardBase _currentPage;
        private ReadOnlyCollection<ViewModelWizardBase> _pages;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    
    }
}
