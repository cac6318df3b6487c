/*
 * Edits the communication speed command at CommunicationSpeedSettingAddr. The constructor loads
 * its info and current value through the base page. IsValid checks the entered value against the
 * parameter's MinVal and MaxVal, bounds included, before queuing it alone in SettingVars.
 */
using System.Windows;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.SpeedMode;

/// <summary>
/// Single-setting page for the speed value at CommunicationSpeedSettingAddr, the speed command
/// when the source is communication.
/// </summary>
internal class CommunicationSettingViewModel : ViewModelWizardBase
{
    private int _iCommunicationSpeedSetting;

    // No file gives this address.
    private readonly int CommunicationSpeedSettingAddr = 12553;

    private VariableInfo_Iner _varInfoCommunicationSpeedSetting = new();

    public CommunicationSettingViewModel(BasePage basePage)
    {
        _basePage = basePage;
        if (basePage != null)
        {
            _varInfoCommunicationSpeedSetting = basePage.GetVarInfo(CommunicationSpeedSettingAddr);
            // The cast to int drops any fractional part of the stored value.
            CommunicationSpeedSetting = (int)basePage.ValueOfSettingVar(CommunicationSpeedSettingAddr);
        }
    }

    public int CommunicationSpeedSetting
    {
        get { return _iCommunicationSpeedSetting; }
        set
        {
            _iCommunicationSpeedSetting = value;
            OnPropertyChanged("CommunicationSpeedSetting");
        }
    }

    public override bool IsValid()
    {
        double minValue = _varInfoCommunicationSpeedSetting.MinVal;
        double maxValue = _varInfoCommunicationSpeedSetting.MaxVal;
        // The int is compared as a double; with a range of -100 to 100, an entry of 100 passes,
        // while 101 shows the message and returns false without touching SettingVars.
        if (CommunicationSpeedSetting < minValue || CommunicationSpeedSetting > maxValue)
        {
            string tip = string.Format((string)Application.Current.FindResource("CommunicationSpeedInstructionBoundaryFormat"), minValue, maxValue);
            MessageBox.Show(tip);
            return false;
        }

        // Cleared first so the list holds only this one variable.
        SettingVars.Clear();
        _varInfoCommunicationSpeedSetting.CurentVal = CommunicationSpeedSetting;
        SettingVars.Add(_varInfoCommunicationSpeedSetting);
        return true;
    }
}
