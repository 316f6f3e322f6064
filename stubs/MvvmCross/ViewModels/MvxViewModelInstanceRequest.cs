// Replacement of MvvmCross MvxViewModelInstanceRequest: a request carrying the loaded view model.
namespace MvvmCross.ViewModels
{
    /// <summary>
    /// What the view presenter receives: the view model is already built, initialized through
    /// Init/Prepare, and its Initialize() started.
    /// </summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance, MvxViewModelRequest request = null)
            : base(viewModelInstance.GetType(), request == null ? null : new MvxBundle(request.ParameterValues),
                request == null ? null : new MvxBundle(request.PresentationValues))
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel ViewModelInstance { get; }
    }
}
