// Replacement of MvvmCross MvxAndroidViewPresenter: shows view models as activities and fragments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters
{
    /// <summary>
    /// The view of a view model is the MvxActivity or MvxFragment class of the view assemblies whose
    /// generic base names that view model type (MvxActivity&lt;T&gt;, or an own Base&lt;T&gt;).
    /// A view with [MvxFragmentPresentation] is put in its container of the host activity (replacing
    /// what is there); when the host is not on top, the host view model is shown first and the
    /// fragment follows once the host has started. Any other view is an activity, started through an
    /// Intent that carries the view model.
    /// </summary>
    public class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        const string ViewModelExtra = "MvxViewModelKey";
        static readonly Dictionary<string, IMvxViewModel> launching = new Dictionary<string, IMvxViewModel>();
        static int lastKey;

        readonly Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();
        readonly List<(Type view, MvxFragmentPresentationAttribute attribute, IMvxViewModel viewModel)> pendingFragments
            = new List<(Type, MvxFragmentPresentationAttribute, IMvxViewModel)>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            foreach (var type in androidViewAssemblies.SelectMany(a => a.GetTypes()))
            {
                if (type.IsAbstract || !(typeof(MvxActivity).IsAssignableFrom(type) || typeof(MvxFragment).IsAssignableFrom(type)))
                    continue;
                var viewModelType = ViewModelTypeOf(type);
                if (viewModelType != null)
                    viewTypes[viewModelType] = type;
            }
        }

        /// <summary>The view model type a view class names in its generic base, or null.</summary>
        internal static Type ViewModelTypeOf(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
            {
                if (!t.IsGenericType)
                    continue;
                var argument = t.GetGenericArguments().FirstOrDefault(a => typeof(IMvxViewModel).IsAssignableFrom(a) && !a.IsGenericParameter);
                if (argument != null)
                    return argument;
            }
            return null;
        }

        public void Show(MvxViewModelInstanceRequest request)
        {
            if (!viewTypes.TryGetValue(request.ViewModelType, out var viewType))
                throw new InvalidOperationException("No view shows " + request.ViewModelType.FullName);
            var fragment = viewType.GetCustomAttribute<MvxFragmentPresentationAttribute>();
            if (fragment == null)
            {
                var intent = new Intent(Application.Context, viewType);
                intent.PutExtra(ViewModelExtra, Keep(request.ViewModelInstance));
                ShowIntent(intent, null);
            }
            else if (TopActivity is MvxActivity host && fragment.ActivityHostViewModelType.IsInstanceOfType(host.ViewModel))
            {
                ShowFragment(host, viewType, fragment, request.ViewModelInstance);
            }
            else
            {
                pendingFragments.Add((viewType, fragment, request.ViewModelInstance));
                Mvx.IoCProvider.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(fragment.ActivityHostViewModelType, null, null));
            }
        }

        /// <summary>Starts the activity from the top activity (or the application when there is none).</summary>
        protected virtual void ShowIntent(Intent intent, Bundle bundle)
        {
            ((Context)TopActivity ?? Application.Context).StartActivity(intent);
        }

        /// <summary>Finishes the activity of this view model, or takes its fragment away; false when no view shows it.</summary>
        public bool Close(IMvxViewModel viewModel)
        {
            var activities = MvxAndroidCurrentTopActivity.Alive.OfType<MvxActivity>().Reverse().ToArray();
            var activity = activities.FirstOrDefault(a => a.ViewModel == viewModel);
            if (activity != null)
            {
                activity.Finish();
                return true;
            }
            foreach (var host in activities)
            {
                var manager = host.SupportFragmentManager;
                var fragment = manager.Fragments.OfType<MvxFragment>().FirstOrDefault(f => f.ViewModel == viewModel);
                if (fragment == null)
                    continue;
                if (manager.BackStackEntryCount == 0 || !manager.PopBackStackImmediate())
                    manager.BeginTransaction().Remove(fragment).CommitNow();
                return true;
            }
            return false;
        }

        /// <summary>Called by MvxActivity.OnStart: shows the fragments that waited for this host.</summary>
        internal void HostStarted(MvxActivity host)
        {
            foreach (var pending in pendingFragments.ToArray())
            {
                if (!pending.attribute.ActivityHostViewModelType.IsInstanceOfType(host.ViewModel))
                    continue;
                pendingFragments.Remove(pending);
                ShowFragment(host, pending.view, pending.attribute, pending.viewModel);
            }
        }

        static void ShowFragment(FragmentActivity host, Type viewType, MvxFragmentPresentationAttribute attribute, IMvxViewModel viewModel)
        {
            var fragment = (MvxFragment)Activator.CreateInstance(viewType);
            fragment.ViewModel = viewModel;
            var transaction = host.SupportFragmentManager.BeginTransaction()
                .Replace(attribute.FragmentContentId, fragment, viewType.Name);
            if (attribute.AddToBackStack)
                transaction.AddToBackStack(viewType.Name);
            transaction.Commit();
        }

        static Activity TopActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        static string Keep(IMvxViewModel viewModel)
        {
            lock (launching)
            {
                var key = (++lastKey).ToString();
                launching[key] = viewModel;
                return key;
            }
        }

        /// <summary>The view model that Show put in this Intent (once), or null.</summary>
        internal static IMvxViewModel TakeViewModel(Intent intent)
        {
            var key = intent?.GetStringExtra(ViewModelExtra);
            lock (launching)
            {
                if (key == null || !launching.Remove(key, out var viewModel))
                    return null;
                return viewModel;
            }
        }
    }
}
