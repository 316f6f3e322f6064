// Replacement of MvvmCross MvxFragmentPresentationAttribute: the view is a fragment shown in a container of a host activity.
using System;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        /// <param name="activityHostViewModelType">The view model of the activity that holds the container.</param>
        /// <param name="fragmentContentId">The id of the container view in that activity's layout.</param>
        /// <param name="addToBackStack">Back (or closing the view model) brings the previous fragment back.</param>
        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ActivityHostViewModelType { get; }

        public int FragmentContentId { get; }

        public bool AddToBackStack { get; }
    }
}
