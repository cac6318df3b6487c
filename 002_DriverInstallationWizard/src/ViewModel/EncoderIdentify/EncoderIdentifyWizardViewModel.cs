/*
 * Runs a page-by-page wizard over three step view models that share one BasePage. The page order
 * lives in a lazily built list that grows or shrinks only at index 1. The navigation methods
 * change only CurrentPage, whose setter moves the IsCurrentPage flag and raises change notices.
 * Each page fills its own SettingVars when its IsValid runs on the way forward, and the final step
 * merges them. Closing is only signalled through RequestClose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify
{
    /// <summary>
    /// Encoder step: the encoder type page first, then the absolute encoder page when an absolute
    /// encoder was chosen, then the position feedback page. After the last page every page's
    /// SettingVars go to the base page as Step_EncodeSetting and the wizard asks to close.
    /// </summary>
    public class EncoderIdentifyWizardViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all three pages and receives the merged settings; it may be null.
        /// </summary>
        private readonly BasePage _basePage;
        /// <summary>
        /// The same page instances live as long as the wizard, so values typed on a page survive
        /// going back and forth; only their place in _pages changes.
        /// </summary>
        private readonly EncoderIdentifySettingViewMode _stepEncoderIdentify;
        private readonly AbsoluteEncoderSettingViewModel _stepAbsoluteEncoder;
        private readonly FullLoopEncoderFeedbackViewModel _stepFullLoopFeedback;

        #region Constructor

        public EncoderIdentifyWizardViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // These must be assigned before Pages is first read, because the Pages getter puts
            // these fields into the list once and never rebuilds it.
            _stepEncoderIdentify = new EncoderIdentifySettingViewMode(basePage);
            _stepAbsoluteEncoder = new AbsoluteEncoderSettingViewModel(basePage);
            _stepFullLoopFeedback = new FullLoopEncoderFeedbackViewModel(basePage);
            // Reading Pages builds the list holding the encoder type and feedback pages.
            this.CurrentPage = this.Pages[0];
        }
        #endregion // Constructor

        #region CancelCommand

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    // Cancel only raises RequestClose; nothing is sent to the base page.
                    _cancelCommand = new RelayCommand(() => this.OnRequestClose());
                }
                return _cancelCommand;
            }
        }

        #endregion // CancelCommand

        #region MovePreviousCommand

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(
                        () => this.MoveToPreviousPage(),
                        () => this.CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }

        bool CanMoveToPreviousPage
        {
            // Index 0 is the encoder type page, so Back is off there.
            get { return 0 < this.CurrentPageIndex; }
        }

        /// <summary>
        /// Going back to the encoder type page drops the absolute encoder page, so the next Next
        /// inserts it again only if the type still asks for it.
        /// </summary>
        void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];
                // Example: with [type, absolute, feedback] and the absolute page current, Back
                // makes the type page current and leaves [type, feedback]; Remove does nothing if
                // the absolute page is already absent.
                if (this.CurrentPage == _stepEncoderIdentify)
                {
                    _pages.Remove(_stepAbsoluteEncoder);
                }
            }
        }

        #endregion // MovePreviousCommand

        #region MoveNextCommand

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        () => this.MoveToNextPage(),
                        () => this.CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }

        bool CanMoveToNextPage
        {
            // CurrentPage is only ever set to an entry of Pages, so after the constructor this is
            // true.
            get { return this.CurrentPage != null; }
        }

        /// <summary>
        /// A page that fails its check stays current. Leaving the encoder type page with an
        /// absolute encoder inserts the absolute encoder page; from the last page the settings are
        /// applied.
        /// </summary>
        void MoveToNextPage()
        {
            // IsValid runs before anything else, so a rejected page keeps the user on it and
            // nothing is inserted or applied.
            if (!this.CanMoveToNextPage || !this.CurrentPage.IsValid())
            {
                return;
            }

            if (this.CurrentPage == _stepEncoderIdentify && _stepEncoderIdentify.IsAbsoluteEncoder
                && !_pages.Contains(_stepAbsoluteEncoder))
            {
                // Index 1 puts the absolute page straight after the type page, so the advance
                // below lands on it.
                _pages.Insert(1, _stepAbsoluteEncoder);
            }

            // Example: with [type, absolute, feedback], Next moves 0 to 1 to 2; at index 2, which
            // is Count - 1, the else branch applies the settings instead of moving.
            if (this.CurrentPageIndex < this.Pages.Count - 1)
            {
                this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
            }
            else
            {
                List<VariableInfo_Iner> list = new List<VariableInfo_Iner>();
                foreach (ViewModelWizardBase vm in this.Pages)
                {
                    // Settings merge in page order, so a variable set by two pages appears twice,
                    // the later page's entry last.
                    list.AddRange(vm.SettingVars);
                }
                // Without a base page the merged settings are dropped, but the wizard still asks
                // to close below.
                if (_basePage != null)
                {
                    _basePage.OnNotifyApplyed(StepType.Step_EncodeSetting, new Collection<VariableInfo_Iner>(list));
                }
                this.OnRequestClose();
            }
        }

        #endregion // MoveNextCommand

        #region CurrentPage

        public ViewModelWizardBase CurrentPage
        {
            get { return _currentPage; }
            // At most one page is current; IsOnLastPage depends on the current page.
            private set
            {
                // Setting the same page again is ignored, so no change notices fire.
                if (value == _currentPage)
                    return;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                this.OnPropertyChanged("CurrentPage");
                this.OnPropertyChanged("IsOnLastPage");
            }
        }

        int CurrentPageIndex
        {
            get
            {
                if (this.CurrentPage == null)
                    return -1;
                // IndexOf returns -1 for a page not in the list.
                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        /// <summary>
        /// 是否是最后一页
        /// </summary>
        public bool IsOnLastPage
        {
            // Example: on [type, feedback] the feedback page sits at index 1, equal to Count - 1,
            // so this is true there and Next applies instead of advancing.
            get { return this.CurrentPageIndex == this.Pages.Count - 1; }
        }

        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                if (_pages == null)
                {
                    // Starts with only the type and feedback pages; the absolute page enters only
                    // through MoveToNextPage.
                    _pages = new Collection<ViewModelWizardBase>(new List<ViewModelWizardBase> { _stepEncoderIdentify, _stepFullLoopFeedback });
                }
                return _pages;
            }
        }

        #endregion // CurrentPage

        #region Events

        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // Copying the handler first means an unsubscribe between the check and the call cannot
            // leave a null to invoke.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Fields

        private ViewModelWizardBase _currentPage;
        /// <summary>
        /// Built lazily by Pages; the navigation methods edit it directly.
        /// </summary>
        private Collection<ViewModelWizardBase> _pages;
        private RelayCommand _cancelCommand;
        private RelayCommand _moveNextCommand;
        private RelayCommand _movePreviousCommand;

        #endregion // Fields
    }
}
