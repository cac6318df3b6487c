/*
 * Wraps delegates as a WPF ICommand with a typed parameter. Execute and CanExecute cast the object
 * parameter to T and call the supplied delegates; a missing predicate means the command is always
 * executable. CanExecuteChanged forwards subscriptions to CommandManager.RequerySuggested, so WPF
 * re-queries CanExecute on its own requery triggers rather than on an explicit raise.
 */
using System;
using System.Windows.Input;

namespace IxvoDor.Utility
{
    public class RelayCommand<T> : ICommand
    {
        readonly Action<T> _execute = null;
        readonly Predicate<T> _canExecute = null;

        public RelayCommand(Action<T> execute): this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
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
            return _canExecute == null ? true : _canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute((T) parameter);
        }
    }
}
