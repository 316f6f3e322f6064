// Replacement of MvvmCross MvxPresentationHint: base of hints that presenters tell apart by type.
namespace MvvmCross.ViewModels
{
    public abstract class MvxPresentationHint
    {
    }
}
