// Replacement of MvvmCross MvxActivityPresentationAttribute: the view is an activity of its own.
using System;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxActivityPresentationAttribute : Attribute
    {
    }
}
