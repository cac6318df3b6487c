/*
 * Wizard view model for five setting variables at consecutive addresses 4353–4357. The constructor
 * loads each variable's info from the BasePage and fills FragmentIndex and StartFragmentIndex with
 * every integer in the matching MinVal–MaxVal range. It preselects the current item for the three
 * item-list variables through GetSelectValue. RunMode derives IsUseMargin and IsWaitingTime, which
 * decide whether the margin and waiting-time variables are published. IsValid requires
 * FragmentCount to be at least StartFragment, then rebuilds SettingVars in a fixed order.
 */
using System.Collections.ObjectModel;
using System.Windows;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.PositonMode;

internal class MultiFragmentDetailSettingViewMode : ViewModelWizardBase
{
    private VariableInfo_Iner _varInfoFragmentCount = new();
    private VariableInfo_Iner _varInfoMargin = new();
    private VariableInfo_Iner _varInfoWaitingTime = new();
    private VariableInfo_Iner _varInfoCommandType = new();
    private VariableInfo_Iner _varInfoStartFragment = new();

    private readonly int FragmentCountAddr = 4353;
    private readonly int MarginAddr = 4354;
    private readonly int WaitingTimeAddr = 4355;
    private readonly int CommandTypeAddr = 4356;
    private readonly int StartFragmentAddr = 4357;


    private int _fragmentCount;
    /// <summary>
    /// Both index lists are created lazily by their getters, so the constructor can add to them
    /// without assigning them first.
    /// </summary>
    private Collection<int> _lstFragmentIndex;
    private Collection<int> _lstStartFragmentIndex;
    private Collection<VariableItem_Iner> _varInfoMarginModeItems;
    private VariableItem_Iner _marginMode;
    private Collection<VariableItem_Iner> _varInfoWaitTimeUnitItems;
    private VariableItem_Iner _waitTimeUnit;
    private Collection<VariableItem_Iner> _varInfoCommandTypeItems;
    private VariableItem_Iner _commandType;
    private int _startFragment;


    public MultiFragmentDetailSettingViewMode(BasePage basePage)
    {
        _basePage = basePage;
        if (basePage != null)
        {
            _varInfoFragmentCount = basePage.GetVarInfo(FragmentCountAddr);
            FragmentCount = (int)basePage.ValueOfSettingVar(FragmentCountAddr);
            int mixValue = (int)_varInfoFragmentCount.MinVal;
            int maxValue = (int)_varInfoFragmentCount.MaxVal;
            // The inclusive loop with MinVal 1 and MaxVal 16 yields 16 entries, 1 through 16. If
            // MinVal exceeds MaxVal the list stays empty.
            for (int i = mixValue; i <= maxValue; i++)
            {
                FragmentIndex.Add(i);
            }


            _varInfoMargin = basePage.GetVarInfo(MarginAddr);
            VarInfoMarginModeItems = _varInfoMargin.Items;
            // Without items the selection is not looked up and MarginMode keeps its null default;
            // the same pattern applies to the waiting-time and command-type selections below.
            if (VarInfoMarginModeItems != null && VarInfoMarginModeItems.Count > 0)
            {
                MarginMode = basePage.GetSelectValue(VarInfoMarginModeItems, MarginAddr);
            }

            _varInfoWaitingTime = basePage.GetVarInfo(WaitingTimeAddr);
            VarInfoWaitTimeUnitItems = _varInfoWaitingTime.Items;
            if (VarInfoWaitTimeUnitItems != null && VarInfoWaitTimeUnitItems.Count > 0)
            {
                WaitTimeUnit = basePage.GetSelectValue(VarInfoWaitTimeUnitItems, WaitingTimeAddr);
            }

            _varInfoCommandType = basePage.GetVarInfo(CommandTypeAddr);
            VarInfoCommandTypeItems = _varInfoCommandType.Items;
            if (VarInfoCommandTypeItems != null && VarInfoCommandTypeItems.Count > 0)
            {
                CommandType = basePage.GetSelectValue(VarInfoCommandTypeItems, CommandTypeAddr);
            }

            _varInfoStartFragment = basePage.GetVarInfo(StartFragmentAddr);
            StartFragment = (int)_varInfoStartFragment.DefaultVal;
            StartFragment = (int)basePage.ValueOfSettingVar(StartFragmentAddr);

            int minStartValue = (int)_varInfoStartFragment.MinVal;
            int maxStartValue = (int)_varInfoStartFragment.MaxVal;
            // Built the same way as FragmentIndex, but from the start-fragment variable's own
            // limits.
            for (int i = minStartValue; i <= maxStartValue; i++)
            {
                StartFragmentIndex.Add(i);
            }
        }
    }

