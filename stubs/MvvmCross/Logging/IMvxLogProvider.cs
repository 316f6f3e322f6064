// Replacement of MvvmCross IMvxLogProvider; the view models only take it and pass it to their base.
namespace MvvmCross.Logging
{
    public interface IMvxLogProvider
    {
    }
}
