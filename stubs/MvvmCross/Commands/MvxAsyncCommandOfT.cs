// Replacement of MvvmCross MvxAsyncCommand<T>.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand<T> : MvxAsyncCommandBase
    {
        private readonly Func<T, Task> execute;
        private readonly Func<T, bool> canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanRun(object parameter)
        {
            return canExecute == null || canExecute(Cast<T>(parameter));
        }

        protected override Task Run(object parameter)
        {
            return execute(Cast<T>(parameter));
        }
    }
}
