/*
 * Runs a multi-step control-mode wizard: a main-mode step first, then speed, position or torque
 * steps that depend on the chosen main mode. Next validates the current step, appends the child
 * steps when leaving the main step, and advances. On the last step it gathers every step's setting
 * variables, hands them to the base page as the control-mode step and raises RequestClose. Going
 * back to the main step removes the appended steps, so while the main step is current the page
 * list holds it alone. Cancel only raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using System.Windows;
using DriverInstallationWizard.ViewModel.ContorlModeSetting;

using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.ContorlModeSetting
{
    class ControModeWizardViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// All four steps share the base page and are built once here; the page list is built
        /// lazily and starts with the main step only.
        /// </summary>
        public ControModeWizardViewModel(BasePage basePage)
        {
            
            _stepMainMode = new MainControlModeViewModel(basePage);
            _stepPostion  = new PositioChildModeViewModel(basePage);
            _stepSpeed    = new SpeedChildModeUserViewModel(basePage);
            _stepTorque   = new TorqueChildModeViewModel(basePage);

            _basePage = basePage;
            
            CurrentPage     = _stepMainMode;
           
        }
     
        #region 属性
        public ICommand CancelCommand
        {
            get
            {
                // The command is made on first read and reused afterwards.
                if (_cancelCommand == null)
                   
                    _cancelCommand = new RelayCommand(() => CancelOrder());
                    return _cancelCommand;
            }
        }
        
        private void CancelOrder()
        {
            OnRequestClose();
        
        }
        
        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(() => MoveToPreviousPage(), () => CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }

        bool CanMoveToPreviousPage
        {
            // True from the second page on: the main step at index 0 cannot go back, and having no
            // current page gives -1.
            get { return 0 < CurrentPageIndex; }
        }

        void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {

                CurrentPage = this.Pages[CurrentPageIndex - 1];

                //清除添加的子模式
                if (CurrentPage == _stepMainMode)
                {
                   // The main step is current here, so firstIndex is 1; for S/T/P with four pages,
                   // count is 3 and the loop removes index 1 three times, which leaves only the
                   // main step.
                   int firstIndex = CurrentPageIndex+1;
                  
                    int count = _pages.Count- firstIndex;
                   
                    while (count-- > 0)
                    {
                       _pages.RemoveAt(firstIndex);
                     
                    }
                   
                }
            }
        }
       
        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(() => MoveToNextPage(), () => CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }

        bool CanMoveToNextPage
        {
            // Next is allowed whenever a page is current; validity is checked only when it runs.
            get { return null != CurrentPage; }
        }

        void MoveToNextPage()
        {
            if (CanMoveToNextPage )
            {
                // An invalid step leaves the wizard on the same page and sends nothing.
                if (CurrentPage.IsValid())
                {
                    // The main step never counts as last, because its child steps are only
                    // appended below; any other step advances unless it is the final one.
                    if ((CurrentPageIndex < this.Pages.Count - 1) || (CurrentPage==_stepMainMode))
                    {
                        if (CurrentPage == _stepMainMode)
                        {
                            //添加后续的页面
                            int currentMode = (int)_stepMainMode.SelectMode.ItemVal;
                            // Each value from 0 to 6 appends one to three steps in the order
                            // listed; for example, 5 appends torque and then position, so Next
                            // lands on the torque step.
                            switch (currentMode)
                            { 
                                case 0://速度模式
                                    _pages.Add(_stepSpeed); break;
                                case 1://位置模式
                                    _pages.Add(_stepPostion); break;
                                case 2: //转矩模式
                                    _pages.Add(_stepTorque); break;
                                case 3://S/T控制
                                    _pages.Add(_stepTorque);
                                    _pages.Add(_stepSpeed);
                                    break;
                                case 4://S/P控制
                                    _pages.Add(_stepSpeed);
                                    _pages.Add(_stepPostion);
                                    break;
                                case 5://T/P控制
                                    _pages.Add(_stepTorque);
                                    _pages.Add(_stepPostion);
                                    break;
                                case 6://S/T/P控制
                                    _pages.Add(_stepTorque);
                                    _pages.Add(_stepSpeed);
                                    _pages.Add(_stepPostion);
                                    break;
                            }
                        }

                        // Moves to the page just after the current one, which after appending is
                        // the first child step.
                        CurrentPage = this.Pages[CurrentPageIndex + 1];
                    }
                    else
                    {
                        //通知背板更新数据
                        List<VariableInfo_Iner> lstVars = new List<VariableInfo_Iner>();

                        // Each step's SettingVars were filled by its own IsValid when Next left
                        // it, and the last step's just above, so the list follows page order with
                        // the main mode first.
                        foreach (ViewModelWizardBase item in this.Pages)
                        {
                            lstVars.AddRange(item.SettingVars);
                        }
                        Collection<VariableInfo_Iner> vars = new Collection<VariableInfo_Iner>(lstVars);

                        // The base page gets the variables before the close request is raised.
                        _basePage.OnNotifyApplyed(StepType.Step_ControlModeSetting, vars);
                        OnRequestClose();
                    }
                }
            }
        }
        
        public ViewModelWizardBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                if (value == _currentPage)
                    return;

                // Only one page has IsCurrentPage true at a time: the old page is cleared before
                // the new one is set.
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                OnPropertyChanged("CurrentPage");
                // IsOnLastPage depends on the current page, so it is announced along with it.
                OnPropertyChanged("IsOnLastPage");
            }
        }

        void CreatePages()
        {
            List<ViewModelWizardBase> list = new List<ViewModelWizardBase>();    
        
            list.Add(_stepMainMode);
         
            // The list starts with the main step alone; MoveToNextPage appends the rest.
            _pages = new Collection<ViewModelWizardBase>(list);
       
        }

        private int CurrentPageIndex
        {
            get
            {
                // Returns -1 when there is no current page, and also when the current page is not
                // in the list, since IndexOf gives -1 then.
                if (CurrentPage == null)
                {
                    return -1;
                }

                return this.Pages.IndexOf(CurrentPage);
            }
        }

        #region Requesting Close Command

        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // The handler is copied to a local, so a listener removed between the null check and
            // the call cannot cause a call on null.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion 

        public bool IsOnLastPage
        {
            // Needs at least two pages, so the lone main step never counts as last; with the pages
            // main and speed and speed current, index 1 equals 2 - 1 and the result is true.
            get { return CurrentPageIndex == this.Pages.Count - 1 && (this.Pages.Count > 1); }
        }

        public Collection<ViewModelWizardBase> Pages
        {
            get
            {
                // Created on first read, so every use of Pages sees a list that holds the main
                // step.
                if (_pages == null)
                    CreatePages();
                return _pages;
            }
        }

        #endregion  属性


        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
            
            
        }
        #endregion 
        #region 私有成员变量
        ViewModelWizardBase _currentPage;
       
        
        Collection<ViewModelWizardBase> _pages;


        /// <summary>
        /// The four steps stay fixed for the wizard's life; only whether they appear in _pages
        /// changes.
        /// </summary>
        readonly MainControlModeViewModel _stepMainMode;
        readonly PositioChildModeViewModel _stepPostion;
        readonly SpeedChildModeUserViewModel _stepSpeed;
        readonly TorqueChildModeViewModel _stepTorque;
        
      

        private readonly BasePage _basePage;
        private RelayCommand _cancelCommand;
        private RelayCommand _moveNextCommand;
        private RelayCommand _movePreviousCommand;

        #endregion
    }
}
