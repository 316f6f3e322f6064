// Replacement of MvvmCross's async command base: one run at a time unless concurrency is allowed.
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool allowConcurrentExecutions;
        private int running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            this.allowConcurrentExecutions = allowConcurrentExecutions;
        }

        /// <summary>False while a run is going on, unless concurrent runs are allowed.</summary>
        public override bool CanExecute(object parameter)
        {
            return (allowConcurrentExecutions || Volatile.Read(ref running) == 0) && CanRun(parameter);
        }

        /// <summary>Starts the run; an exception it throws is rethrown on the caller's context.</summary>
        public override async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        /// <summary>Runs the command when CanExecute(parameter) is true; completes when the run does.</summary>
        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;
            Interlocked.Increment(ref running);
            RaiseCanExecuteChanged();
            try
            {
                await Run(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref running);
                RaiseCanExecuteChanged();
            }
        }

        protected abstract bool CanRun(object parameter);

        protected abstract Task Run(object parameter);
    }
}
