// Replacement of MvvmCross's log provider, registered by MvxSetup so view models can be constructed.
namespace MvvmCross.Logging
{
    internal sealed class MvxLogProvider : IMvxLogProvider
    {
    }
}
