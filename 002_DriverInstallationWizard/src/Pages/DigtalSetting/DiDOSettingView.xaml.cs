using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using DIDOSettingPage.UserControl;

namespace DriverInstallationWizard.Pages.DigtalSetting;

public partial class DiDOSettingView : System.Windows.Controls.UserControl, INotifyPropertyChanged
{
    static DiDOSettingView()
    {
        // The default list is one object held by the property metadata, so every instance that
        // never assigns Value reads that same list.
        var lstSetting = new List<VariableInfo_Iner>();
        DIDOSettingVarsProperty = DependencyProperty.Register("Value", typeof(List<VariableInfo_Iner>),
            typeof(DiDOSettingView),
            new FrameworkPropertyMetadata(lstSetting), null);
    }
    public DiDOSettingView()
    {
        InitializeComponent();
        Loaded += DidoManageControl_Loaded;
    }

    /// <summary>
    /// Loaded can fire again when the control re-enters the visual tree, and each time a new
    /// setting control and Frame are built and Value is replaced.
    /// </summary>
    private void DidoManageControl_Loaded(object sender, RoutedEventArgs e)
    {
        PageView pv = Helper.FindVisualParent<PageView>(this);
        if (pv != null)
        {
            if (pv.ProductLineID == 13)
            {
                if (pv.ProductModuleID == 263)
                {
                    _settingVeiw = new DIDOSettingPage.View.DIDOSettingControl();
                }
                else if ((pv.ProductModuleID == 268) || (pv.ProductModuleID == 780))
                {
                    _settingVeiw = new DIDOSettingPage.View.DidoSetttinFor660Control();
                }
                else if ((pv.ProductModuleID == 264) || (pv.ProductModuleID == 777))
                {
                    _settingVeiw = new DIDOSettingPage.View.DidoSetttinFor620NControl();
                }
            }
            if (_settingVeiw != null)
            {
                BasePage basePage = Helper.FindVisualParent<BasePage>(this);
                if (basePage != null)
                {
                    // ResetUI runs before InitUI, and it is skipped entirely when no BasePage
                    // ancestor is found.
                    _settingVeiw.ResetUI(basePage.DIDOMode, basePage.IsUseBrake);
                }
                _settingVeiw.InitUI(pv);
                // Value is taken only after InitUI, so it holds the variables of the initialized
                // control.
                Value = _settingVeiw.GetSettingVar();
            }
            ContentControl.Content = new Frame { Content = _settingVeiw };
        }
    }

    private static DependencyProperty DIDOSettingVarsProperty;

    private DIDOSettingBase _settingVeiw = null;

    public IList<VariableInfo_Iner> Value
    {
        get
        {
            return (IList<VariableInfo_Iner>)GetValue(DIDOSettingVarsProperty);
        }
        set
        {
            SetValue(DIDOSettingVarsProperty, value);
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