    /// <summary>
    /// Collection&lt;int&gt; raises no collection-change notifications, so entries added after the
    /// view has bound do not show unless the property is reassigned.
    /// </summary>
    public Collection<int> FragmentIndex
    {
        get
        {
            if (_lstFragmentIndex == null)
            {
                _lstFragmentIndex = new Collection<int>();
            }
            return _lstFragmentIndex;
        }
        set
        {
            _lstFragmentIndex = value;
            OnPropertyChanged("FragmentIndex");
        }
    }

    public Collection<int> StartFragmentIndex
    {
        get
        {
            if (_lstStartFragmentIndex == null)
            {
                _lstStartFragmentIndex = new Collection<int>();
            }
            return _lstStartFragmentIndex;
        }
        set
        {
            _lstStartFragmentIndex = value;
            OnPropertyChanged("StartFragmentIndex");
        }
    }

    public Collection<VariableItem_Iner> VarInfoMarginModeItems
    {
        get { return _varInfoMarginModeItems; }
        set
        {
            _varInfoMarginModeItems = value;
            OnPropertyChanged("VarInfoMarginModeItems");
        }
    }

    public VariableItem_Iner MarginMode
    {
        get { return _marginMode; }
        set
        {
            _marginMode = value;
            OnPropertyChanged("MarginMode");
        }
    }

    public Collection<VariableItem_Iner> VarInfoWaitTimeUnitItems
    {
        get { return _varInfoWaitTimeUnitItems; }
        set
        {
            _varInfoWaitTimeUnitItems = value;
            OnPropertyChanged("VarInfoWaitTimeUnitItems");
        }
    }

    public VariableItem_Iner WaitTimeUnit
    {
        get { return _waitTimeUnit; }
        set
        {
            _waitTimeUnit = value;
            OnPropertyChanged("WaitTimeUnit");
        }
    }

    public Collection<VariableItem_Iner> VarInfoCommandTypeItems
    {
        get { return _varInfoCommandTypeItems; }
        set
        {
            _varInfoCommandTypeItems = value;
            OnPropertyChanged("VarInfoCommandTypeItems");
        }
    }

    public VariableItem_Iner CommandType
    {
        get { return _commandType; }
        set
        {
            _commandType = value;
            OnPropertyChanged("CommandType");
        }
    }

    public int FragmentCount
    {
        get { return _fragmentCount; }
        set
        {
            _fragmentCount = value;
            OnPropertyChanged("FragmentCount");
        }
    }

    public int StartFragment
    {
        get { return _startFragment; }
        set
        {
            _startFragment = value;
            OnPropertyChanged("StartFragment");
        }
    }


    private int _runMode;

    /// <summary>
    /// 当前的操作模式
    /// </summary>
    public int RunMode
    {
        get { return _runMode; }
        set
        {
            _runMode = value;
            if (_runMode != 2)
            {
                IsUseMargin = true;
            }
            else
            {
                IsUseMargin = false;
            }

            if ((_runMode == 0) || (_runMode == 1))
            {
                IsWaitingTime = true;
            }
            else
            {
                IsWaitingTime = false;
            }
        }
    }

    /// <summary>
    /// Both flags start false and change only when RunMode is assigned, so until then IsValid
    /// publishes neither margin nor waiting time.
    /// </summary>
    private bool _isWaitingTime;

    public bool IsWaitingTime
    {
        get { return _isWaitingTime; }
        set
        {
            _isWaitingTime = value;
            OnPropertyChanged("IsWaitingTime");
        }
    }

    private bool _isUseMargin;
    /// <summary>
    /// 是否使用裕量
    /// </summary>
    public bool IsUseMargin
    {
        get { return _isUseMargin; }
        set
        {
            _isUseMargin = value;
            OnPropertyChanged("IsUseMargin");
        }
    }

    public override bool IsValid()
    {
        // For example, FragmentCount 4 with StartFragment 5 shows the BeginFragmentTip message and
        // returns false without touching SettingVars.
        if (FragmentCount < StartFragment)
        {
            System.Windows.Forms.MessageBox.Show((string)Application.Current.FindResource("BeginFragmentTip"));
            return false;
        }
        // Publishing order is fragment count, then optional margin, then optional waiting time,
        // then command type, then start fragment.
        SettingVars.Clear();

        _varInfoFragmentCount.CurentVal = FragmentCount;
        SettingVars.Add(_varInfoFragmentCount);
        if (IsUseMargin)
        {
            // Item-list variables publish the ItemVal of the selected item, not its position in
            // the list.
            _varInfoMargin.CurentVal = MarginMode.ItemVal;
            SettingVars.Add(_varInfoMargin);
        }

        if (IsWaitingTime)
        {
            _varInfoWaitingTime.CurentVal = WaitTimeUnit.ItemVal;
            SettingVars.Add(_varInfoWaitingTime);
        }

        _varInfoCommandType.CurentVal = CommandType.ItemVal;
        SettingVars.Add(_varInfoCommandType);

        _varInfoStartFragment.CurentVal = StartFragment;
        SettingVars.Add(_varInfoStartFragment);
        return true;
    }

}
