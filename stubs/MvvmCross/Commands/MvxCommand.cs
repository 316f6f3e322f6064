// Replacement of MvvmCross MvxCommand.
using System;

namespace MvvmCross.Commands
{
    public class MvxCommand : MvxCommandBase
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute();
        }
    }
}
