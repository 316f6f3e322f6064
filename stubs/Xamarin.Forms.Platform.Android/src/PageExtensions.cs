// Stand-in for Xamarin.Forms.Platform.Android's native embedding: a Forms page hosted in an AndroidX fragment.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The context argument is ignored in this stub: the fragment only wraps the page, whereas
    /// Xamarin.Forms builds its platform on the context it is given.
    /// </summary>
    public static class PageExtensions
    {
        public static Fragment CreateSupportFragment(this ContentPage view, Context context) => new FragmentContainer(view);
    }

    /// <summary>
    /// Shows its page while resumed (Appearing/Disappearing follow the fragment). The fragment's view
    /// holds the native renderers of the page's elements that have an exported renderer. A CollectionView's
    /// rows (ItemsSource's items through ItemTemplate) become its logical children, as its RecyclerView's rows.
    /// </summary>
    public class FragmentContainer : Fragment
    {
        readonly Dictionary<Element, global::Android.Views.View> renderers = new Dictionary<Element, global::Android.Views.View>();
        readonly HashSet<ItemsView> lists = new HashSet<ItemsView>();
        FrameLayout frame;

        public FragmentContainer(Page page) { Page = page; }

        public Page Page { get; }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            frame = new FrameLayout(Activity);
            renderers.Clear();
            Add(Page);
            Page.DescendantAdded += Page_DescendantAdded;
            Page.DescendantRemoved += Page_DescendantRemoved;
            return frame;
        }

        public override void OnResume()
        {
            base.OnResume();
            Page.SendAppearing();
        }

        public override void OnPause()
        {
            Page.SendDisappearing();
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            Page.DescendantAdded -= Page_DescendantAdded;
            Page.DescendantRemoved -= Page_DescendantRemoved;
            base.OnDestroyView();
        }

        void Page_DescendantAdded(object sender, ElementEventArgs e) => Add(e.Element);

        void Page_DescendantRemoved(object sender, ElementEventArgs e)
        {
            if (renderers.Remove(e.Element, out var renderer))
                frame.RemoveView(renderer);
        }

        /// <summary>Makes the renderer of the element, then of its children.</summary>
        void Add(Element element)
        {
            if (element is VisualElement visual && !renderers.ContainsKey(element)
                && Registrar.Registered.GetHandlerType(element.GetType()) is System.Type type
                && typeof(IElementRenderer).IsAssignableFrom(type))
            {
                var renderer = (IElementRenderer)System.Activator.CreateInstance(type, Activity);
                renderer.SetElement(visual);
                renderers[element] = (global::Android.Views.View)renderer;
                // Every renderer goes straight into the one FrameLayout, so the nesting and layout
                // of the element tree are not reproduced. In Xamarin.Forms, each container's
                // renderer holds the renderers of its children.
                frame.AddView((global::Android.Views.View)renderer);
            }
            if (element is ItemsView list && lists.Add(list))
            {
                INotifyCollectionChanged source = null;
                void Changed(object sender, NotifyCollectionChangedEventArgs e) => Device.BeginInvokeOnMainThread(() => Rows(list));
                void Follow()
                {
                    if (source != null)
                        source.CollectionChanged -= Changed;
                    if ((source = list.ItemsSource as INotifyCollectionChanged) != null)
                        source.CollectionChanged += Changed;
                    Rows(list);
                }
                list.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == ItemsView.ItemsSourceProperty.PropertyName || e.PropertyName == ItemsView.ItemTemplateProperty.PropertyName)
                        Follow();
                };
                Follow();
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Add(child);
        }

        /// <summary>One row per item, its template's view bound to the item (a plain label without template).</summary>
        static void Rows(ItemsView list)
        {
            foreach (var row in ((IElementController)list).LogicalChildren.ToList())
                list.RemoveLogicalChild(row);
            foreach (var item in list.ItemsSource ?? new object[0])
            {
                var row = list.ItemTemplate?.CreateContent(item, list) as View ?? new Label { Text = item?.ToString() };
                row.BindingContext = item;
                list.AddLogicalChild(row);
            }
        }
    }
}
