// Stand-in for Android.Views menus, keys, gravity, animations and the input method manager (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem GetItem(int index) => items[index];

        public int Size() => items.Count;
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            TitleFormatted = title == null ? null : new Java.Lang.String(title);
        }

        public int ItemId { get; }

        public Java.Lang.ICharSequence TitleFormatted { get; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Back = 4,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17,
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void End() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }

            public Animation Animation { get; }
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}
