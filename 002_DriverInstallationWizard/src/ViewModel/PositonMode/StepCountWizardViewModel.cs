/*
 * Runs the position-mode gear-ratio wizard as a page list that grows as the user answers. The list
 * starts with only the setting-mode page, and each forward move validates the current page; on a
 * branching page it then appends the pages for the chosen mode or mechanism. Leaving a mechanism
 * page pushes its pitch and reduction ratio into the matching convert page, and leaving a convert
 * or direct-ratio page writes the resulting gear rate to the shared BasePage. Moving back onto a
 * branching page trims everything after it, and finishing on the threshold page sends every page's
 * SettingVars to BasePage and raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using DriverInstallationWizard.Command;
using System.Collections.ObjectModel;
using DriverInstallationWizard.Pages.PisitonMode;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    public class StepCountWizardViewModel : INotifyPropertyChanged
    {
       
        private readonly StepCountSettingViewModel _stepStepCountSetting;

        /// <summary>
        /// Holds the last gear rate computed from a direct-ratio or convert page, and is copied to
        /// BasePage.GearRate each time it is set.
        /// </summary>
        private double _gearRate;       
        private BasePage  _basePage;

        #region 传动比设置


        /// <summary>
        /// Every page view model is created once in the constructor and reused. Only references to
        /// them are added to and removed from _pages.
        /// </summary>
        private GearRatioSettingModeViewModel _stepGearRatioSettingMode;
        private PositionAdvancedSettingViewModel _stepPositionAdvancedSetting;

        private BallScrewSettingViewModel _stepBallScrewSetting;
        private BandCarrierViewModel _stepBandCarrierSetting;
        private CircularTableViewModel _stepCircularTableSetting;
        private GearSettingViewModel _stepGearSetting;
        private RollerSettingViewModel _stepRollerSetting;

        private GearRatioConvertViewModel _stepGearRatioConvert;
        private ComandLocationFinishThresholdViewModel _stepComandLocationFinishThreshold;

        private GearRadioDirectSetttingViewModel _setpGearRadioDirectSettting;
        private SingleCyclePulseCountSettingViewModel _setpSingleCyclePulseCountSetting;
        private BandCarriereGearRatioConvertViewModel _bandCarriereConvertSetting;
        private CircularTableGearRatioConvertViewModel _circularTableConvertSetting;
        private GearGearRatioConvertViewModel _gearGearRatioConvertSetting;
        private RollerGearRatioConvertViewModel _rollerGearRatioConvertSetting;
        #endregion

        /// <summary>
        /// The convert, direct-ratio, pulse-count, step-count and threshold pages receive basePage.
        /// The mode, advanced and mechanism pages take no arguments.
        /// </summary>
        public StepCountWizardViewModel(BasePage basePage)
        {
           
            _stepStepCountSetting = new StepCountSettingViewModel(basePage);           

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


            // The list starts with the mode page alone, and that page is shown first.
            CreatePages();

            // Show first page
            this.CurrentPage = _stepGearRatioSettingMode;
        }

        private RelayCommand _cancelCommand;

        /// <summary>
        /// 取消安装命令
        /// </summary>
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

        private void CancelOrder()
        {
            // Closes without calling OnNotifyApplyed, so nothing collected by the pages is sent.
            this.OnRequestClose();
        }


        private RelayCommand _movePreviousCommand;
        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    // CanMoveToPreviousPage is passed as the command's second delegate, and
                    // MoveToPreviousPage also checks it itself.
                    _movePreviousCommand = new RelayCommand(() => MoveToPreviousPage(), () => this.CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }

        private bool CanMoveToPreviousPage
        {
            // The mode page is always at index 0, so it is the only page with nothing before it.
            get { return (this.CurrentPage != _stepGearRatioSettingMode); }
        }

        private void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];
                // The mode and advanced pages are the ones that append pages in MoveToNextPage.
                // Landing on either removes everything after it; otherwise going forward would
                // append a second copy. Example: going back from CircularTable in [Mode, Advanced,
                // CircularTable, CircularConvert, StepCount, Threshold] lands on index 1 and
                // removes 6 - 2 = 4 entries, leaving [Mode, Advanced].
                if (this.CurrentPage == _stepGearRatioSettingMode || this.CurrentPage == _stepPositionAdvancedSetting)
                {
                    int firstRemoveIndex = this.CurrentPageIndex + 1;
                    int iLeftTotalItemCount = this._pages.Count - firstRemoveIndex;
                    // Removes at the same index each time, since later items shift down after
                    // every removal.
                    while (iLeftTotalItemCount-- > 0)
                    {
                        this._pages.RemoveAt(firstRemoveIndex);
                    }
                }
            }
        }


        private RelayCommand _moveNextCommand;
        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(() => MoveToNextPage(), () => this.CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }

        private bool CanMoveToNextPage
        {
            // Always true once the constructor has set the first page.
            get { return this.CurrentPage != null; }
        }

        private void MoveToNextPage()
        {
            if (this.CanMoveToNextPage)
            {
                // A page that fails validation stays open, so the value can be corrected.
                if (!this.CurrentPage.IsValid())
                {
                    return;
                }

                // The threshold page ends every path. Any other page first runs the branch below,
                // then advances, and the threshold page is reloaded when reached.
                if (this.CurrentPage != this._stepComandLocationFinishThreshold)
                {
                    if (this.CurrentPage == _stepGearRatioSettingMode)
                    {
                        // SettingMode 0 means direct ratio entry, 1 goes through the advanced page
                        // to pick a mechanism, and any other value uses the pulse-count page.
                        // Modes 0 and other append step-count and threshold here; for mode 1 the
                        // advanced page appends them later.
                        if (_stepGearRatioSettingMode.SettingMode == 0)
                        {
                            _pages.Add(this._setpGearRadioDirectSettting);
                            _pages.Add(this._stepStepCountSetting);
                            _pages.Add(this._stepComandLocationFinishThreshold);
                        }
                        else if (1 == _stepGearRatioSettingMode.SettingMode)
                        {
                            _pages.Add(this._stepPositionAdvancedSetting);
                        }
                        else    //电机单圈脉冲数
                        {
                            _pages.Add(this._setpSingleCyclePulseCountSetting);
                            _pages.Add(this._stepStepCountSetting);
                            _pages.Add(this._stepComandLocationFinishThreshold);
                        }
                    }
                    else if (this.CurrentPage == this._stepPositionAdvancedSetting)
                    {
                         // Each mechanism adds its own input page and its convert page. An
                         // unmatched type adds neither, so the path goes straight to the
                         // step-count page.
                         MechanicalType enMechanicalType = _stepPositionAdvancedSetting.enMechanicalType;
                         switch (enMechanicalType)
                         {
                             case MechanicalType.Mechanical_BallScrew:
                                 {
                                     _pages.Add(_stepBallScrewSetting);
                                     _pages.Add(_stepGearRatioConvert);
                                 }
                                 break;
                             case MechanicalType.Mechanical_BandCarrier:
                                 {
                                     _pages.Add(_stepBandCarrierSetting);
                                      _pages.Add(_bandCarriereConvertSetting);
                                 }
                                 break;
                             case MechanicalType.Mechanical_CircularTable:
                                 {
                                     _pages.Add(_stepCircularTableSetting);
                                     _pages.Add(_circularTableConvertSetting);

                                 }
                                 break;
                             case MechanicalType.Mechanical_Gear:
                                 {
                                     _pages.Add(_stepGearSetting);
                                     _pages.Add(_gearGearRatioConvertSetting);
                                 }
                                 break;
                             case MechanicalType.Mechanical_Roller:
                                 {
                                     _pages.Add(_stepRollerSetting);
                                     _pages.Add(_rollerGearRatioConvertSetting);

                                 }
                                 break;
                         }
                        _pages.Add(this._stepStepCountSetting);
                        _pages.Add(this._stepComandLocationFinishThreshold);

                       
                    }
                    else if (this.CurrentPage == _stepBallScrewSetting)
                    {
                        // Pushing parameters when leaving the mechanism page lets the convert page
                        // recompute its denominator before it is shown. The circular table passes
                        // only the reduction ratio, since its convert page uses a fixed 360 where
                        // others use a pitch.
                        _stepGearRatioConvert.SetGearParam(_stepBallScrewSetting.Pitch, _stepBallScrewSetting.SpeedRateNumerator,
                            _stepBallScrewSetting.SpeedRateDenominator);
                           
                    }
                    else if (this.CurrentPage == _stepCircularTableSetting)
                    {
                        _circularTableConvertSetting.SetGearParam(_stepCircularTableSetting.SpeedRateNumerator,
                            _stepCircularTableSetting.SpeedRateDenominator);
                    }
                    else if (this.CurrentPage == _stepBandCarrierSetting)
                    {
                        _bandCarriereConvertSetting.SetGearParam(_stepBandCarrierSetting.Pitch, 
                            _stepBandCarrierSetting.SpeedRateNumerator,
                            _stepBandCarrierSetting.SpeedRateDenominator);
                    }
                    else if (this.CurrentPage == _stepGearSetting)
                    {
                        _gearGearRatioConvertSetting.SetGearParam(_stepGearSetting.Pitch,
                            _stepGearSetting.SpeedRateNumerator,
                            _stepGearSetting.SpeedRateDenominator);
                    }
                    else if (this.CurrentPage == _stepRollerSetting)
                    {
                        _rollerGearRatioConvertSetting.SetGearParam(_stepRollerSetting.Pitch,
                            _stepRollerSetting.SpeedRateNumerator,
                            _stepRollerSetting.SpeedRateDenominator);
                    }
                    else if (this.CurrentPage == _setpGearRadioDirectSettting)
                    {
                        // Taken as a double, so numerator 131072 over denominator 10000 gives
                        // 13.1072. It is written to BasePage before the next page is shown.
                        _gearRate = _setpGearRadioDirectSettting.GearNumerator * 1.0 / _setpGearRadioDirectSettting.GearDenominator;
                        _basePage.GearRate = this._gearRate;
                    }
                    else if (this.CurrentPage == _stepGearRatioConvert)
                    {
                        // Each convert page's ratio is EncoderBitVal / Denominator. These are the
                        // same values that page's IsValid range check has just accepted.
                        _gearRate = _stepGearRatioConvert.EncoderBitVal * 1.0 / _stepGearRatioConvert.Denominator;
                        _basePage.GearRate = this._gearRate;
                    }
                    else if (this.CurrentPage == _bandCarriereConvertSetting)
                    {
                        _gearRate = _bandCarriereConvertSetting.EncoderBitVal * 1.0 / _bandCarriereConvertSetting.Denominator;
                        _basePage.GearRate = this._gearRate;
                    }
                    else if (this.CurrentPage == _circularTableConvertSetting)
                    {
                        _gearRate = _circularTableConvertSetting.EncoderBitVal * 1.0 / _circularTableConvertSetting.Denominator;
                        _basePage.GearRate = this._gearRate;
                    }
                    else if (this.CurrentPage == _gearGearRatioConvertSetting)
                    {
                        _gearRate = _gearGearRatioConvertSetting.EncoderBitVal * 1.0 / _gearGearRatioConvertSetting.Denominator;
                        _basePage.GearRate = this._gearRate;
                    }
                    else if (this.CurrentPage == _rollerGearRatioConvertSetting)
                    {
                        _gearRate = _rollerGearRatioConvertSetting.EncoderBitVal * 1.0 / _rollerGearRatioConvertSetting.Denominator;
                        _basePage.GearRate = this._gearRate;
                    }

                    // Advances only when a page follows, so on a page with none after it the
                    // current page stays.
                    if (this.CurrentPageIndex < this.Pages.Count - 1)
                    {
                        this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];

                    }
                    // Reloaded on every arrival, after the branch above has updated
                    // BasePage.GearRate.
                    if (this.CurrentPage == _stepComandLocationFinishThreshold)
                    {
                        _stepComandLocationFinishThreshold.Reload();
                    }
                    

                }
                else
                {
                    //全部完成，发送信息

                    List<VariableInfo_Iner> arrayVariableInfos = new List<VariableInfo_Iner>();
                    // Pages holds only the path taken, since moving back trims abandoned branches.
                    // Entries are gathered in page order.
                    foreach (var var in Pages)
                    {
                       arrayVariableInfos.AddRange( var.SettingVars);
                    }

                    Collection<VariableInfo_Iner> varInfos = new Collection<VariableInfo_Iner>(arrayVariableInfos);

                    // The collected values go to BasePage under Step_InfoParamSetting before the
                    // wizard asks to close.
                    _basePage.OnNotifyApplyed(StepType.Step_InfoParamSetting, varInfos);
              
                    this.OnRequestClose();
                                        

                }

              
            }
        }
        #region CurrentPage

        ViewModelWizardBase _currentPage;
        public ViewModelWizardBase CurrentPage
        {
            get
            {
                return this._currentPage;
            }
            private set
            {
                // Reassigning the same page raises no notifications.
                if (value == this._currentPage)
                    return;

                // Only one page has IsCurrentPage set, because the old page is cleared before the
                // new one is marked.
                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = false;

                this._currentPage = value;

                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = true;

                this.OnPropertyChanged("CurrentPage");
                // IsOnLastPage depends on CurrentPage, so its change is announced as well.
                this.OnPropertyChanged("IsOnLastPage");
            }
        }

        #endregion // CurrentPage

        #region CreatePages

        /// <summary>
        /// Creates all of the pages in the workflow.
        /// </summary>
        void CreatePages()
        {
            // The list starts with just the mode page, and MoveToNextPage adds the rest.
            List<ViewModelWizardBase> allPages = new List<ViewModelWizardBase>();

          
            allPages.Add(_stepGearRatioSettingMode);
            this._pages = new Collection<ViewModelWizardBase>(allPages);
        }

        /// <summary>
        /// 当前页面序列号
        /// </summary>
        private int CurrentPageIndex
        {
            get
            {
                // Returns -1 when no page is current. Otherwise it is the page's position in
                // Pages, which is used to step by one in either direction.
                if (this.CurrentPage == null)
                {
                    return -1;
                }
                return this.Pages.IndexOf(this.CurrentPage);
            }
        }
        #endregion // CreatePages

        #region RequestClose [event]

        /// <summary>
        /// Raised when this workflow should be closed.
        /// </summary>
        public event EventHandler RequestClose;
        void OnRequestClose()
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion // RequestClose [event]
        #region props

        /// <summary>
        /// Returns true if this is the last page of the workflow.
        /// </summary>
        public bool IsOnLastPage
        {
            // The threshold page is last on every path that MoveToNextPage builds.
            get { return this.CurrentPage == _stepComandLocationFinishThreshold; }
        }

        private Collection<ViewModelWizardBase> _pages;

        /// <summary>
        /// Returns the collection of all the pages in the workflow.
        /// </summary>
        public Collection< ViewModelWizardBase> Pages
        {
            get
            {
                // The constructor normally builds the list already, so this lazy path covers only
                // a null list.
                if (_pages == null)
                {
                    CreatePages();
                }

                return _pages;
            }
        }
        #endregion // Properties

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性值发生改变
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
