// Replacement of MvvmCross MvxViewModelRequest: which view model to show, with its Init values.
using System;
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        /// <param name="parameterBundle">Values for the view model's public Init(...) methods.</param>
        /// <param name="presentationBundle">Values for the presenter.</param>
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
            PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; }

        public IDictionary<string, string> ParameterValues { get; }

        public IDictionary<string, string> PresentationValues { get; }
    }
}
