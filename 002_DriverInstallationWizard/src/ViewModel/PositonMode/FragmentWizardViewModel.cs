/*
 * Runs a position-mode wizard whose page list starts with only the gear-ratio mode page and grows
 * as the user moves forward. Choices on the mode page and on the mechanism page decide which pages
 * are appended. Going back onto either of those pages trims everything after it, so the branch can
 * be chosen again. Before each advance the current page must validate, and some values are passed
 * on: mechanism parameters go to conversion pages, the run mode goes to the detail page, and
 * computed gear rates go to the BasePage. Next on the threshold page gathers SettingVars from
 * every listed page, reports them through OnNotifyApplyed and raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.Command;
using InoFunctionDiagramControl.Interface;
namespace DriverInstallationWizard.ViewModel.PositonMode
{
    public class FragmentWizardViewModel : INotifyPropertyChanged
    {
        readonly MultiFragmentRunModeSettingViewModel _stepMultiFragmentRunModeSetting;
        readonly MultiFragmentDetailSettingViewMode _stepMultiFragmentDetailSetting;
        readonly FragmentSettingViewModel _stepFragmentSetting;
        readonly GearRatioSettingModeViewModel _stepGearRatioSettingMode;
        readonly PositionAdvancedSettingViewModel _stepPositionAdvancedSetting;
        readonly BallScrewSettingViewModel _stepBallScrewSetting;
        readonly BandCarrierViewModel _stepBandCarrierSetting;
        readonly CircularTableViewModel _stepCircularTableSetting;
        readonly GearSettingViewModel _stepGearSetting;
        readonly RollerSettingViewModel _stepRollerSetting;
        readonly GearRatioConvertViewModel _stepGearRatioConvert;
        readonly ComandLocationFinishThresholdViewModel _stepComandLocationFinishThreshold;
        readonly GearRadioDirectSetttingViewModel _setpGearRadioDirectSettting;
        readonly BandCarriereGearRatioConvertViewModel _bandCarriereConvertSetting;
        readonly CircularTableGearRatioConvertViewModel _circularTableConvertSetting;
        readonly GearGearRatioConvertViewModel _gearGearRatioConvertSetting;
        readonly RollerGearRatioConvertViewModel _rollerGearRatioConvertSetting;
        readonly SingleCyclePulseCountSettingViewModel _setpSingleCyclePulseCountSetting;
        readonly BasePage _basePage = null;
        /// <summary>
        /// The last ratio computed from a ratio or conversion page, also pushed to
        /// BasePage.GearRate.
        /// </summary>
        double _gearRate = 0.0;
        public FragmentWizardViewModel(BasePage basePage)
            : base()
        {
            // Every step is created once here. Navigation only adds and removes references to
            // these same instances, so values entered on a page survive leaving and re-entering
            // it.
            _stepMultiFragmentRunModeSetting = new MultiFragmentRunModeSettingViewModel(basePage);
            _stepMultiFragmentDetailSetting = new MultiFragmentDetailSettingViewMode(basePage);
            _stepFragmentSetting = new FragmentSettingViewModel(basePage);
            _stepGearRatioSettingMode = new GearRatioSettingModeViewModel();
            _stepPositionAdvancedSetting = new PositionAdvancedSettingViewModel();
            _stepBallScrewSetting = new BallScrewSettingViewModel();
            _stepGearRatioConvert = new GearRatioConvertViewModel(basePage);
            _stepComandLocationFinishThreshold = new ComandLocationFinishThresholdViewModel(basePage);
            _setpGearRadioDirectSettting = new GearRadioDirectSetttingViewModel(basePage);
            _setpSingleCyclePulseCountSetting = new SingleCyclePulseCountSettingViewModel(basePage);

            _stepBandCarrierSetting = new BandCarrierViewModel();
            _stepGearSetting = new GearSettingViewModel();
            _stepRollerSetting = new RollerSettingViewModel();
            _stepCircularTableSetting = new CircularTableViewModel();

            _bandCarriereConvertSetting = new BandCarriereGearRatioConvertViewModel(basePage);
            _circularTableConvertSetting = new CircularTableGearRatioConvertViewModel(basePage);
            _gearGearRatioConvertSetting = new GearGearRatioConvertViewModel(basePage);
            _rollerGearRatioConvertSetting = new RollerGearRatioConvertViewModel(basePage);

            _basePage = basePage;
            CreatePages();
            // Set after CreatePages so that the mode page is already in Pages and CurrentPageIndex
            // returns 0.
            CurrentPage = _stepGearRatioSettingMode;
        }
        #region Data

        RelayCommand _cancelCommand;
        RelayCommand _moveNextCommand;
        RelayCommand _movePreviousCommand;
        ViewModelWizardBase _currentPage;
        Collection<ViewModelWizardBase> _pages;

        #endregion // Data
        #region Commands

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    // The command is created on first access and reused after that.
                    _cancelCommand = new RelayCommand(() =>
                      {
                          CancelOrder();
                      });
                }
                return _cancelCommand;
            }
        }

        void CancelOrder()
        {
          
            OnRequestClose();
        }

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    // The second delegate ties the command's availability to
                    // CanMoveToPreviousPage.
                    _movePreviousCommand = new RelayCommand(
                        () => MoveToPreviousPage(),
                        () => CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }
        bool CanMoveToPreviousPage
        {
            get
            {
                // Back is unavailable only on the mode page, which is always the first entry in
                // Pages.
                return CurrentPage != _stepGearRatioSettingMode;
            }
        }
        void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {
                CurrentPage = this.Pages[CurrentPageIndex - 1];
                // Landing on a branch page removes every later page, so the next Next appends
                // pages for whatever is chosen then. For example, with Pages = [mode, advanced,
                // ballScrew, convert, run, detail, fragment, threshold], going back from ballScrew
                // gives index 1 and nCnt = 8 - 2 = 6. Six removals at index 2 leave [mode,
                // advanced]. Going back onto a non-branch page trims nothing.
                if (CurrentPage == _stepGearRatioSettingMode || CurrentPage == _stepPositionAdvancedSetting)
                {
                    int nListCount =_pages.Count;
                    int nCnt = nListCount - (CurrentPageIndex + 1);
                    while (nCnt-- > 0) _pages.RemoveAt(CurrentPageIndex + 1);
                }
            }
        }

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        () => MoveToNextPage(),
                        () => CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }
        bool CanMoveToNextPage
        {
            get
            {
                // Next is enabled whenever a page is shown, and validity is checked inside
                // MoveToNextPage instead.
                return CurrentPage != null;
            }
        }

        void MoveToNextPage()
        {
            if (CanMoveToNextPage)
            {
                // An invalid page stays on screen, and nothing is applied.
                if (!CurrentPage.IsValid())
                {
                    return;
                }
              
                else
                {
                    // The threshold page ends the wizard. SettingVars are concatenated in
                    // page-list order, with no removal of duplicates. Pages outside the current
                    // branch are not in Pages and contribute nothing.
                    if (CurrentPage == _stepComandLocationFinishThreshold)
                    {
                        List<VariableInfo_Iner> list = new List<VariableInfo_Iner>();
                        foreach (var page in Pages)
                        {
                            list.AddRange(page.SettingVars);
                        }
                        Collection<VariableInfo_Iner> varList = new Collection<VariableInfo_Iner>(list);
                        this._basePage.OnNotifyApplyed(StepType.Step_InfoParamSetting,varList);
                        OnRequestClose();
                        return;
                    }
                    else if (CurrentPage == _stepGearRatioSettingMode)
                    {
                        //设置变比
                        if (_stepGearRatioSettingMode.SettingMode == 0)
                        {
                            _pages.Add(_setpGearRadioDirectSettting);
                            _pages.Add(_stepMultiFragmentRunModeSetting);
                            _pages.Add(_stepMultiFragmentDetailSetting);
                            _pages.Add(_stepFragmentSetting);
                            _pages.Add(_stepComandLocationFinishThreshold);
                        }
                        else if (_stepGearRatioSettingMode.SettingMode == 1)
                        {
                            _pages.Add(_stepPositionAdvancedSetting);
                        }
                        else
                        {
                            _pages.Add(_setpSingleCyclePulseCountSetting);
                            _pages.Add(_stepMultiFragmentRunModeSetting);
                            _pages.Add(_stepMultiFragmentDetailSetting);
                            _pages.Add(_stepFragmentSetting);
                            _pages.Add(_stepComandLocationFinishThreshold);
                        }
                        
                    }

                    else if (CurrentPage == _stepPositionAdvancedSetting)
                    {
                        // Each known mechanism adds its parameter page followed by its conversion
                        // page. Any other type, such as Mechanical_ELSE, adds neither, so the
                        // run-mode page comes next.
                        MechanicalType enMechanicalType = _stepPositionAdvancedSetting.enMechanicalType;
                        switch (enMechanicalType)
                        {
                            case MechanicalType.Mechanical_BallScrew:
                                _pages.Add(_stepBallScrewSetting);
                                _pages.Add(_stepGearRatioConvert);
                                break;
                            case MechanicalType.Mechanical_BandCarrier:
                                _pages.Add(_stepBandCarrierSetting);
                                _pages.Add(_bandCarriereConvertSetting);
                                break;
                            case MechanicalType.Mechanical_CircularTable:
                                _pages.Add(_stepCircularTableSetting);
                                _pages.Add(_circularTableConvertSetting);
                                break;
                            case MechanicalType.Mechanical_Gear:
                                _pages.Add(_stepGearSetting);
                                _pages.Add(_gearGearRatioConvertSetting);
                                break;
                            case MechanicalType.Mechanical_Roller:
                                _pages.Add(_stepRollerSetting);
                                _pages.Add(_rollerGearRatioConvertSetting);
                                break;
                            default:
                                break;
                        }
                        _pages.Add(_stepMultiFragmentRunModeSetting);
                        _pages.Add(_stepMultiFragmentDetailSetting);
                        _pages.Add(_stepFragmentSetting);
                        _pages.Add(_stepComandLocationFinishThreshold);
                    }
                    else if (CurrentPage == _stepBallScrewSetting)
                    {
                        // The conversion page is next in the list, so its parameters are copied in
                        // here before it is shown.
                        _stepGearRatioConvert.SetGearParam(_stepBallScrewSetting.Pitch, _stepBallScrewSetting.SpeedRateNumerator, _stepBallScrewSetting.SpeedRateDenominator);
                    }
                    else if (CurrentPage == _stepCircularTableSetting)
                    {
                        _circularTableConvertSetting.SetGearParam(_stepCircularTableSetting.SpeedRateNumerator, _stepCircularTableSetting.SpeedRateDenominator);
                    }
                    else if (CurrentPage == _stepBandCarrierSetting)
                    {
                        _bandCarriereConvertSetting.SetGearParam(_stepBandCarrierSetting.Pitch,_stepBandCarrierSetting.SpeedRateNumerator, _stepBandCarrierSetting.SpeedRateDenominator);
                    }
                    else if (CurrentPage == _stepGearSetting)
                    {
                        _gearGearRatioConvertSetting.SetGearParam(_stepGearSetting.Pitch,_stepGearSetting.SpeedRateNumerator, _stepGearSetting.SpeedRateDenominator);
                    }
                    else if (CurrentPage == _stepRollerSetting)
                    {
                        _rollerGearRatioConvertSetting.SetGearParam(_stepRollerSetting.Pitch,_stepRollerSetting.SpeedRateNumerator, _stepRollerSetting.SpeedRateDenominator);
                    }
                    else if (CurrentPage == _stepMultiFragmentRunModeSetting)
                    {
                        if (_stepMultiFragmentRunModeSetting.SelectMode != null)
                        {
                            // The selected item's value is cast to int and handed to the detail
                            // page. With no selection, the detail page keeps its previous run
                            // mode.
                            int nMode = (int)_stepMultiFragmentRunModeSetting.SelectMode.ItemVal;
                            _stepMultiFragmentDetailSetting.RunMode = nMode;
                        }
                    }
                    else if (CurrentPage == _setpGearRadioDirectSettting)
                    {
                        // The ratio is numerator over denominator in floating point, for example
                        // 131072 / 10000 = 13.1072. A zero denominator gives Infinity or NaN
                        // rather than an exception.
                        _gearRate = (double)_setpGearRadioDirectSettting.GearNumerator / _setpGearRadioDirectSettting.GearDenominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    else if (CurrentPage == _stepGearRatioConvert)
                    {
                        // Same rule with the encoder value as numerator. The four conversion
                        // branches below repeat it for their own pages.
                        _gearRate = (double)_stepGearRatioConvert.EncoderBitVal / _stepGearRatioConvert.Denominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    else if (CurrentPage == _bandCarriereConvertSetting)
                    {
                        _gearRate = (double)_bandCarriereConvertSetting.EncoderBitVal / _bandCarriereConvertSetting.Denominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    else if (CurrentPage == _circularTableConvertSetting)
                    {
                        _gearRate = (double)_circularTableConvertSetting.EncoderBitVal / _circularTableConvertSetting.Denominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    else if (CurrentPage == _gearGearRatioConvertSetting)
                    {
                        _gearRate = (double)_gearGearRatioConvertSetting.EncoderBitVal / _gearGearRatioConvertSetting.Denominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    else if (CurrentPage == _rollerGearRatioConvertSetting)
                    {
                        _gearRate = (double)_rollerGearRatioConvertSetting.EncoderBitVal / _rollerGearRatioConvertSetting.Denominator;
                        this._basePage.GearRate = _gearRate;
                    }
                    // The wizard advances only if a later page exists. On the last entry the
                    // current page stays shown.
                    if (CurrentPageIndex < this.Pages.Count - 1)
                    {
                         CurrentPage = this.Pages[CurrentPageIndex + 1];
                     }
                    // Reload runs every time the threshold page is entered forward, after earlier
                    // pages may have changed GearRate.
                    if(CurrentPage == _stepComandLocationFinishThreshold)
                    {
                        _stepComandLocationFinishThreshold.Reload();
                    }
                }
            }
        }

        public ViewModelWizardBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                // Setting the page already shown does nothing and raises no events.
                if (value == _currentPage)
                    return;
                if (_currentPage != null)
                {
                    _currentPage.IsCurrentPage = false;
                }
                _currentPage = value;
                if (_currentPage != null)
                {
                     
                    _currentPage.IsCurrentPage = true;
                }
                OnPropertyChanged("CurrentPage");
                // IsOnLastPage is derived from CurrentPage, so both changes are announced
                // together.
                OnPropertyChanged("IsOnLastPage");
            }
        }

        /// <summary>
        /// Resets the list to the mode page alone. It is called from the constructor and lazily
        /// from Pages.
        /// </summary>
        void CreatePages()
        {
            List<ViewModelWizardBase> pages = new List<ViewModelWizardBase>();
            pages.Add(_stepGearRatioSettingMode);
            _pages = new Collection<ViewModelWizardBase>(pages);
        }
        #endregion // Commands
        #region Private Helpers

        int CurrentPageIndex
        {
            get
            {
                // Returns -1 when no page is shown. IndexOf finds the first match, and each page
                // instance appears at most once per branch.
                return (CurrentPage == null) ? -1 : Pages.IndexOf(CurrentPage);
            }
        }

        #endregion // Private Helpers
        #region RequestClose [event]

        /// <summary>
        /// Raised when this workspace should be removed from the UI.
        /// </summary>
        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot null it out.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
        #region Observed

        public bool IsOnLastPage
        {
            // The last page is defined as the threshold page, not by its position in Pages.
            get { return CurrentPage == _stepComandLocationFinishThreshold; }
        }

        #endregion // Observed
        #region Pages

        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                if (_pages == null)
                    CreatePages();
                return _pages;
            }
        }

        #endregion // Pages

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
