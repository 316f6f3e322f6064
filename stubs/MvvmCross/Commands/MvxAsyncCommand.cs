// Replacement of MvvmCross MvxAsyncCommand.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand : MvxAsyncCommandBase
    {
        private readonly Func<Task> execute;
        private readonly Func<bool> canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanRun(object parameter)
        {
            return canExecute == null || canExecute();
        }

        protected override Task Run(object parameter)
        {
            return execute();
        }
    }
}
