/*
 * Base for view models that raises PropertyChanged with the given name; nothing is sent when no
 * handler is attached.
 */
using System.ComponentModel;

namespace ObvaTo.Core.ViewModel
{
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
