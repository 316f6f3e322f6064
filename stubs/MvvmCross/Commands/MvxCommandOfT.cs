// Replacement of MvvmCross MvxCommand<T>.
using System;

namespace MvvmCross.Commands
{
    public class MvxCommand<T> : MvxCommandBase
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Cast<T>(parameter));
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute(Cast<T>(parameter));
        }
    }
}
