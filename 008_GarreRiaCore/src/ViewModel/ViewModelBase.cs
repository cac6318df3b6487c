/*
 * Base for the view-models. Derived setters call OnPropertyChanged, which raises PropertyChanged
 * with this object as sender.
 */
using System.ComponentModel;
using System.Windows;
using GarreRia.Core.Communication;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Model;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// ViewModel的基类。
    /// </summary>
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {

    #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and the call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    #endregion
    }
}
