/*
 * Hosts a row of BottomNavBarItem views inflated into a container from a layout resource, and
 * wires each item's click to that item's Action. Assigning Items resets the handler map, gives
 * every item an equal layout weight and adds it to the container. Each click handler is kept in a
 * dictionary keyed by its item so the same delegate can be removed later, which happens when the
 * bar detaches from the window.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PelriRia.MobileApp.Android.Controls
{
    public class BottomNavBar : LinearLayout
    {
        #region Properties
        string currentViewSelected;
        List<BottomNavBarItem> bottomNavBarItems;
        /// <summary>
        /// Maps each item to the exact delegate subscribed to its Click, because -= only detaches
        /// that same delegate instance.
        /// </summary>
        Dictionary<BottomNavBarItem, EventHandler> itemEventHandlers;
        LinearLayout itemContainer;
        #endregion

        public BottomNavBar(Context context) : base(context)
        { 
            Initialize(context); 
        }

        public BottomNavBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context); 
        }

        public BottomNavBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        public List<BottomNavBarItem> Items 
        { 
            get => bottomNavBarItems;
            set
            {
                bottomNavBarItems = value;

                InitItemEventHandlersList();

                UpdateBottomNavBarItems(bottomNavBarItems);
                
            }
        }

        #region Private Methods

        void Initialize(Context context)
        {
            this.Orientation = global::Android.Widget.Orientation.Vertical;
            // Inflating with this as root attaches the layout's views as children, so the item
            // container can only be found after this call.
            Inflate(Context, Resource.Layout.BottomNavBarLayout, this);

            itemContainer = FindViewById<LinearLayout>(Resource.Id.nav_bar_items_cont);
        }

        void UpdateBottomNavBarItems(List<BottomNavBarItem> bottomNavBarItems)
        {
            InitItemEventHandlersList();

            // Equal weight per item: four items get 0.25 each. With no items the loop adds
            // nothing, so the float division by zero (infinity) is never applied.
            var takenSpace = 1.0f / bottomNavBarItems.Count;

            foreach (var item in bottomNavBarItems)
            {

                // Each iteration captures its own item, and item.Action is read at click time, so
                // an Action replaced after wiring is the one that runs.
                EventHandler eventHandler = (o, e) =>
                {
                    item.Action();
                };

                item.Click += eventHandler;
                item.Background = null;

                var itemLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 
                                                                     ViewGroup.LayoutParams.MatchParent, 
                                                                     takenSpace);

                itemContainer.AddView(item, itemLayoutParams);

                // A list that repeats an item fails here or at AddView, since neither a view nor a
                // dictionary key can be added twice.
                itemEventHandlers.Add(item, eventHandler);
            }
        }
        
        void InitItemEventHandlersList()
        {
            if(itemEventHandlers != null)
            {
                UnsubcribeItemEventHandler();
            }

            itemEventHandlers = new Dictionary<BottomNavBarItem, EventHandler>();
        }

        /// <summary>
        /// Detaches every stored handler but keeps the map; InitItemEventHandlersList replaces the
        /// map after calling this.
        /// </summary>
        void UnsubcribeItemEventHandler()
        {
            if(itemEventHandlers != null)
            {
                foreach(var control in itemEventHandlers.Keys)
                {
                    control.Click -= itemEventHandlers[control];
                }
            }
        }

        protected override void OnDetachedFromWindow()
        {
            UnsubcribeItemEventHandler();
            base.OnDetachedFromWindow();
        }
        #endregion 
    }
}
