// Stands in for Prism's Microsoft.Practices.Prism.Commands.DelegateCommand<T> (Prism is not served here):
// an ICommand that runs the given action with the command parameter.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _ExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            _ExecuteMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _ExecuteMethod((T)parameter);
    }
}
