/*
 * Adds a bottom navigation bar to a typed BaseFragment. After the base inflates the view and sets
 * up the toolbar, it finds the bar by the subclass's id and fills it with the items the subclass
 * builds.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using PelriRia.MobileApp.Android.Controls;

namespace PelriRia.MobileApp.Android.Views.Base
{
    public abstract class BaseTabFragment<TViewModel> : BaseFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Null until OnCreateView has run; the private setter keeps it set only there.
        /// </summary>
        public BottomNavBar BottomNavBar { get; private set; }

        protected abstract int BottomBarId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Must run after base.OnCreateView because the bar is searched for inside the inflated
            // view.
            BottomNavBar = view.FindViewById<BottomNavBar>(BottomBarId);
            InitializeBottomNavBar();

            return view;
        }

        private void InitializeBottomNavBar()
        {
            // Called on every view creation, so the subclass's item list is rebuilt each time the
            // view is recreated.
            BottomNavBar.Items = InitializeBottomBarItems();
        }

        /// <summary>
        /// Subclasses return the items in display order.
        /// </summary>
        protected abstract List<BottomNavBarItem> InitializeBottomBarItems();

    }
}
