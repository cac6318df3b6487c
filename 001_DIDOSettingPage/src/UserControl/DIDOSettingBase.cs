/*
 * Base user control whose virtual ReadDIDOSetting, InitUI and ResetUI do nothing and whose
 * GetSettingVar returns null, so a derived control overrides only the members it needs. Its
 * OnPropertyChanged raises PropertyChanged so that bindings can refresh.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;
using System.ComponentModel;

namespace DIDOSettingPage.UserControl
{
    public class DIDOSettingBase : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        

        public  virtual  void ReadDIDOSetting()
        {

        }

        public virtual void InitUI(PageView pageView)
        {
        }

        public virtual List<VariableInfo_Iner> GetSettingVar()
        {
            return null;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the event into a local before the null check means a handler removed between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        public virtual void ResetUI(Define.DIDOSettingMode controlMode, bool bUseBrake)
        {
        }

      
    }
}
