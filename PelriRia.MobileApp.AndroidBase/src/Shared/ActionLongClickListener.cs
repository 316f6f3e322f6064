/*
 * The long-click counterpart of ActionClickListener: it runs the action if one is set.
 */
using System;
using Android.Views;

namespace PelriRia.MobileApp.AndroidBase.Shared
{
    public class ActionLongClickListener : Java.Lang.Object, View.IOnLongClickListener
    {
        Action action;

        public ActionLongClickListener(Action action)
        {
            this.action = action;
        }

        public bool OnLongClick(View v)
        {
            if (action != null)
                action();
            // Returning true marks the long click as consumed, so no ordinary click follows it.
            return true;
        }
    }
}
