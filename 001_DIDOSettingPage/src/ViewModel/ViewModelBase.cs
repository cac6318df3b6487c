/*
 * Abstract base for view models. It raises PropertyChanged for a named property and holds a
 * protected PageView reference, which stays null unless a subclass assigns it.
 */
using InoFunctionDiagramControl.View;
using System.ComponentModel;

namespace DIDOSettingPage.ViewModel
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected PageView _basePage = null;
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
