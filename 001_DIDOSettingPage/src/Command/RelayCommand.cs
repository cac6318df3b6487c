/*
 * Wraps delegates as WPF ICommand objects so view models can expose commands to bindings. The
 * generic form casts the command parameter to T before passing it to its delegates, and the
 * non-generic form ignores the parameter. With no predicate, CanExecute returns true and no
 * requery notification is wired.
 */
using System;
using System.Windows.Input;

namespace DIDOSettingPage.Command
{
    /// <summary>
    /// A command whose sole purpose is to
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    /// Description:点击事件
    class RelayCommand<T> : ICommand
    {
        #region Fields

        /// <summary>
        /// Invoked by Execute; never null, because both constructors route through the one that
        /// rejects null.
        /// </summary>
        readonly Action<T> _execute;
        /// <summary>
        /// Optional; null means the command is always executable.
        /// </summary>
        readonly Predicate<T> _canExecute;
        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // The cast runs on every query: a parameter that is not a T throws
            // InvalidCastException, and a null parameter throws when T is a value type.
            return _canExecute == null ? true : _canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested only when a predicate
            // exists, so WPF re-evaluates CanExecute on its global requery; without a predicate
            // the answer never changes and nothing is hooked.
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Does not consult CanExecute first; callers outside WPF command binding must check it
            // themselves.
            _execute((T)parameter);
        }


        #endregion // ICommand Members
    }

    class RelayCommand : ICommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // The predicate takes no arguments, so a binding's CommandParameter has no effect on
            // this form.
            return _canExecute == null ? true : _canExecute();
        }

        public event EventHandler CanExecuteChanged
        {
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
