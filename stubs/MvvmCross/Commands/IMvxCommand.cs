// Replacement of MvvmCross IMvxCommand.
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        /// <summary>Execute(null).</summary>
        void Execute();

        void RaiseCanExecuteChanged();
    }
}
