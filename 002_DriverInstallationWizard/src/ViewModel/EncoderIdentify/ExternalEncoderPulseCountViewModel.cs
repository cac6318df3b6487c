/*
 * Derives the encoder feedback pulse count from two captured sample points. While IsRealTimeData
 * is on, ReadRealDataCommand binds addresses 3860 and 3858 and polls them every 100 ms into
 * ValH0F20 and ValH0F18. ApplyPositon1 and ApplyPositon2 copy those live values into (X1, Y1) and
 * (X2, Y2). CalcCommand then sets EncoderFeedbackPulseCount to (Y2 − Y1) / (X2 − X1). IsValid
 * range-checks that count against the variable's limits before publishing it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify;

internal class ExternalEncoderPulseCountViewModel : ViewModelWizardBase
{
    private VariableInfo_Iner _varInfoFeedbackPulseCount = new();

    private readonly int FeedbackPulseCountAddr = 3844;

    /// <summary>
    /// The value at H0020Addr feeds the Y side (ValH0F20) and the value at H0018Addr feeds the X
    /// side (ValH0F18); both addresses are bound, polled and unbound together.
    /// </summary>
    private readonly int H0020Addr = 3860;

    private readonly int H0018Addr = 3858;

    private int _encoderFeedbackPulseCount;
    /// <summary>
    /// All points start at 1, so running Calc before any capture gives a zero X span and leaves the
    /// count unchanged.
    /// </summary>
    private int _y2 = 1;
    private int _x2 = 1;
    private int _y1 = 1;
    private int _x1 = 1;
    private int _valH0F20 = 1;
    private int _valH0F18 = 1;
    private bool _isRealTimeData;

    public ExternalEncoderPulseCountViewModel(BasePage basePage)
    {
        _basePage = basePage;
        if (basePage != null)
        {
            _varInfoFeedbackPulseCount = basePage.GetVarInfo(FeedbackPulseCountAddr);
            _varInfoFeedbackPulseCount.Addr = FeedbackPulseCountAddr;
            EncoderFeedbackPulseCount = (int)basePage.ValueOfSettingVar(FeedbackPulseCountAddr);
        }
    }

    public int EncoderFeedbackPulseCount
    {
        get { return _encoderFeedbackPulseCount; }
        set
        {
            _encoderFeedbackPulseCount = value;
            OnPropertyChanged("EncoderFeedbackPulseCount");
        }
    }

    public int Y2
    {
        get { return _y2; }
        set
        {
            _y2 = value;
            OnPropertyChanged(nameof(Y2));
        }
    }

    public int X2
    {
        get { return _x2; }
        set
        {
            _x2 = value;
            OnPropertyChanged(nameof(X2));
        }
    }

    public int Y1
    {
        get { return _y1; }
        set
        {
            _y1 = value;
            OnPropertyChanged(nameof(Y1));
        }
    }

    public int X1
    {
        get { return _x1; }
        set
        {
            _x1 = value;
            OnPropertyChanged(nameof(X1));
        }
    }

    public int ValH0F20
    {
        get { return _valH0F20; }
        set
        {
            _valH0F20 = value;
            OnPropertyChanged(nameof(ValH0F20));
        }
    }

    public int ValH0F18
    {
        get { return _valH0F18; }
        set
        {
            _valH0F18 = value;
            OnPropertyChanged(nameof(ValH0F18));
        }
    }

    public bool IsRealTimeData
    {
        get { return _isRealTimeData; }
        set
        {
            _isRealTimeData = value;
            OnPropertyChanged(nameof(IsRealTimeData));
        }
    }
    #region CalcCommand
    private RelayCommand _calcCommand;

    public ICommand CalcCommand
    {
        get
        {
            if (_calcCommand == null)
            {
                _calcCommand = new RelayCommand(() => { Calc(); });
            }
            return _calcCommand;
        }
    }

    /// <summary>
    /// Integer division truncates toward zero. For example, Y1 = 1000, Y2 = 5000, X1 = 10 and X2 =
    /// 30 give 4000 / 20 = 200, while a span of 1000 over 3 gives 333.
    /// </summary>
    private void Calc()
    {
        int v = Y2 - Y1;
        int h = X2 - X1;
        // Equal X values would divide by zero, so the previous count is kept instead.
        if (h == 0)
        {
            return;
        }
        EncoderFeedbackPulseCount = v / h;
    }
    #endregion

    #region ReadRealDataCommand
    private RelayCommand _readRealDataCommand;

    public ICommand ReadRealDataCommand
    {
        get
        {
            if (_readRealDataCommand == null)
            {
                _readRealDataCommand = new RelayCommand(() => { ReadRealData(); });
            }
            return _readRealDataCommand;
        }
    }

    /// <summary>
    /// The command reads IsRealTimeData when it executes, so the bound toggle must already hold its
    /// new state; true starts polling and false stops it.
    /// </summary>
    private void ReadRealData()
    {
        if (IsRealTimeData)
        {
            StartReadData();
        }
        else
        {
            StopReadData();
        }
    }

    /// <summary>
    /// Binds both addresses first so the page tracks them, then ticks every 100 ms on the UI
    /// dispatcher; the result is always true.
    /// </summary>
    private bool StartReadData()
    {
        BindVar();
        _timer = new DispatcherTimer();
        _timer.Tick += OnTimerTick;
        _timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
        _timer.Start();
        return true;
    }

    private DispatcherTimer _timer;

    /// <summary>
    /// Unbinds both addresses even when no timer is running; the timer is stopped and released only
    /// if one exists.
    /// </summary>
    public void StopReadData()
    {
        UnBindVar();
        if (_timer != null)
        {
            _timer.Stop();
            _timer = null;
        }
    }

    /// <summary>
    /// Both reads come back as doubles and are truncated to int. Any exception is swallowed, so a
    /// failed tick leaves the previous live values in place.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
        try
        {
            if (_basePage != null)
            {
                double y2 = _basePage.GetVariableValue(H0020Addr.ToString());
                double x2 = _basePage.GetVariableValue(H0018Addr.ToString());
                ValH0F20 = (int)y2;
                ValH0F18 = (int)x2;
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Addresses are passed as their decimal strings, for example "3860", matching the keys used by
    /// GetVariableValue and RemoveVar.
    /// </summary>
    private void BindVar()
    {
        if (_basePage != null)
        {
            _basePage.AddBindVar(H0020Addr.ToString());
            _basePage.AddBindVar(H0018Addr.ToString());
        }
    }

    private void UnBindVar()
    {
        if (_basePage != null)
        {
            _basePage.RemoveVar(H0020Addr.ToString());
            _basePage.RemoveVar(H0018Addr.ToString());
        }
    }
    #endregion

    #region ApplyPositon2Command
    private RelayCommand _applyPositon2Command;

    public ICommand ApplyPositon2Command
    {
        get
        {
            if (_applyPositon2Command == null)
            {
                _applyPositon2Command = new RelayCommand(() => { ApplyPositon2(); });
            }
            return _applyPositon2Command;
        }
    }

    /// <summary>
    /// Captures the current live readings as the second point. Calc must still be run afterwards to
    /// update the count.
    /// </summary>
    private void ApplyPositon2()
    {
        Y2 = ValH0F20;
        X2 = ValH0F18;
    }
    #endregion

    #region ApplyPositon1Command
    private RelayCommand _applyPositon1Command;

    public ICommand ApplyPositon1Command
    {
        get
        {
            if (_applyPositon1Command == null)
            {
                _applyPositon1Command = new RelayCommand(() => { ApplyPositon1(); });
            }
            return _applyPositon1Command;
        }
    }

    private void ApplyPositon1()
    {
        Y1 = ValH0F20;
        X1 = ValH0F18;
    }
    #endregion

    public override bool IsValid()
    {
        // The limits are truncated to int. Out-of-range values show the MotorPulseBound message
        // formatted with min and max, return false, and leave SettingVars untouched.
        int minValue = (int)_varInfoFeedbackPulseCount.MinVal;
        int maxValue = (int)_varInfoFeedbackPulseCount.MaxVal;
        if (EncoderFeedbackPulseCount < minValue || EncoderFeedbackPulseCount > maxValue)
        {
            string tip = string.Format((string)Application.Current.FindResource("MotorPulseBound"), minValue, maxValue);
            MessageBox.Show(tip);
            return false;
        }
        // On success SettingVars is replaced with just the pulse-count variable carrying the
        // edited value.
        SettingVars.Clear();
        _varInfoFeedbackPulseCount.CurentVal = EncoderFeedbackPulseCount;
        SettingVars.Add(_varInfoFeedbackPulseCount);
        return true;
    }
}
