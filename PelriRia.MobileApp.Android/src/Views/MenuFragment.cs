/*
 * Builds the navigation drawer's contents: a fixed list of menu entries, a search box and a logout
 * row, each running a view model command. Every action first closes MainActivity's drawer, waits
 * 250 ms, then runs its command. The search handler is attached only while the fragment is
 * resumed.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Navigation;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Menu;

namespace PelriRia.MobileApp.Android.Views
{
    /// <summary>
    /// Menu fragment placed in MainActivity's drawer. The false flag keeps it off the back
    /// stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.navigation_frame, false)]
    public class MenuFragment : MvxFragment<MenuViewModel>, NavigationView.IOnNavigationItemSelectedListener
    {
        private LinearLayout drawerListView;
        private EditText searchEditText;

        /// <summary>
        /// Kept so a click position can be mapped back to its item and command.
        /// </summary>
        private System.Collections.Generic.List<MenuItem> menuItems;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = this.BindingInflate(Resource.Layout.fragment_ys_menu, null);

            // Looked up here so OnResume and OnPause can attach and detach its handler.
            searchEditText = (EditText)view.FindViewById(Resource.Id.fragment_ys_menu_search_edittext);

            InitMenuItems(view);
            InitBottomItem(view);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Attached on resume and removed on pause, so the handler is present exactly once
            // while the fragment is visible.
            searchEditText.EditorAction += SearchEditText_EditorAction;
        }

        public override void OnPause()
        {
            base.OnPause();
            searchEditText.EditorAction -= SearchEditText_EditorAction;
        }

        void InitMenuItems(View view)
        {
            menuItems = new System.Collections.Generic.List<MenuItem>();
            // Ids run 0 to 5 in the same order as the items are added and drawn.
            menuItems.Add(new MenuItem(0, ViewModel.LocalizedText("Menu_Home"), Resource.Drawable.home, ViewModel.ShowHomeCommand));
            menuItems.Add(new MenuItem(1, ViewModel.LocalizedText("Menu_Explorer"), Resource.Drawable.explorer, ViewModel.ShowExplorerCommand));
            menuItems.Add(new MenuItem(2, ViewModel.LocalizedText("Menu_LastReading"), Resource.Drawable.lastconsigned, ViewModel.ShowLastReadingCommand));
            menuItems.Add(new MenuItem(3, ViewModel.LocalizedText("Menu_Offline"), Resource.Drawable.download, ViewModel.ShowOfflineCommand));
            menuItems.Add(new MenuItem(4, ViewModel.LocalizedText("Menu_Favorite"), Resource.Drawable.favorite, ViewModel.ShowFavoritesCommand));
            menuItems.Add(new MenuItem(5, ViewModel.LocalizedText("Menu_Help"), Resource.Drawable.help, ViewModel.ShowHelpCommand));

            drawerListView = (LinearLayout)view.FindViewById(Resource.Id.fragment_ys_menu_menulist);
            AddItemsToDrawer();
        }

        void AddItemsToDrawer()
        {
            // The adapter is used only to build each row's view; the rows are added to a plain
            // LinearLayout rather than a list view.
            var adapter = new MenuAdapter(this.Context, menuItems);

            int position = 0;

            foreach (var item in menuItems)
            {
                // No view is passed for reuse, so every row gets a fresh view.
                var menuItemView = adapter.GetView(position, null, drawerListView);

                // The foreach variable is new on each pass, so each row's handler runs its own
                // item's command.
                menuItemView.Click += async (sender, e) =>
                {
                    ((MainActivity)this.Activity).DrawerLayout.CloseDrawers();

                    // Waits 250 ms after starting to close the drawer before the command runs and
                    // navigates.
                    await Task.Delay(TimeSpan.FromMilliseconds(250));
                    item.Command.Execute(null);
                };
                drawerListView.AddView(menuItemView);
                position++;
            }
        }

        void InitBottomItem(View view)
        {
            var layout = (RelativeLayout)view.FindViewById(Resource.Id.fragment_ys_menu_logout);
            var textview = (TextView)view.FindViewById(Resource.Id.fragment_ys_menu_logout_textview);
            var imageView = (ImageView)view.FindViewById(Resource.Id.fragment_ys_menu_logout_imageview);
            // The logout row's text and icon are set in code rather than from the layout.
            textview.Text = ViewModel.LocalizedText("Menu_Logout");
            imageView.SetImageResource(Resource.Drawable.close);
            layout.Click += LogoutButton_Click;
        }

        /// <summary>
        /// Runs on any editor action from the search box: closes the drawer, hides the keyboard,
        /// then passes the entered text to the search command.
        /// </summary>
        private async void SearchEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            ((MainActivity)this.Activity).DrawerLayout.CloseDrawers();
            (this.Activity as MainActivity)?.HideSoftKeyboard();
            await Task.Delay(TimeSpan.FromMilliseconds(250));
            ((ICommand)ViewModel.SearchCommand).Execute(searchEditText.Text);
        }

        private async void DrawerListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ((MainActivity)this.Activity).DrawerLayout.CloseDrawers();
            await Task.Delay(TimeSpan.FromMilliseconds(250));
            menuItems[e.Position].Command.Execute(null);
        }

        /// <summary>
        /// Follows the same close, wait and run order as the menu rows.
        /// </summary>
        private async void LogoutButton_Click(object sender, EventArgs e)
        {
            ((MainActivity)this.Activity).DrawerLayout.CloseDrawers();
            await Task.Delay(TimeSpan.FromMilliseconds(250));
            ((ICommand)ViewModel.LogoutCommand).Execute(null);
        }

        /// <summary>
        /// Reports every navigation item as handled without doing anything.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            return true;
        }
    }
}
