/*
 * Base for the view models here: setters call OnPropertyChanged with a property name so bindings
 * refresh, and nothing is raised when no handler is attached.
 */
using System.ComponentModel;

namespace RenroTia.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
