// Replacement of MvvmCross's command base: CanExecuteChanged and the parameterless Execute.
using System;

namespace MvvmCross.Commands
{
    public abstract class MvxCommandBase : IMvxCommand
    {
        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(object parameter);

        /// <summary>Runs the command when CanExecute(parameter) is true; otherwise does nothing.</summary>
        public abstract void Execute(object parameter);

        public void Execute()
        {
            Execute(null);
        }

        /// <summary>Raised on the calling thread.</summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The command parameter as T (null gives T's default).</summary>
        protected static T Cast<T>(object parameter)
        {
            return parameter == null ? default : (T)parameter;
        }
    }
}
