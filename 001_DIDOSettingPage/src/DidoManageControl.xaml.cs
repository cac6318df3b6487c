/*
 * Hosts the DI/DO monitoring page. When the control is loaded, it picks a monitor view from
 * ProductLineID and ProductModuleID, sets the IsHaveAIAO and IsHaveVDIDO flags, and shows the
 * chosen view inside a Frame. The constructor loads a language resource file before
 * InitializeComponent and makes the control its own DataContext, so XAML bindings read the two
 * flags directly. A lock-guarded list of variable addresses is edited by AddBindVar, RemoveVar and
 * RemoveAllVar, and GetBindingVariableIdCollection hands out a copy of it.
 */
using DIDOSettingPage.View;
using DIDOSettingPage.ViewModel;
using InoFunctionDiagramControl.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DIDOSettingPage
{
    /// <summary>
    /// DidoManageControl.xaml 的交互逻辑
    /// </summary>
    public partial class DidoManageControl : PageView, INotifyPropertyChanged
    {

        /// <summary>
        /// Holds the registered addresses, duplicates included; every read and write of it takes
        /// _lockBindVars.
        /// </summary>
        List<String> _lstBindVar = new List<string>();
        object _lockBindVars = new object();
        private bool _isHaveAIAO = false;

        private bool _isHaveVDIDO = true;

        public DidoManageControl(int intLanguageLCID)
        {
            // The language file is loaded before InitializeComponent runs; any value other than
            // 2052 or 2057 loads no file at all.
            if (intLanguageLCID == 2052)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/zh-cn.xaml");
            }
            else if (intLanguageLCID == 2057)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/en-us.xaml");
            }
            InitializeComponent();
            this.DataContext = this;
            // The product IDs are read only in this handler, after construction, not in the
            // constructor.
            this.Loaded += DidoManageControl_Loaded;
        }

        void DidoManageControl_Loaded(object sender, RoutedEventArgs e)
        {

            if (ProductLineID == 13 && (ProductModuleID == 268 || ProductModuleID == 264 || ProductModuleID == 269 || ProductModuleID == 777 || ProductModuleID == 780 || ProductModuleID == 270 || ProductModuleID == 273 || ProductModuleID == 274 || ProductModuleID == 263 || ProductModuleID == 778))
            {
                IsHaveAIAO = false;
            }
            else
            {
                IsHaveAIAO = true;
            }
            System.Windows.Controls.UserControl content = null;
            if (ProductLineID == 13)
            {
                if (ProductModuleID == 263)
                {
                    IsHaveVDIDO = false;
                    content = new DIDOMonitorFor520PView();
                }
                else if (ProductModuleID == 268 || ProductModuleID == 780)
                {
                    content = new DIDOMonitorFor660View();
                }
                else if (ProductModuleID == 269 || ProductModuleID == 270 || ProductModuleID == 273 || ProductModuleID == 274)
                {
                    IsHaveVDIDO = false;
                    content = new DIDOMonitorFor660NView();
                }
                else if (ProductModuleID == 264)
                {
                    content = new DIDOMonitorFor620NView();
                }
                else if (ProductModuleID == 777)
                {
                    content = new DIDOMonitorFor620FView();
                }
                else if (ProductModuleID == 778)
                {
                    IsHaveVDIDO = false;
                    content = new DIDOMonitorFor520NView();
                }
            }
            // Any other drive gets the general monitor, which also shows the AI/AO values.
            if (content == null)
            {
                content = new DIDOMonitorView();
            }
            // A new Frame and view are built on each Loaded event, so a repeated Loaded replaces
            // the current view with a fresh one.
            this.ContentControl.Content = new Frame() { Content = content };
        }


        public override IList<string> GetBindingVariableIdCollection()
        {
            
            IList<string> listBind = null;
            lock (_lockBindVars)
            {
                // Returns a snapshot taken under the lock, so callers can enumerate it while other
                // threads add or remove entries.
                listBind = new List<string>(_lstBindVar);
            }
            return listBind;
        }

        public void AddBindVar(string strAddr)
        {
            lock (_lockBindVars) _lstBindVar.Add(strAddr);
        }

        public void RemoveAllVar()
        {
            lock (_lockBindVars) _lstBindVar.Clear();
        }

        public void RemoveVar(string strAddr)
        {
            // List.Remove drops only the first matching entry, so an address added twice stays
            // registered once.
            lock (_lockBindVars) _lstBindVar.Remove(strAddr);
        }
        /// <summary>
        /// Both setters raise PropertyChanged on every assignment, even when the value has not
        /// changed.
        /// </summary>
        public bool IsHaveAIAO
        {
            get { return _isHaveAIAO; }
            set {
                _isHaveAIAO = value;
                OnPropertyChanged("IsHaveAIAO");
            }
        }

        public bool IsHaveVDIDO
        {
            get { return _isHaveVDIDO; }
            set
            {
                _isHaveVDIDO = value;
                OnPropertyChanged("IsHaveVDIDO");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
