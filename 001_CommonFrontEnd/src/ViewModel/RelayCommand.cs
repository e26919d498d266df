/*
 * Two ICommand implementations that hand Execute and CanExecute to delegates given at
 * construction: RelayCommand passes the parameter as object, RelayCommand<T> casts it to T first.
 * Both leave CanExecuteChanged to WPF's CommandManager.
 */
using System;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// A command that runs a delegate with the command parameter; it can always run unless a
    /// predicate says otherwise.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Handlers go to CommandManager.RequerySuggested, so WPF asks CanExecute again whenever it
        /// re-queries commands; nothing here raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// A command whose parameter has the type T.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // The cast needs a T: another type throws InvalidCastException, and null throws when T
            // is a value type.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
