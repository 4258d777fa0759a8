// STAND-IN for Prism's Microsoft.Practices.Prism.Commands.DelegateCommand<T>: an ICommand that runs
// the delegate it was made with on the command parameter. The program gives no can-execute delegate,
// so the command can always execute and its CanExecuteChanged is never raised.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            executeMethod((T)parameter);
        }
    }
}
