// Replacement of MvvmCross IMvxAppStart.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        bool IsStarted { get; }

        /// <summary>Opens the first screen.</summary>
        Task Start(object hint = null);
    }
}
