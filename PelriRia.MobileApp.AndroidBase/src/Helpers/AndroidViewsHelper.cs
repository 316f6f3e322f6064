/*
 * Lets a ViewGroup's direct children be enumerated lazily, for example with LINQ.
 */
using Android.Views;
using System.Collections.Generic;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public static class AndroidViewsHelper
    {
        /// <summary>
        /// Only direct children are yielded. ChildCount is read again on each step, so adding or
        /// removing children during enumeration changes what is returned.
        /// </summary>
        public static IEnumerable<View> SubViews(this ViewGroup viewGroup)
        {
            for (var i = 0; i < viewGroup.ChildCount; i++)
            {
                var view = viewGroup.GetChildAt(i);
                yield return view;
            }
        }
    }
}
