/*
 * Drives a torque-mode setup wizard as a sequence of page view models that all share one base
 * page. The constructor builds the starting sequence from the base page's control mode, always
 * ending with the filter and constants page, and shows the first page. Next validates the current
 * page, inserts a digital or analog input page after a source A or B page according to its
 * selection, and on the final page gathers every page's setting variables, passes them to the base
 * page and raises RequestClose. Previous drops the inserted pages after the page it returns to,
 * and Cancel raises RequestClose without applying anything.
 */
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Define;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    public class TorqueModeWizardViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly CommunicationSettingViewModel _stepCommunicationSetting; //通信設置
        private readonly TorqueModeSourceASettngViewModel _setpTorqueModeSourceASettng; //トルク制御：トルク指令源A選択
        private readonly TorqueModeSourceBSettngViewModel _setpTorqueModeSourceBSettng; //トルク制御：トルク指令源B選択
        private readonly TorqueFilterWaveConstSettingViewModel _stepTorqueFilterWaveConstSetting;//トルク制御的各種定数設定

        /// <summary>
        /// Shared with every page view model; receives the collected settings and the gear rate
        /// when the wizard finishes.
        /// </summary>
        BasePage _basePage;

        /// <summary>
        /// Copied into the base page's GearRate after the settings are applied.
        /// </summary>
        double _gearRate;
        RelayCommand _cancelCommand;
        RelayCommand _moveNextCommand;
        RelayCommand _movePreviousCommand;
        ViewModelWizardBase _currentPage;
        /// <summary>
        /// Working page order; input pages are inserted into and removed from it as the user moves
        /// forward and back, while the filter page stays last.
        /// </summary>
        Collection<ViewModelWizardBase> _pages;
        #endregion // Fields

        #region Constructor

        /// <summary>
        /// The fixed page view models are created once here and reused, so the reference
        /// comparisons against these fields later identify which step is shown.
        /// </summary>
        public TorqueModeWizardViewModel(BasePage basePage)
        {
            this._stepCommunicationSetting = new CommunicationSettingViewModel(basePage);                       //通信設置
            this._setpTorqueModeSourceASettng = new TorqueModeSourceASettngViewModel(basePage);                 //トルク制御：トルク指令源A選択
            this._setpTorqueModeSourceBSettng = new TorqueModeSourceBSettngViewModel(basePage);                 //トルク制御：トルク指令源B選択
            this._stepTorqueFilterWaveConstSetting = new TorqueFilterWaveConstSettingViewModel(basePage);       //トルク制御的各種定数設定
            this._basePage = basePage;

            CreatePages();

            // The list always holds at least the filter page, so index 0 exists even when the
            // control mode matches no case.
            this.CurrentPage = this._pages[0];
        }
        #endregion // Constructor

        #region CancelCommand

        public ICommand CancelCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same command
                // instance.
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(() => this.CancelOrder());
                return _cancelCommand;
            }
        }

        /// <summary>
        /// Closes the wizard without sending any settings to the base page.
        /// </summary>
        void CancelOrder()
        {
            OnRequestClose();
        }

        #endregion // CancelCommand

        #region MovePreviousCommand

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                    _movePreviousCommand = new RelayCommand(() => this.MoveToPreviousPage(), () => this.CanMoveToPreviousPage);
                return _movePreviousCommand;
            }
        }

        bool CanMoveToPreviousPage
        {
            // False on the first page and also when no page is current, since the index is then
            // -1.
            get { return 0 < this.CurrentPageIndex; }
        }

        void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];

                // Drops the pages after the new current page up to the next fixed page (source B or
                // the filter page), so inserted input pages are rebuilt from the next selection.
                // For example, with [A, Digital, B, Filter], going back from Digital to A removes
                // only Digital and leaves [A, B, Filter].
                var startIndex = this.CurrentPageIndex + 1;

                // Ends at the latest at the filter page, which is always last and lies after the
                // page just moved back to, so the index never runs past the list.
                while (this._pages[startIndex] != this._setpTorqueModeSourceBSettng
                    && this._pages[startIndex] != this._stepTorqueFilterWaveConstSetting)
                    this._pages.RemoveAt(startIndex);
            }
        }

        #endregion

        #region MoveNextCommand

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                    _moveNextCommand = new RelayCommand(() => this.MoveToNextPage(), () => this.CanMoveToNextPage);
                return _moveNextCommand;
            }
        }

        bool CanMoveToNextPage
        {
            get
            {
                // Only checks that a page is shown; page validity is checked inside MoveToNextPage
                // instead.
                return null != this.CurrentPage;
            }
        }

        void MoveToNextPage()
        {
            if (this.CanMoveToNextPage)
            {
                // An invalid page stays on screen without handing any settings to the base page.
                if (false == this.CurrentPage.IsValid())
                {
                    return;
                }

                if (this.CurrentPage == this._stepTorqueFilterWaveConstSetting)
                {
                    // Settings are gathered in page order, including any inserted input pages, so
                    // earlier pages' variables come first in the collection.
                    var _setting = new List<VariableInfo_Iner>();
                    foreach (var item in this.Pages)
                    {
                        _setting.AddRange(item.SettingVars);
                    }

                    var settingVars = new Collection<VariableInfo_Iner>(_setting);
                    // Settings are applied before RequestClose is raised, so a close handler sees
                    // the base page already updated.
                    this._basePage.OnNotifyApplyed(StepType.Step_InfoParamSetting, settingVars);
                    this._basePage.GearRate = this._gearRate;

                    this.OnRequestClose();

                    // Returns before the advance step below, since the filter page is last and
                    // there is no page to move to.
                    return;
                }
                else if (this.CurrentPage == this._setpTorqueModeSourceASettng)
                {
                    // For example, with pages [A, B, Filter] and ItemVal 1.0, an analog source
                    // page is inserted at index 1, giving [A, AI, B, Filter], and the advance step
                    // below moves onto it.
                    var idx = this._pages.IndexOf(this.CurrentPage);
                    var val = _setpTorqueModeSourceASettng.SelectMode.ItemVal;
                    // ItemVal is matched against exact values; anything other than 0, 1 or 2
                    // inserts no page, so Next goes straight to the following fixed page.
                    if (0.0 == val)
                    {
                        var page = new DigitalSettingViewModel(this._basePage, 1795);
                        this._pages.Insert(++idx, page);
                    }
                    else if (1.0 == val)
                    {
                        var page = new AISourceSettingViewModel(this._basePage, 849);
                        this._pages.Insert(++idx, page);
                    }
                    else if (2.0 == val)
                    {
                        var page = new AISourceSettingViewModel(this._basePage, 849);
                        this._pages.Insert(++idx, page);
                    }
                }
                else if (this.CurrentPage == this._setpTorqueModeSourceBSettng)
                {
                    // Same insertion as for source A, placed right after the source B page and so
                    // before the filter page.
                    var idx = this._pages.IndexOf(this.CurrentPage);
                    var val = _setpTorqueModeSourceBSettng.SelectMode.ItemVal;
                    if (0.0 == val)
                    {
                        var page = new DigitalSettingViewModel(this._basePage, 1795);
                        this._pages.Insert(++idx, page);
                    }
                    else if (1.0 == val)
                    {
                        var page = new AISourceSettingViewModel(this._basePage, 849);
                        this._pages.Insert(++idx, page);
                    }
                    else if (2.0 == val)
                    {
                        var page = new AISourceSettingViewModel(this._basePage, 849);
                        this._pages.Insert(++idx, page);
                    }
                }

                // After an insertion the new page sits at the next index, so it becomes the
                // current page here.
                if (this.CurrentPageIndex < this.Pages.Count - 1)
                    this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
            }
        }
        #endregion // MoveNextCommand

        #region CurrentPage

        public ViewModelWizardBase CurrentPage
        {
            get { return this._currentPage; }
            private set
            {
                // Setting the same page again raises no change notifications.
                if (value == this._currentPage)
                    return;

                // The old page's flag is cleared before the new page's is set, so the pages can
                // track which one is shown.
                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = false;

                this._currentPage = value;

                if (this._currentPage != null)
                    this._currentPage.IsCurrentPage = true;

                this.OnPropertyChanged("CurrentPage");
                // IsOnLastPage is derived from CurrentPage, so it is notified here too.
                this.OnPropertyChanged("IsOnLastPage");
            }
        }

        #endregion // CurrentPage

        #region Private Helpers

        /// <summary>
        /// For example, Torque_SourceAOrB gives [A, B, Filter], Torque_SourceCommunacation gives
        /// [Communication, Filter], and a null base page or unmatched mode gives only [Filter].
        /// </summary>
        void CreatePages()
        {
            var allPages = new List<ViewModelWizardBase>();

            if (this._basePage != null)
            {
                switch (this._basePage.ControlModeType)
                {
                    case ParamSettingType.Torque_SourceA:
                        allPages.Add(this._setpTorqueModeSourceASettng);
                        break;
                    case ParamSettingType.Torque_SourceB:
                        allPages.Add(this._setpTorqueModeSourceBSettng);
                        break;
                    case ParamSettingType.Torque_SourceAAndB:
                    case ParamSettingType.Torque_SourceAOrB:
                        allPages.Add(this._setpTorqueModeSourceASettng);
                        allPages.Add(this._setpTorqueModeSourceBSettng);
                        break;
                    case ParamSettingType.Torque_SourceCommunacation:
                        allPages.Add(this._stepCommunicationSetting);
                        break;
                }
            }

            allPages.Add(this._stepTorqueFilterWaveConstSetting);

            // Replaces the whole list, discarding any inserted input pages.
            this._pages = new Collection<ViewModelWizardBase>(allPages);
        }


        int CurrentPageIndex
        {
            get
            {
                // Returning -1 makes the previous-page check fail when no page is current.
                if (this.CurrentPage == null)
                    return -1;

                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        #endregion // Private Helpers

        #region RequestClose [event]

        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // Raised on cancel and after the final page applies its settings; does nothing when
            // there is no subscriber.
            this.RequestClose?.Invoke(this, EventArgs.Empty);
        }
        #endregion // RequestClose [event]
        public bool IsOnLastPage
        {
            get
            {
                // True only on the filter page, which CreatePages always appends last and which no
                // insertion ever moves past.
                return this.CurrentPage == this._stepTorqueFilterWaveConstSetting;
            }
        }

        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                // The constructor already builds the list, so this only runs if it is still null.
                if (this._pages == null)
                    this.CreatePages();
                return this._pages;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // INotifyPropertyChanged Members
    }
}
