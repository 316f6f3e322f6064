// Replacement of MvvmCross's view model loader: builds a view model for a request and runs its lifecycle.
using System;
using System.Linq;
using System.Reflection;

namespace MvvmCross.ViewModels
{
    internal static class MvxViewModelLoader
    {
        /// <summary>
        /// Constructs the view model through the IoC container, calls its public Init(...) methods
        /// (in declaration order) with values from the request's parameter bundle, then Prepare(),
        /// prepareParameter (Prepare(parameter)) and Initialize(); Initialize is started, not awaited,
        /// and kept in InitializeTask.
        /// </summary>
        public static IMvxViewModel Load(MvxViewModelRequest request, Action<IMvxViewModel> prepareParameter = null)
        {
            var viewModel = (IMvxViewModel)Mvx.Container.IoCConstruct(request.ViewModelType);

            var initMethods = viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "Init")
                .OrderBy(m => m.MetadataToken);
            foreach (var init in initMethods)
            {
                var args = init.GetParameters()
                    .Select(p => MvxSimplePropertyDictionaryExtensions.Read(request.ParameterValues, p.ParameterType, p.Name,
                        p.HasDefaultValue ? p.DefaultValue : null))
                    .ToArray();
                init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, args, null);
            }

            viewModel.Prepare();
            prepareParameter?.Invoke(viewModel);
            var initialize = viewModel.Initialize();
            if (viewModel is MvxViewModel mvxViewModel)
                mvxViewModel.InitializeTask = initialize;
            return viewModel;
        }
    }
}
