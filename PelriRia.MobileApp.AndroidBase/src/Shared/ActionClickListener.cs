/*
 * A Java click listener that runs a C# action, so a lambda can handle a view's clicks. A null
 * action makes clicks do nothing.
 */
using System;
using Android.Views;

namespace PelriRia.MobileApp.AndroidBase.Shared
{
    public class ActionClickListener : Java.Lang.Object,View.IOnClickListener
    {
        Action action;

        public ActionClickListener(Action action)
		{
            this.action = action;
		}

        public void OnClick(View v)
        {
            if (action != null)
                action();
        }
    }
}
