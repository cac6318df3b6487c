/*
 * Base for the wizard's view models. It holds the host page, a lazily created list of the
 * variables a page wants applied, and property change notification.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Host page, set by each subclass constructor.
        /// </summary>
        protected BasePage _basePage;
        private Collection<VariableInfo_Iner> _lstSettingVar = null;
        public Collection<VariableInfo_Iner> SettingVars
        {
            get
            {
                // Created on first read, so callers never see null; a null assigned through the
                // setter is replaced on the next read.
                if (null == _lstSettingVar)
                {
                    _lstSettingVar = new Collection<VariableInfo_Iner>();
                }
                return _lstSettingVar;
            }
            set
            {
                _lstSettingVar = value;
                // Raises the event directly rather than through the virtual OnPropertyChanged, so
                // overrides do not see this change.
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SettingVars"));
                }
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

      
    }
}
