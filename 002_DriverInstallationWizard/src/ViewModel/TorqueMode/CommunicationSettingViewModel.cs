/*
 * Wizard view model for the setting variable at address 12555. It loads the variable's info and
 * current value from the BasePage and exposes the value as CommunicationTorqueSetting. IsValid
 * accepts only values within the variable's inclusive MinVal–MaxVal range, then publishes the
 * variable as the single entry of SettingVars.
 */
using System.Windows;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.TorqueMode;

internal class CommunicationSettingViewModel : ViewModelWizardBase
{
    private int _iCommunicationTorqueSetting;

    private readonly int CommunicationTorqueSettingAddr = 12555;

    private VariableInfo_Iner _varInfoCommunicationTorqueSetting = new();

    public CommunicationSettingViewModel(BasePage basePage)
    {
        _basePage = basePage;
        if (basePage != null)
        {
            _varInfoCommunicationTorqueSetting = basePage.GetVarInfo(CommunicationTorqueSettingAddr);
            CommunicationTorqueSetting = (int)basePage.ValueOfSettingVar(CommunicationTorqueSettingAddr);
        }
    }

    public int CommunicationTorqueSetting
    {
        get { return _iCommunicationTorqueSetting; }
        set
        {
            _iCommunicationTorqueSetting = value;
            OnPropertyChanged("CommunicationTorqueSetting");
        }
    }

    public override bool IsValid()
    {
        // The limits stay double, so the int value is widened before comparing. With limits −3000
        // and 3000, a value of 3001 shows the boundary message formatted with both limits and
        // returns false.
        double minValue = _varInfoCommunicationTorqueSetting.MinVal;
        double maxValue = _varInfoCommunicationTorqueSetting.MaxVal;
        if (CommunicationTorqueSetting < minValue || CommunicationTorqueSetting > maxValue)
        {
            string tip = string.Format((string)Application.Current.FindResource("CommunicationSpeedInstructionBoundaryFormat"), minValue, maxValue);
            MessageBox.Show(tip);
            return false;
        }

        // Reached only for in-range values; SettingVars is cleared so it holds exactly this one
        // variable.
        SettingVars.Clear();
        _varInfoCommunicationTorqueSetting.CurentVal = CommunicationTorqueSetting;
        SettingVars.Add(_varInfoCommunicationTorqueSetting);
        return true;
    }
}
