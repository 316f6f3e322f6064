// Stand-in for AndroidX.Fragment.App (Mono.Android's AndroidX bindings): fragments shown in containers of their activity, with a back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        FragmentManager fragments;

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this, null);

        /// <summary>Back pops the fragment back stack first.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        internal override void DispatchFragments(int fragmentState) => fragments?.MoveAll(fragmentState);
    }

    /// <summary>States: 0 none, 1 created, 2 view made, 3 started, 4 resumed; a fragment follows its activity (or parent).</summary>
    public class Fragment : Java.Lang.Object
    {
        internal int state;
        internal int containerId;
        internal FragmentManager manager;
        FragmentManager children;

        public FragmentActivity Activity => manager?.activity;

        public Context Context => Activity;

        public Resources Resources => Resources.Shared;

        public View View { get; private set; }

        /// <summary>
        /// RetainInstance is only stored here, while in AndroidX a retained fragment keeps its
        /// instance across configuration changes.
        /// </summary>
        public bool RetainInstance { get; set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id => containerId;

        public bool IsAdded => manager != null && state > 0;

        public bool IsResumed => state == 4;

        public bool IsVisible => View != null && View.IsShown;

        public Fragment ParentFragment => manager?.parent;

        public FragmentManager ParentFragmentManager => manager;

        public FragmentManager ChildFragmentManager => children ??= new FragmentManager(Activity, this);

        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }

        public virtual void OnActivityCreated(Bundle savedInstanceState) { }

        public virtual void OnStart() { }

        public virtual void OnResume() { }

        public virtual void OnPause() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }

        public virtual void OnDetach() { }

        public virtual void OnSaveInstanceState(Bundle outState) { }

        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>Steps the fragment up or down to a state; its view goes into its container when made.</summary>
        internal void MoveTo(int target)
        {
            while (state < target)
            {
                switch (++state)
                {
                    case 1:
                        OnAttach(Activity);
                        // Saved state is always null in this stub, while AndroidX passes the saved
                        // bundle when it recreates a fragment.
                        OnCreate(null);
                        break;
                    case 2:
                        var container = (manager.parent?.View ?? Activity.Window.DecorView).FindViewById(containerId) as ViewGroup;
                        View = OnCreateView(LayoutInflater, container, null);
                        if (View != null)
                        {
                            // A missing container only leaves the view unattached here, while
                            // AndroidX throws IllegalArgumentException when no view has the
                            // container id.
                            container?.AddView(View);
                            OnViewCreated(View, null);
                        }
                        OnActivityCreated(null);
                        break;
                    case 3:
                        OnStart();
                        break;
                    case 4:
                        OnResume();
                        break;
                }
                children?.MoveAll(state);
            }
            while (state > target)
            {
                children?.MoveAll(state - 1);
                switch (state--)
                {
                    case 4:
                        OnPause();
                        break;
                    case 3:
                        OnStop();
                        break;
                    case 2:
                        OnDestroyView();
                        (View?.Parent as ViewGroup)?.RemoveView(View);
                        View = null;
                        break;
                    case 1:
                        OnDestroy();
                        OnDetach();
                        break;
                }
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity activity;
        internal readonly Fragment parent;
        internal readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
        }

        /// <summary>The state fragments may reach: that of the parent fragment or activity.</summary>
        internal int HostState => parent?.state ?? activity.state switch
        {
            Activity.State.Created or Activity.State.Stopped => 2,
            Activity.State.Started or Activity.State.Paused => 3,
            Activity.State.Resumed => 4,
            _ => 0,
        };

        public IList<Fragment> Fragments => added.ToList();

        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.containerId == id);

        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);

        public void PopBackStack() => new Handler().Post(() => PopBackStackImmediate());

        /// <summary>Undoes the last transaction put on the back stack; false when there is none.</summary>
        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
                return false;
            var last = backStack[^1];
            backStack.RemoveAt(backStack.Count - 1);
            last.Undo();
            return true;
        }

        internal void MoveAll(int target)
        {
            foreach (var fragment in added.ToArray())
                fragment.MoveTo(Math.Min(target, 4));
        }

        internal void Add(Fragment fragment, int containerId, string tag)
        {
            fragment.manager = this;
            fragment.containerId = containerId;
            fragment.Tag = tag;
            added.Add(fragment);
            fragment.MoveTo(HostState);
        }

        /// <summary>A fragment kept for the back stack only loses its view.</summary>
        internal void Remove(Fragment fragment, bool keep)
        {
            added.Remove(fragment);
            fragment.MoveTo(keep ? 1 : 0);
        }

        internal void Pushed(FragmentTransaction transaction) => backStack.Add(transaction);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(int container, Fragment fragment, string tag, bool replace)> adds = new List<(int, Fragment, string, bool)>();
        readonly List<Fragment> removes = new List<Fragment>();
        readonly List<(Fragment fragment, int container, string tag)> removed = new List<(Fragment, int, string)>();
        bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            adds.Add((containerViewId, fragment, tag, false));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            adds.Add((containerViewId, fragment, tag, true));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            removes.Add(fragment);
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>Runs on the UI thread after the current work, as on Android.</summary>
        public int Commit()
        {
            // A transaction can be committed more than once here, while AndroidX throws
            // IllegalStateException on a second commit.
            new Handler().Post(CommitNow);
            // Always 0 in this stub, while AndroidX returns the back stack entry id, or a negative
            // number when the transaction is not added to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            foreach (var fragment in removes)
                Drop(fragment);
            foreach (var (container, fragment, tag, replace) in adds)
            {
                if (replace)
                    foreach (var old in manager.added.Where(f => f.containerId == container).ToArray())
                        Drop(old);
                manager.Add(fragment, container, tag);
            }
            // CommitNow also pushes onto the back stack here, whereas AndroidX throws
            // IllegalStateException for commitNow after addToBackStack.
            if (addToBackStack)
                manager.Pushed(this);
        }

        void Drop(Fragment fragment)
        {
            removed.Add((fragment, fragment.containerId, fragment.Tag));
            manager.Remove(fragment, addToBackStack);
        }

        internal void Undo()
        {
            foreach (var (_, fragment, _, _) in adds)
                manager.Remove(fragment, false);
            foreach (var (fragment, container, tag) in removed)
                manager.Add(fragment, container, tag);
        }
    }
}
