using System;
using System.Windows.Input;

namespace GarreRia.Core.Utility
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    internal class RelayCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        readonly Predicate<T> _canExecute;

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="execute">Action to perform.</param>
        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="execute">Action to perform.</param>
        /// <param name="canExecute">Predicate for execute action.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // A null action fails here at construction rather than at the first Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }


        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled. The cast throws for a parameter
            // that is not a T.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Relies on CommandManager.RequerySuggested, so WPF rechecks CanExecute on its own
            // requery; this class raises nothing itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
