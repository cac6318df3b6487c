using System.ComponentModel;

namespace IxvoDor.ViewModel
{
    /// <summary>
    /// Class Name:ViewModelBase
    /// Description:The base class for view model classes
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged Event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// OnPropertyChanged Event handler
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // raise the PropertyChanged event to update view
            PropertyChangedEventHandler handler = PropertyChanged;
            // Copying the delegate to a local first means a handler removed on another thread
            // between the test and the call cannot cause a NullReferenceException.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
