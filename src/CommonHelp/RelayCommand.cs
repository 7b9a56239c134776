using System;
using System.Windows.Input;

namespace ContactTechnicalSupport.CommonHelp
{
    /// <summary>
    /// A command that runs an action with the command parameter, and can always run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
