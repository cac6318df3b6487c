/*
 * Runs the speed-mode wizard as an ordered list of page view models with one current page.
 * CreatePages picks the opening pages from the page's ControlModeType and always ends the list
 * with the signal-width page. Next validates the current page and, on a source A or B page,
 * inserts further pages chosen by that page's SelectMode; Back removes those insertions again. On
 * the signal-width page Next gathers every page's SettingVars in list order, hands them to the
 * page together with the gear rate and raises RequestClose, which Cancel also raises without
 * applying anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Define;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;



namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    public class SpeedModeWizardViewModel : INotifyPropertyChanged
    {
        private readonly CommunicationSettingViewModel _stepCommunicationSetting;
        private readonly FragmentSettingViewModel _stepFragmentSetting;
        private readonly MultiFragmentRunModeSettingViewModel _stepMultiFragmentRunModeSetting;
        private readonly RampFunctionSettingViewModel _stepRampFunctionSetting;

        private readonly SpeedModeSourceASettngViewModel _setpSpeedModeSourceASettng;
        private readonly SpeedModeSourceBSettngViewModel _setpSpeedModeSourceBSettng;
        private readonly SpeedSignalWidthSettingViewModel _setpSpeedSignalWidthSetting;
        private BasePage _basePage;
        private double _gearRate;

        /// <summary>
        /// Every fixed step view model is built here, even those the chosen control mode never
        /// shows.
        /// </summary>
        public SpeedModeWizardViewModel(BasePage basePage)
        {
            _stepCommunicationSetting = new CommunicationSettingViewModel(basePage);
            _stepFragmentSetting=new FragmentSettingViewModel(basePage);
            _stepMultiFragmentRunModeSetting=new MultiFragmentRunModeSettingViewModel(basePage);
            _stepRampFunctionSetting = new RampFunctionSettingViewModel(basePage);


            _setpSpeedModeSourceASettng = new SpeedModeSourceASettngViewModel(basePage);
            _setpSpeedModeSourceBSettng = new SpeedModeSourceBSettngViewModel(basePage);
            _setpSpeedSignalWidthSetting = new SpeedSignalWidthSettingViewModel(basePage);

            // _basePage has to be assigned before CreatePages, which reads its ControlModeType;
            // index 0 always exists because the signal-width page is added in every case.
            _basePage = basePage;
            CreatePages();
            this.CurrentPage = _pages[0];
        }

        #region cancel command

        private RelayCommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(() => CancelOrder());
                }

                return _cancelCommand;
            }
        }
        /// <summary>
        /// Closes without collecting or sending any SettingVars.
        /// </summary>
        private void CancelOrder()
        {
            OnRequestClose();
        }
        #endregion // CancelCommand

        #region MovePreviousCommand

        private RelayCommand _movePreviousCommand;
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
        private bool CanMoveToPreviousPage
        {
            get { return 0 < this.CurrentPageIndex; }
        }

        /// <summary>
        /// Steps back. Back on a source page drops the pages its Next inserted, up to the next
        /// fixed page (source B or the signal-width page); without this, moving forward again would
        /// insert them a second time.
        /// </summary>
        private void MoveToPreviousPage()
        {
            // Guards direct calls; the command's CanExecute checks the same condition.
            if (this.CanMoveToPreviousPage)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];

                // Example: [A, Digital, B, Width] with Digital current. Going back to A removes
                // only Digital and leaves [A, B, Width]; going back from an inserted Ramp to its
                // Digital removes nothing.
                int index = CurrentPageIndex + 1;
                // The loop scans forward from the page just left and stops at source B or the
                // signal-width page; the latter is always last and never removed, so the index
                // stays in range.
                if (CurrentPage == _setpSpeedModeSourceASettng || CurrentPage == _setpSpeedModeSourceBSettng)
                    while (_pages[index] != _setpSpeedModeSourceBSettng && _pages[index] != _setpSpeedSignalWidthSetting)
                        _pages.RemoveAt(index);
            }
        }

        #endregion // MovePreviousCommand

        #region MoveNextCommand

        private RelayCommand _moveNextCommand;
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
        /// Only requires a current page; validation happens inside MoveToNextPage, so an invalid
        /// page still enables the button but does not advance.
        /// </summary>
        private bool CanMoveToNextPage
        {
            get { return this.CurrentPage != null; }
        }


        private void MoveToNextPage()
        {
            if (this.CanMoveToNextPage)
            {
                // An invalid page reaches the else branch and returns without inserting pages or
                // moving.
                if (CurrentPage.IsValid())
                {
                    if (CurrentPage == _setpSpeedSignalWidthSetting)
                    {
                        // Pages contribute whatever their SettingVars hold, in list order;
                        // inserted pages that Back removed are no longer in the list and
                        // contribute nothing.
                        List<VariableInfo_Iner> vars = new List<VariableInfo_Iner>();
                        //在此先保存配置
                        foreach (ViewModelWizardBase wizardBase in this.Pages)
                        {
                            vars.AddRange(wizardBase.SettingVars);
                        }

                        Collection<VariableInfo_Iner> cllVars = new Collection<VariableInfo_Iner>(vars);
                        _basePage.OnNotifyApplyed(StepType.Step_InfoParamSetting, cllVars);
                        _basePage.GearRate = this._gearRate;
                        // RequestClose is raised after the values are handed over; the index check
                        // below then finds no later page.
                        OnRequestClose();
                    }
                    else if (CurrentPage == _setpSpeedModeSourceASettng)
                    {
                        // Insertions go directly after the current page, each ++ moving one slot
                        // further. Example: with Speed_SourceA and mode 0, [A, Width] becomes [A,
                        // Digital, Ramp, Width]; with Speed_SourceAAndB and mode 1, [A, B, Width]
                        // becomes [A, AI, B, Width].
                        int insertInedx = _pages.IndexOf(CurrentPage);
                        // Modes 1 and 2 insert the same kind of page with the same argument; any
                        // mode other than 0, 1 or 2 inserts no input page here.
                        double iSelectMode = _setpSpeedModeSourceASettng.SelectMode.ItemVal;
                        if (0 == iSelectMode)
                        {
                            DigitalSettingViewModel dlg = new DigitalSettingViewModel(_basePage, 1539);
                            _pages.Insert(++insertInedx, dlg);
                        }
                        else if (1 == iSelectMode)
                        {
                            AISourceSettingViewModel dlg = new AISourceSettingViewModel(_basePage, 848);
                            _pages.Insert(++insertInedx, dlg);
                        }
                        else if (2==iSelectMode)
                        {
                            AISourceSettingViewModel dlg = new AISourceSettingViewModel(_basePage, 848);
                            _pages.Insert(++insertInedx, dlg);
                        }

                        // The ramp page follows source A only when A is the sole source; with both
                        // sources, B's branch supplies the ramp.
                        if (_basePage.ControlModeType == ParamSettingType.Speed_SourceA)
                        {
                            RampFunctionSettingViewModel dlg=new RampFunctionSettingViewModel(_basePage);
                            _pages.Insert(++insertInedx, dlg);
                        }
                    }
                    else if (CurrentPage == _setpSpeedModeSourceBSettng)
                    {
                        int insertInedx = _pages.IndexOf(CurrentPage);
                        double iSelectMode = _setpSpeedModeSourceBSettng.SelectMode.ItemVal;

                        // A new ramp page is created on each Next from B. Modes 0 to 2 insert an
                        // input page followed by it; mode 5 instead inserts a
                        // MultiFragmentRunModeSettingViewModel and then a
                        // FragmentSettingViewModel, and other modes insert nothing.
                        RampFunctionSettingViewModel dlgRampFuntion=new RampFunctionSettingViewModel(_basePage); 
                        if (0 == iSelectMode)
                        {
                            DigitalSettingViewModel dlg = new DigitalSettingViewModel(_basePage, 1539);
                            _pages.Insert(++insertInedx, dlg);
                            _pages.Insert(++insertInedx, dlgRampFuntion); 

                        }
                        else if (1 == iSelectMode)
                        {
                            AISourceSettingViewModel dlg = new AISourceSettingViewModel(_basePage, 848);
                            _pages.Insert(++insertInedx, dlg);
                            _pages.Insert(++insertInedx, dlgRampFuntion); 
                        }
                        else if (2 == iSelectMode)
                        {
                            AISourceSettingViewModel dlg = new AISourceSettingViewModel(_basePage, 848);
                            _pages.Insert(++insertInedx, dlg);
                            _pages.Insert(++insertInedx, dlgRampFuntion); 
                        }
                        else if (5 == iSelectMode)
                        {
                            MultiFragmentRunModeSettingViewModel select = new MultiFragmentRunModeSettingViewModel(_basePage);
                            _pages.Insert(++insertInedx, select);
                            FragmentSettingViewModel fragment=new FragmentSettingViewModel(_basePage);
                            _pages.Insert(++insertInedx, fragment);
                        }
                    }
                }
                else
                {
                    return;
                }

                // Advances to the page after the current one, which after an insertion is the
                // first inserted page; nothing moves when the current page is last.
                if (CurrentPageIndex < this.Pages.Count - 1)
                    this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
            }
        }

        #endregion // MoveNextCommand

        #region CurrentPage

        /// <summary>
        /// Returns the workspace page that is currently onscreen.
        /// </summary>
        public ViewModelWizardBase CurrentPage
        {
            get { return _currentPage; }
            // Setting the same page again does nothing. Otherwise the IsCurrentPage flag moves
            // from the old page to the new one, and IsOnLastPage is raised too because it depends
            // on CurrentPage.
            private set
            {
                if (value == _currentPage)
                    return;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                OnPropertyChanged("CurrentPage");
                OnPropertyChanged("IsOnLastPage");
            }
        }

        #endregion // CurrentPage

        #region Private Members

        /// <summary>
        ///     Create the page workspace objects and initialize them.
        /// </summary>
        private void CreatePages()
        {
            // Only the opening pages are chosen here; a control mode outside the listed cases
            // leaves just the signal-width page. In the communication case the ramp page is fixed,
            // and Back never removes it because removal only follows source A or B pages.
            var pages = new List<ViewModelWizardBase>();
            if (_basePage != null)
            {
                ParamSettingType paramType = _basePage.ControlModeType;
                switch (paramType)
                {
                    case ParamSettingType.Speed_SourceA:
                        pages.Add(_setpSpeedModeSourceASettng);
                        break;
                    case ParamSettingType.Speed_SourceB:
                        pages.Add(_setpSpeedModeSourceBSettng);
                        break;
                    case ParamSettingType.Speed_SourceAAndB:
                    case ParamSettingType.Speed_SourceAOrB: //速度A档B切换
                        pages.Add(_setpSpeedModeSourceASettng);
                        pages.Add(_setpSpeedModeSourceBSettng);
                        break;
                    case ParamSettingType.Speed_SourceCommunacation:
                        pages.Add(_stepCommunicationSetting);
                        pages.Add(_stepRampFunctionSetting);
                        break;
                }
            }

            pages.Add(_setpSpeedSignalWidthSetting);
            _pages = new Collection<ViewModelWizardBase>(pages);
        }

        #endregion // Private Members

        #region CurrentPageIndex

        /// <summary>
        /// Position of CurrentPage found by searching Pages, or -1 when there is no current page;
        /// CanMoveToPreviousPage needs it above 0.
        /// </summary>
        int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                    return -1;

                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        #endregion // CurrentPageIndex

        #region RequestClose [event]

        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // Copying the delegate to a local before the null check keeps a handler removed on
            // another thread from being nulled between the check and the call.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion // RequestClose [event]


        /// <summary>
        /// True only on the signal-width page, which is the final entry of every list built or
        /// changed here.
        /// </summary>
        public bool IsOnLastPage
        {
            get { return this.CurrentPage == _setpSpeedSignalWidthSetting; }
        }

        public Collection<ViewModelWizardBase> Pages
        {
            // Builds the list only if it is still null; the constructor has already filled it, so
            // this normally returns the existing collection.
            get
            {
                if (_pages == null)
                    CreatePages();
                return _pages;
            }
        }

        #region Fields

        private ViewModelWizardBase _currentPage;
        private Collection<ViewModelWizardBase> _pages;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // Fields

        #region OnPropertyChanged
        protected void OnPropertyChanged(string propertyName)
        {
            // Same local-copy pattern as OnRequestClose, raising PropertyChanged for the named
            // property.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

}
