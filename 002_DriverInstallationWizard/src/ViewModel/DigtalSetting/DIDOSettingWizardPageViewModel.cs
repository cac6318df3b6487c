/*
 * Runs a step-by-step wizard for DIDO settings. The page list starts with only the mode step,
 * _stepMainMode. Moving forward from that step appends the hardware pane, the virtual pane or
 * both, according to the chosen DiDoSettingMode. Moving back to it trims everything after it, so a
 * different mode can be picked. Next and Previous are guarded by the current step's IsValid and by
 * its index. On the last page, Next gathers the SettingVars of every page, hands them to
 * BasePage.OnNotifyApplyed and raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows;

using InoFunctionDiagramControl.Interface;

using DriverInstallationWizard.Pages;
using DriverInstallationWizard.UserControls;
using DriverInstallationWizard.Define;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Converter;

namespace DriverInstallationWizard.ViewModel.DigtalSetting
{
    class DIDOSettingWizardPageViewModel : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// The step shown now; it changes only through the private CurrentPage setter, which keeps
        /// each step's IsCurrentPage flag in line.
        /// </summary>
        ViewModelWizardBase _currentPage;
        /// <summary>
        /// Created lazily by the Pages getter with the mode step as its only entry; later entries
        /// depend on the mode chosen on that step.
        /// </summary>
        Collection<ViewModelWizardBase> _pages;

        DigitalSettingModeViewModel _stepMainMode = new DigitalSettingModeViewModel();

        /// <summary>
        /// Both panes are built once in the constructor and re-added, not recreated, each time the
        /// mode step is passed, so whatever they hold survives going back and forward.
        /// </summary>
        DIDOSettingPaneViewModel _stepDidoSetting;
        VDIDOSettingPaneViewModel _stepVDidoSetting;
        readonly BasePage _basePage;

        #endregion

        #region Ctor

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="basePage"></param>
        public DIDOSettingWizardPageViewModel(BasePage basePage)
        {
            _basePage = basePage;

            _stepDidoSetting = new DIDOSettingPaneViewModel(basePage);
            _stepVDidoSetting = new VDIDOSettingPaneViewModel(basePage);

            // Going through the setter marks the mode step as current; Pages itself is not built
            // until something first reads it.
            CurrentPage = _stepMainMode;
        }

        #endregion

        #region Commands

        #region Cancel Command

        RelayCommand _cancelCommand;

        /// <summary>
        /// Cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(() => this.CancelOrder());

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Cancel order command.
        /// </summary>
        void CancelOrder()
        {
            this.OnRequestClose();
        }
        #endregion

        #region MovePrevious Command

        RelayCommand _movePreviousCommand;

        /// <summary>
        /// Move previous command.
        /// </summary>
        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(
                        () => this.MoveToPreviousPage(),
                        () => this.CanMoveToPreviousPage);
                }

                return _movePreviousCommand;
            }
        }

        /// <summary>
        /// Can move to previous page.
        /// </summary>
        bool CanMoveToPreviousPage
        {
            // False on the mode step, which is index 0, and also when CurrentPageIndex is -1
            // because there is no current page.
            get { return 0 < this.CurrentPageIndex; }
        }

        /// <summary>
        /// Move to previous page.
        /// </summary>
        void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];

                // Returning to the mode step drops all appended panes, so the next Next rebuilds
                // the list from the mode chosen then. Example: with Pages = [mode, hardware,
                // virtual] and the user stepping back from hardware, itemTobeDelete is 1, i is 3 -
                // 1 = 2, and RemoveAt(1) runs twice, leaving [mode].
                if (this.CurrentPage == _stepMainMode)
                {
                    int itemTobeDelete = this.CurrentPageIndex + 1;

                    int i = _pages.Count - itemTobeDelete;

                    while (i-- > 0)
                    {
                        _pages.RemoveAt(itemTobeDelete);
                    }
                }
            }
        }

        #endregion // MovePrevious Command

        #region MoveNext Command

        RelayCommand _moveNextCommand;

        /// <summary>
        /// Move next command.
        /// </summary>
        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        () => this.MoveToNextPage(),
                        () => this.CanMoveToNextPage);
                }

                return _moveNextCommand;
            }
        }

        /// <summary>
        /// Can move to next page.
        /// </summary>
        bool CanMoveToNextPage
        {
            get 
            { 
                // This getter calls IsValid, which for the steps shown here also refills their
                // SettingVars, so checking whether Next is enabled has that side effect.
                return this.CurrentPage != null && this.CurrentPage.IsValid(); 
            }
        }

        /// <summary>
        /// Move to next page.
        /// </summary>
        void MoveToNextPage()
        {
            if (this.CanMoveToNextPage)
            {
                // The mode step is treated as never last, because at that moment Pages holds only
                // that step and the panes are added just below; any other page before the end
                // simply advances by one.
                if (this.CurrentPageIndex < this.Pages.Count - 1 ||
                    CurrentPage == _stepMainMode)
                {
                    if (this.CurrentPage == _stepMainMode)
                    {
                        // The mode is read only here; changing it later has no effect until the
                        // user goes back to this step, which trims the list.
                        DiDoSettingMode mode = _stepMainMode.DidoSettingModeSel;

                        switch (mode)
                        {
                            case DiDoSettingMode.OnlyHardwareDido:
                                {
                                    _pages.Add(_stepDidoSetting);
                                }
                                break;
                            case DiDoSettingMode.OnlyVDido:
                                {
                                    _pages.Add(_stepVDidoSetting);
                                }
                                break;
                            case DiDoSettingMode.BothHardwareAndVirtual:
                                {
                                    _pages.Add(_stepDidoSetting);
                                    _pages.Add(_stepVDidoSetting);
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // Example: with BothHardwareAndVirtual, Pages becomes [mode, hardware,
                    // virtual] and index 0 + 1 shows the hardware pane; Next there moves on to
                    // index 2.
                    this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
                }
                else
                {
                    //Apply value
                    List<VariableInfo_Iner> lstVars = new List<VariableInfo_Iner>();
                    // Reached only on the last page. The SettingVars of every page, the mode step
                    // included, are concatenated in page order.
                    foreach (ViewModelWizardBase page in this.Pages)
                    {
                        lstVars.AddRange(page.SettingVars);
                    }

                    Collection<VariableInfo_Iner> setVarList = new Collection<VariableInfo_Iner>(lstVars);

                    // Values are applied before RequestClose is raised, and the information box
                    // appears only after the page has been asked to close.
                    _basePage.OnNotifyApplyed(StepType.Step_DIDOSetting, setVarList);

                    OnRequestClose();

                    System.Windows.MessageBox.Show( Application.Current.FindResource("RecipeTip") as string,
                        Application.Current.FindResource("Warning") as string,System.Windows.MessageBoxButton.OK,System.Windows.MessageBoxImage.Information);
                }
            }
        }

        #endregion // MoveNext Command

        #endregion // Commands

        #region Presentation Properties

        #region Current Page

        /// <summary>
        /// Current page.
        /// </summary>
        public ViewModelWizardBase CurrentPage
        {
            get
            {
                return this._currentPage;
            }

            private set
            {
                // Setting the page that is already current returns early and raises no
                // notifications.
                if (value == this._currentPage)
                    return;

                // The old step's flag is cleared before the new one is set, so at most one step
                // reports IsCurrentPage true.
                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = false;

                this._currentPage = value;

                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = true;

                OnPropertyChanged("CurrentPage");
                // IsOnLastPage has no setter and is computed from CurrentPage, so it is
                // re-announced on every page change.
                OnPropertyChanged("IsOnLastPage");
            }
        }

        #endregion // CurrentPage

        #region Pages

        /// <summary>
        /// Creates all of the pages to be shown in the wizard.
        /// </summary>
        void CreatePages()
        {
            List<ViewModelWizardBase> list = new List<ViewModelWizardBase>();

            list.Add(_stepMainMode);

            _pages = new Collection<ViewModelWizardBase>(list);
        }

        /// <summary>
        /// Current page index.
        /// </summary>
        int CurrentPageIndex
        {
            get
            {
                // -1 without a current page, which makes CanMoveToPreviousPage false.
                if (this.CurrentPage == null)
                    return -1;

                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        #endregion // Pages

        #endregion // Presentation Properties

        #region RequestClose [event]

        /// <summary>
        /// Raised when this page needs to be closed.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// Called when close event required.
        /// </summary>
        void OnRequestClose()
        {
            // The handler is copied to a local, so a subscriber leaving between the null check and
            // the call cannot cause a null invocation.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion // RequestClose [event]

        #region Helper Methods

        /// <summary>
        /// Value of is on last page.
        /// </summary>
        public bool IsOnLastPage
        {
            // Needs more than one page, so the mode step on its own never counts as last even
            // though it is then the only entry. Example: with [mode, virtual] and virtual current,
            // index 1 equals 2 - 1, which gives true.
            get { return this.CurrentPageIndex == this.Pages.Count - 1 && this.Pages.Count > 1; }
        }

        #region Pages

        /// <summary>
        /// Boths view model page collection.
        /// </summary>
        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                // Built on first read, so any reader of Pages gets at least the mode step.
                if (_pages == null)
                    this.CreatePages();

                return _pages;
            }
        }

        #endregion

        #endregion // Helper Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify property value changed.
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion // INotifyPropertyChanged Members
    };       
}
