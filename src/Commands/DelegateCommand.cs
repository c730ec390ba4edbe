using System;
using System.Windows.Input;

namespace CallaTro.Commands
{
    /// <summary>
    /// A command over an action, always executable; the parameter is handed on to the action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> action;

        // Never raised, since CanExecute never changes.
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public DelegateCommand(Action<object> action)
        {
            this.action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action(parameter);
        }
    }
}
