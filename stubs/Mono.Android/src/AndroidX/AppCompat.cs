// Stand-in for AndroidX AppCompat, DrawerLayout and Core (Mono.Android's AndroidX bindings): support action bar, toolbar, drawer, compat notifications.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Fragment.App.FragmentActivity
    {
        internal Widget.Toolbar toolbar;

        public ActionBar SupportActionBar { get; private set; }

        /// <summary>The toolbar's navigation button then selects the Home menu item, unless a drawer toggle takes it.</summary>
        public void SetSupportActionBar(Widget.Toolbar toolbar)
        {
            this.toolbar = toolbar;
            SupportActionBar = toolbar == null ? null : new ActionBar();
            if (toolbar != null)
                toolbar.NavigationClick += (s, e) => OnOptionsItemSelected(new Android.Views.MenuItem(Android.Resource.Id.Home, null));
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar() { }

        public bool IsShowing { get; private set; } = true;

        public Java.Lang.ICharSequence TitleFormatted { get; set; }

        public void Hide() => IsShowing = false;

        public void Show() => IsShowing = true;

        /// <summary>
        /// These setters ignore their arguments here, while AppCompat's ActionBar changes the title
        /// display, up arrow, home button, icon and backgrounds.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle) { }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }

        public void SetHomeButtonEnabled(bool enabled) { }

        public void SetIcon(int resId) { }

        public void SetBackgroundDrawable(Drawable d) { }

        public void SetStackedBackgroundDrawable(Drawable d) { }
    }

    /// <summary>Takes the toolbar's navigation button: with the indicator on it opens or closes the drawer, else calls ToolbarNavigationClickListener.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        readonly DrawerLayout.Widget.DrawerLayout drawer;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout.Widget.DrawerLayout drawerLayout, Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
            if (toolbar != null)
                toolbar.navigation = () =>
                {
                    if (!DrawerIndicatorEnabled)
                        ToolbarNavigationClickListener?.OnClick(toolbar);
                    else if (drawer.IsDrawerOpen(Core.View.GravityCompat.Start))
                        drawer.CloseDrawers();
                    else
                        drawer.OpenDrawer(Core.View.GravityCompat.Start);
                };
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public View.IOnClickListener ToolbarNavigationClickListener { get; set; }

        /// <summary>
        /// SyncState and OnConfigurationChanged do nothing in this stub, while AppCompat's toggle
        /// redraws its drawer indicator to match the drawer.
        /// </summary>
        public void SyncState() { }

        public void OnConfigurationChanged(Configuration newConfig) { }

        public virtual void OnDrawerOpened(View drawerView) { }

        public virtual void OnDrawerClosed(View drawerView) { }

        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }

        public virtual void OnDrawerStateChanged(int newState) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        internal Action navigation;

        public Toolbar(Context context) : base(context) { }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>The navigation (up / drawer) button; false when it does nothing.</summary>
        internal bool PerformNavigationClick()
        {
            if (navigation != null)
                navigation();
            else if (NavigationClick != null)
                NavigationClick(this, new NavigationClickEventArgs());
            else
                return false;
            return true;
        }

        public class NavigationClickEventArgs : EventArgs { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }

        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        bool open;

        public DrawerLayout(Context context) : base(context) { }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);

        /// <summary>
        /// The gravity is ignored here: one flag stands for any drawer, unlike AndroidX, which
        /// checks the drawer at that gravity.
        /// </summary>
        public bool IsDrawerOpen(int drawerGravity) => open;

        public void OpenDrawer(int gravity) => Set(true);

        public void CloseDrawers() => Set(false);

        /// <summary>The drawer is the child after the main content.</summary>
        void Set(bool value)
        {
            // Listeners get only an immediate opened or closed call here, never OnDrawerSlide or
            // OnDrawerStateChanged as with AndroidX's animated drawer.
            if (open == value)
                return;
            open = value;
            var drawerView = GetChildAt(1) ?? this;
            foreach (var l in listeners.ToArray())
                if (open)
                    l.OnDrawerOpened(drawerView);
                else
                    l.OnDrawerClosed(drawerView);
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);

            void OnDrawerSlide(View drawerView, float slideOffset);

            void OnDrawerStateChanged(int newState);
        }
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();

            public Builder(Context context, string channelId) { }

            public Builder SetContentTitle(string title) { n.Extras.PutString(Notification.ExtraTitle, title); return this; }

            public Builder SetContentText(string text) { n.Extras.PutString(Notification.ExtraText, text); return this; }

            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }

            public Builder SetDeleteIntent(PendingIntent intent) { n.DeleteIntent = intent; return this; }

            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }

            /// <summary>
            /// These setters drop their values here, as the constructor drops its channel id, so
            /// none reach the built Notification, unlike NotificationCompat.Builder.
            /// </summary>
            public Builder SetGroupSummary(bool isGroupSummary) => this;

            public Builder SetGroup(string groupKey) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetStyle(Style style) => this;

            public Builder SetWhen(long when) => this;

            public Notification Build() => n;
        }

        public abstract class Style : Java.Lang.Object { }

        public class BigPictureStyle : Style
        {
            public BigPictureStyle BigPicture(Bitmap b) => this;

            public BigPictureStyle SetSummaryText(string cs) => this;
        }
    }
}
