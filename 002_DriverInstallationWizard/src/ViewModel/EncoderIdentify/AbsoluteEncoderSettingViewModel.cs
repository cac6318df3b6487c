/*
 * Wizard view model for the single setting variable at address 513. It loads that variable's info
 * and current value from the BasePage and exposes the value as FormMode for binding. IsValid
 * writes FormMode back into the variable and makes it the only entry of SettingVars.
 */
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify;

internal class AbsoluteEncoderSettingViewModel : ViewModelWizardBase
{
    private VariableInfo_Iner _varInfo = new();

    private readonly int MainAddr = 513;

    private int _formMode;

    public AbsoluteEncoderSettingViewModel(BasePage basePage)
    {
        _basePage = basePage;
        if (basePage != null)
        {
            _varInfo = basePage.GetVarInfo(MainAddr);
            // Stamps the address onto the fetched info so the variable published from IsValid
            // carries it.
            _varInfo.Addr = MainAddr;
            FormMode = (int)basePage.ValueOfSettingVar(MainAddr);
        }
    }

    public int FormMode
    {
        get { return _formMode; }
        set
        {
            _formMode = value;
            OnPropertyChanged("FormMode");
        }
    }

    /// <summary>
    /// Always succeeds. Without a BasePage, the freshly constructed default info is published with
    /// FormMode's value.
    /// </summary>
    public override bool IsValid()
    {
        SettingVars.Clear();
        _varInfo.CurentVal = FormMode;
        SettingVars.Add(_varInfo);
        return true;
    }
}
