/*
 * A selectable nav bar entry made of a label and an icon inflated from a layout, whose icon and
 * text color switch between a normal and a selected look. The full constructor loads both
 * drawables from resource ids and wraps an optional ICommand in the Action that BottomNavBar
 * invokes on click. The attribute-set constructors get a no-op Action, no label and no icons.
 * Setting IsSelected redraws at once, even when the value does not change.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using PelriRia.MobileApp.Android;

namespace PelriRia.MobileApp.Android.Controls
{
    public class BottomNavBarItem : RelativeLayout
    {
        bool isSelected;
        string itemLabel;
        TextView itemTextView;
        ImageView itemImageView;
        Drawable itemDrawable;
        Drawable selectedItemDrawable;
        public BottomNavBarItem(Context context, string itemLabel, int itemDrawableResource, 
                                int selectedItemDrawableResource, ICommand command = null, bool isSelected = false) : base(context)
        {
            Initialize(context, itemLabel, itemDrawableResource, selectedItemDrawableResource, command, isSelected);
        }

        public BottomNavBarItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public BottomNavBarItem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        #region Properties

        public bool IsSelected
        {
            get => isSelected; 
            set
            {
                isSelected = value;
                OnSelectedChange(isSelected);
            }
        }

        /// <summary>
        /// Public and settable, so a caller can replace the command wrapper; the default runs
        /// command.Execute(null), or does nothing when no command was given.
        /// </summary>
        public Action Action { get; set; }
        
        #endregion

        #region Private Methods

        void Initialize(Context context, 
                        string itemLabel = null, 
                        int itemDrawableResource = -1, 
                        int selectedItemDrawableResource = -1, 
                        ICommand command = null, 
                        bool isSelected = false)
        {
            Action = () => 
            {
                if(command != null)
                {
                    command.Execute(null);
                }
            };

            this.isSelected = isSelected;
            this.itemLabel = itemLabel;
            
            // -1 marks an absent resource; the drawable then stays null, and
            // SetImageDrawable(null) later shows no icon for that state.
            if(itemDrawableResource > -1)
            {
                itemDrawable = Resources.GetDrawable(itemDrawableResource);
            }

            if(selectedItemDrawableResource > -1)
            {
                selectedItemDrawable = Resources.GetDrawable(selectedItemDrawableResource);
            }

            // The views must be looked up after inflation and before OnSelectedChange, which
            // writes to both of them.
            Inflate(Context, Resource.Layout.BottomNavBarItemLayout, this);


            itemTextView = FindViewById<TextView>(Resource.Id.tv_label);
            itemImageView = FindViewById<ImageView>(Resource.Id.iv_icon);

            // Applies the initial state, so an item created with isSelected true starts with the
            // selected icon and color.
            OnSelectedChange(IsSelected);
        }

        /// <summary>
        /// Rewrites the label every time, then picks by state: selected uses the selected drawable
        /// and the blue color, otherwise the normal drawable and the gray label color. Both colors
        /// are read from resources as text and parsed with Color.ParseColor.
        /// </summary>
        void OnSelectedChange(bool isSelected)
        {
            itemTextView.Text = itemLabel;

            if (isSelected)
            {
                itemImageView.SetImageDrawable(selectedItemDrawable);
                itemTextView.SetTextColor(Color.ParseColor(Context.Resources.GetString(Resource.Color.pelririaBlue)));
            }
            else
            {
                itemImageView.SetImageDrawable(itemDrawable);
                itemTextView.SetTextColor(Color.ParseColor(Context.Resources.GetString(Resource.Color.pelririaLabelGray))); 
            }
        }
        #endregion
    }
}
