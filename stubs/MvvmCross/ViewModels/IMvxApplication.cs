// Replacement of MvvmCross IMvxApplication.
namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        /// <summary>Registers the app's services and its start; run once by MvxSetup.</summary>
        void Initialize();
    }
}
