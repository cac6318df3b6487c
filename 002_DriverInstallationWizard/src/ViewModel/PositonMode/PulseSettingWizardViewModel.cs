/*
 * Drives the multi-step pulse and position setting wizard. It owns one view model per step and
 * keeps the ordered list of steps on the current route, and the Cancel, Previous and Next commands
 * move CurrentPage along that list. The list starts with only the gear-ratio mode step and grows
 * when Next is pressed on a branching step. Going back to a branching step cuts off everything
 * after it. Leaving the threshold step gathers every listed step's SettingVars, hands them to
 * BasePage and raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages.EncoderIdentify;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl;
using InoFunctionDiagramControl.Interface;
namespace DriverInstallationWizard.ViewModel.PositonMode
{
    public class PulseSettingWizardViewModel : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Each step is created once and reused on every route, so values typed into a step survive
        /// when the user goes back and re-enters it.
        /// </summary>
        private readonly PulseParamSettingViewModel _stepPulseParamSetting;
        private readonly GearRatioSettingModeViewModel _stepGearRatioSettingMode;
        private readonly PositionAdvancedSettingViewModel _stepPositionAdvancedSetting;
        private readonly BallScrewSettingViewModel _stepBallScrewSetting;
        private readonly BandCarrierViewModel _stepBandCarrierSetting;
        private readonly CircularTableViewModel _stepCircularTableSetting;
        private readonly GearSettingViewModel _stepGearSetting;
        private readonly RollerSettingViewModel _stepRollerSetting;
        private readonly GearRatioConvertViewModel _stepGearRatioConvert;
        private readonly ComandLocationFinishThresholdViewModel _stepComandLocationFinishThreshold;
        private readonly GearRadioDirectSetttingViewModel _setpGearRadioDirectSettting;
        private readonly PulseFormSettingViewModel _stepPulseFormSetting;
        private readonly BandCarriereGearRatioConvertViewModel _bandCarriereConvertSetting;
        private readonly CircularTableGearRatioConvertViewModel _circularTableConvertSetting;
        private readonly GearGearRatioConvertViewModel _gearGearRatioConvertSetting;
        private readonly RollerGearRatioConvertViewModel _rollerGearRatioConvertSetting;
        private readonly SingleCyclePulseCountSettingViewModel _setpSingleCyclePulseCountSetting;//单圈脉冲数直接设定

        BasePage _basePage;
        /// <summary>
        /// The most recent ratio computed on a direct or conversion step, which is also copied to
        /// BasePage.GearRate.
        /// </summary>
        private double _gearRate;

        private ICommand _cancelCommand;
        private ICommand _moveNextCommand;
        private ICommand _movePreviousCommand;

        /// <summary>
        /// Set only through the CurrentPage setter, which keeps the IsCurrentPage flags in step
        /// with this field.
        /// </summary>
        private ViewModelWizardBase _currentPage;
        /// <summary>
        /// The active route: the mode step followed by whichever steps the choices so far have
        /// appended.
        /// </summary>
        private Collection<ViewModelWizardBase> _pages;
        #endregion

        public PulseSettingWizardViewModel(BasePage basePage)
        {
            // Steps that read or write device variables receive basePage; the purely mechanical
            // steps do not.
            this._stepPulseParamSetting = new PulseParamSettingViewModel(basePage);
            this._stepGearRatioSettingMode = new GearRatioSettingModeViewModel();
            this._stepPositionAdvancedSetting = new PositionAdvancedSettingViewModel();
            this._stepBallScrewSetting = new BallScrewSettingViewModel();
            this._stepGearRatioConvert = new GearRatioConvertViewModel(basePage);
            this._stepComandLocationFinishThreshold = new ComandLocationFinishThresholdViewModel(basePage);
            this._setpGearRadioDirectSettting = new GearRadioDirectSetttingViewModel(basePage);
            this._stepPulseFormSetting = new PulseFormSettingViewModel(basePage);
            this._setpSingleCyclePulseCountSetting = new SingleCyclePulseCountSettingViewModel(basePage);
            this._stepBandCarrierSetting = new BandCarrierViewModel();
            this._stepGearSetting = new GearSettingViewModel();
            this._stepRollerSetting = new RollerSettingViewModel();
            this._stepCircularTableSetting = new CircularTableViewModel();
            this._bandCarriereConvertSetting = new BandCarriereGearRatioConvertViewModel(basePage);
            this._circularTableConvertSetting = new CircularTableGearRatioConvertViewModel(basePage);
            this._gearGearRatioConvertSetting = new GearGearRatioConvertViewModel(basePage);
            this._rollerGearRatioConvertSetting = new RollerGearRatioConvertViewModel(basePage);


            this._basePage = basePage;
            CreatePages();
            // The route begins with just the mode step, which is also the step that disables
            // Previous.
            CurrentPage = _stepGearRatioSettingMode;//对页面进行初始化
        }

        #region Commands
        /// <summary>
        /// 退出
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always see the same
                // command instance.
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(() => CancelOrder());
                return _cancelCommand;
            }
        }
        /// <summary>
        /// Raises RequestClose without applying anything, so values entered so far are dropped.
        /// </summary>
        private void CancelOrder()
        {
            OnRequestClose();
        }

        /// <summary>
        /// 上一步
        /// </summary>
        public ICommand MovePreviousCommand
        {
            get
            {
                // The CanExecute predicate lets the bound button disable itself on the first step.
                if (_movePreviousCommand == null)
                    _movePreviousCommand = new RelayCommand(() => MoveToPreviousPage(), () => CanMoveToPreviousPage);
                return _movePreviousCommand;
            }
        }
        private Boolean CanMoveToPreviousPage
        {
            get { return CurrentPage != _stepGearRatioSettingMode; }
        }

        /// <summary>
        /// 上一步
        /// </summary>
        private void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {
                // Steps back one entry in the current route. It relies on CurrentPage being in
                // Pages, which holds because every page set here comes from that list.
                CurrentPage = Pages[(CurrentPageIndex - 1)];

                // These two steps decide which steps follow, so the tail is removed and the next
                // Next rebuilds it for the new choice. Example: [Mode, Direct, PulseParam,
                // PulseForm, Threshold] going back from Direct gives index 0, startIndex 1, count
                // 4, leaving [Mode]. Without this, a second Next would append a duplicate route.
                if (CurrentPage == _stepGearRatioSettingMode || CurrentPage == _stepPositionAdvancedSetting)
                {
                    int startIndex = CurrentPageIndex + 1;
                    var count = _pages.Count - startIndex;
                    while (count-- > 0  )
                    {
                        // Removing at the same index repeatedly shifts each later entry into it,
                        // so count removals clear the whole tail.
                        _pages.RemoveAt(startIndex);
                    }
                }
            }
        }

        /// <summary>
        /// 下一步
        /// </summary>
        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                    _moveNextCommand = new RelayCommand(() => MoveToNextPage(), () => CanMoveToNextPage);
                return _moveNextCommand;
            }
        }

        private Boolean CanMoveToNextPage
        {
            get
            {
                // After construction CurrentPage is never null, so Next always stays enabled; an
                // invalid step is handled inside MoveToNextPage instead.
                return CurrentPage != null;
            }
        }
        /// <summary>
        /// 下一步
        /// </summary>
        private void MoveToNextPage()
        {
            if (CanMoveToNextPage)
            {
                // A failed check keeps the wizard on the page, so the value can be corrected.
                if (!CurrentPage.IsValid())
                {
                    return;
                }
                // The threshold step is the last one on every route. Its Next applies the
                // collected SettingVars of every step on the route, in route order, and closes the
                // wizard instead of advancing.
                if (CurrentPage == _stepComandLocationFinishThreshold)
                {
                    List<VariableInfo_Iner> vars = new List<VariableInfo_Iner>();
                    foreach (ViewModelWizardBase viewModelWizardBase in this.Pages)
                    {
                        vars.AddRange(viewModelWizardBase.SettingVars);
                    }
                    Collection<VariableInfo_Iner> settingVars = new Collection<VariableInfo_Iner>(vars);
                    _basePage.OnNotifyApplyed(StepType.Step_InfoParamSetting, settingVars);
                    OnRequestClose();
                    return;
                }
                else if (CurrentPage == _stepGearRatioSettingMode)  
                {
                    // Appends the route chosen on the mode step. Mode 0 sets the ratio directly,
                    // mode 1 goes through mechanism and motor parameters, and any other value sets
                    // the per-revolution pulse count. The pages are appended before the advance
                    // below, so the first new step becomes current straight away.
                    if (_stepGearRatioSettingMode.SettingMode == 0)  //直接设定传动比  1-电机转速XX度对应的负载XXmm或XXrad
                    {
                        _pages.Add(_setpGearRadioDirectSettting);
                        _pages.Add(_stepPulseParamSetting);
                        _pages.Add(_stepPulseFormSetting);
                        _pages.Add(_stepComandLocationFinishThreshold);
                    }
                    else if (1  == _stepGearRatioSettingMode.SettingMode)//设置机械参数和电机参数  页面
                    {
                        _pages.Add(_stepPositionAdvancedSetting);
                    }
                    else
                    {
                        _pages.Add(_setpSingleCyclePulseCountSetting); //2-单圈脉冲数直接设定
                        _pages.Add(_stepPulseParamSetting);
                        _pages.Add(_stepPulseFormSetting);
                        _pages.Add(_stepComandLocationFinishThreshold);
                        
                    }

                }
                else if (CurrentPage == _stepPositionAdvancedSetting)
                {

                   // Each mechanism adds its parameter step and then its own conversion step. A
                   // value matching no case adds neither, and the route goes straight to the three
                   // common steps.
                   MechanicalType enMechanicalType = _stepPositionAdvancedSetting.enMechanicalType;
                    switch (enMechanicalType)
                    {
                        case MechanicalType.Mechanical_BallScrew:
                            _pages.Add(_stepBallScrewSetting); //滚珠丝杠
                            _pages.Add(_stepGearRatioConvert);
                            break;
                        case MechanicalType.Mechanical_BandCarrier:
                            _pages.Add(_stepBandCarrierSetting);  //皮带
                            _pages.Add(_bandCarriereConvertSetting);
                            break;
                        case MechanicalType.Mechanical_CircularTable: 
                            _pages.Add(_stepCircularTableSetting);
                            _pages.Add(_circularTableConvertSetting);
                            break;
                        case MechanicalType.Mechanical_Gear:
                            _pages.Add(_stepGearSetting); //齿轮
                            _pages.Add(_gearGearRatioConvertSetting);
                            break;
                        case MechanicalType.Mechanical_Roller:
                            _pages.Add(_stepRollerSetting); //滚轮
                            _pages.Add(_rollerGearRatioConvertSetting);
                            break;         
                    }
                    
                    // Every mechanical route ends with the same pulse parameter, pulse form and
                    // threshold steps.
                    _pages.Add(_stepPulseParamSetting);
                    _pages.Add(_stepPulseFormSetting);
                    _pages.Add(_stepComandLocationFinishThreshold);

                }
                else if (CurrentPage == _stepBallScrewSetting)
                {
                    // Parameter steps push their validated values into the matching conversion
                    // step, so that step can show its derived values when it becomes current next.
                    _stepGearRatioConvert.SetGearParam(_stepBallScrewSetting.Pitch, _stepBallScrewSetting.SpeedRateNumerator, _stepBallScrewSetting.SpeedRateDenominator);   
                }
                else if (CurrentPage == _stepCircularTableSetting)
                {
                    _circularTableConvertSetting.SetGearParam(_stepCircularTableSetting.SpeedRateNumerator,_stepCircularTableSetting.SpeedRateDenominator);   

                }
                else if (CurrentPage == _stepBandCarrierSetting)
                {
                    _bandCarriereConvertSetting.SetGearParam(_stepBandCarrierSetting.Pitch,_stepBandCarrierSetting.SpeedRateNumerator,_stepBandCarrierSetting.SpeedRateDenominator);   
                }
                else if (CurrentPage == _stepGearSetting)
                {
                    _gearGearRatioConvertSetting.SetGearParam(_stepGearSetting.Pitch,_stepGearSetting.SpeedRateNumerator,_stepGearSetting.SpeedRateDenominator);   
                }
                else if (CurrentPage == _stepRollerSetting)
                {
                    _rollerGearRatioConvertSetting.SetGearParam(_stepRollerSetting.Pitch,_stepRollerSetting.SpeedRateNumerator,_stepRollerSetting.SpeedRateDenominator);    
                }
                else if (CurrentPage == _setpGearRadioDirectSettting)
                {
                    // The 1.0 factor forces floating-point division, so numerator 3 and
                    // denominator 2 give 1.5 instead of the integer result 1.
                    _gearRate = (_setpGearRadioDirectSettting.GearNumerator * 1.0 / _setpGearRadioDirectSettting.GearDenominator);
                    _basePage.GearRate = _gearRate;
                }
                else if (CurrentPage == _stepGearRatioConvert)
                {
                    // Each conversion step's rate is its EncoderBitVal divided by its Denominator.
                    // For example, 1048576 / 10000 = 104.8576 is stored both locally and on
                    // BasePage.
                    _gearRate = (_stepGearRatioConvert.EncoderBitVal * 1.0 /  _stepGearRatioConvert.Denominator);

                    _basePage.GearRate = _gearRate;    
                }
                else if (CurrentPage == _bandCarriereConvertSetting)
                {
                    _gearRate = (_bandCarriereConvertSetting.EncoderBitVal * 1.0 / _bandCarriereConvertSetting.Denominator);
                    _basePage.GearRate = _gearRate;    
                }
                else if (CurrentPage == _circularTableConvertSetting)
                {
                    _gearRate = (_circularTableConvertSetting.EncoderBitVal * 1.0 / _circularTableConvertSetting.Denominator);
                    _basePage.GearRate = _gearRate;    
                }
                else if (CurrentPage == _gearGearRatioConvertSetting)
                {
                    _gearRate = (_gearGearRatioConvertSetting.EncoderBitVal * 1.0 / _gearGearRatioConvertSetting.Denominator);
                    _basePage.GearRate = _gearRate;    
                }
                else if (CurrentPage == _rollerGearRatioConvertSetting)
                {
                    _gearRate = (_rollerGearRatioConvertSetting.EncoderBitVal * 1.0 / _rollerGearRatioConvertSetting.Denominator);
                    _basePage.GearRate = _gearRate;    
                }
                

                // The guard keeps the index in range; when CurrentPage is already last, it stays
                // put.
                if (CurrentPageIndex < (this.Pages.Count - 1))
                {
                    CurrentPage = this.Pages[(CurrentPageIndex + 1)];   //跳转到下一步
                }

                // The threshold step is reloaded every time Next lands on it, so it reflects
                // values written by earlier steps.
                if (CurrentPage == _stepComandLocationFinishThreshold)
                {
                    _stepComandLocationFinishThreshold.Reload();
                }
            }
        }

        /// <summary>
        /// 当前页面
        /// </summary>
        public ViewModelWizardBase CurrentPage
        {
            get
            {
                return _currentPage;
            }
            private set
            {
                // Reassigning the same step returns early, so no property-change events fire.
                if (value == _currentPage)
                    return;

                // Only one step at a time carries IsCurrentPage = true.
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                OnPropertyChanged("CurrentPage");
                // IsOnLastPage is derived from CurrentPage, so it has to be re-announced whenever
                // CurrentPage changes.
                OnPropertyChanged("IsOnLastPage");
            }
        }
        /// <summary>
        /// Rebuilds the route as just the mode step; it is called from the constructor and by the
        /// lazy Pages getter.
        /// </summary>
        private void CreatePages()
        {
            var allPages = new List<ViewModelWizardBase>();
            allPages.Add(_stepGearRatioSettingMode);//第一步
            _pages = new Collection<ViewModelWizardBase>(allPages);
            
        }

        private int CurrentPageIndex
        {
            // Returns -1 when there is no current page, so a caller adding 1 would land on index
            // 0.
            get { return (CurrentPage == null) ? -1 : Pages.IndexOf(CurrentPage); }
        }

        #endregion


        #region RequestClose [event]
        public event EventHandler RequestClose;
        #endregion

        #region OnRequestClose
        /// <summary>
        /// With no subscribers, closing does nothing.
        /// </summary>
        private void OnRequestClose()
        {
            if (RequestClose != null)
                RequestClose(this, EventArgs.Empty);
        }
        #endregion


        #region Properties
        public Boolean IsOnLastPage
        {
            // True only on the threshold step, which is the final step of every route.
            get { return CurrentPage == _stepComandLocationFinishThreshold; }
        }

        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                // The constructor already builds the list, so this lazy path only matters if
                // _pages is read before CreatePages runs.
                if (_pages == null)
                    CreatePages();
                return _pages;
            }
        }
        #endregion


        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
        }
        #endregion


    }
}
