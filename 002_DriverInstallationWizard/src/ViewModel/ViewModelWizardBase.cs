/*
 * Adds what the wizard needs from a page: an abstract IsValid check that runs before the page is
 * left, and a current-page flag.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel
{
    public abstract class ViewModelWizardBase : ViewModelBase
    {
        private bool _isCurrentPage;
        public abstract bool IsValid();
        /// <summary>
        /// Shares its field and event name with IsCurrentPage, so setting either one updates both
        /// and raises the same notification.
        /// </summary>
        public bool IsCurrentPagez
        {
            get
            {
                return _isCurrentPage;
            }
            set
            {
                if (_isCurrentPage == value)
                    return;

                _isCurrentPage = value;
                this.OnPropertyChanged("IsCurrentPage");
            }
        }

        public bool IsCurrentPage
        {
            get
            {
                return _isCurrentPage;
            }
            set
            {
                // Equal values raise no event.
                if (value == _isCurrentPage) 
                    return;

                _isCurrentPage = value;
                this.OnPropertyChanged("IsCurrentPage");
            }
        }
    }
}
