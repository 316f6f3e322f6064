// Stand-in for Android.Content.Intent (Mono.Android): what to start, with its extras.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Net.Uri uri) : this(action) { Data = uri; }

        /// <summary>
        /// The context is unused and the class itself is kept as the component, where Android
        /// stores a ComponentName made of the package and the class name.
        /// </summary>
        public Intent(Context packageContext, System.Type type) { Component = type; }

        /// <summary>The app class the intent names (its ComponentName on Android).</summary>
        internal System.Type Component { get; }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>Null until an extra is put, as on Android.</summary>
        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent SetData(Net.Uri data) { Data = data; return this; }

        public Intent SetType(string type) { Type = type; return this; }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        Intent Put(string name, object value)
        {
            (Extras ??= new Bundle()).Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, byte[] value) => Put(name, value);

        public Intent PutExtras(Bundle extras)
        {
            foreach (var key in extras.KeySet())
                Put(key, extras.Raw(key));
            return this;
        }

        public void RemoveExtra(string name) => Extras?.Remove(name);

        public string GetStringExtra(string name) => Extras?.Raw(name) as string;

        public int GetIntExtra(string name, int defaultValue) => Extras?.Raw(name) is int i ? i : defaultValue;

        public byte[] GetByteArrayExtra(string name) => Extras?.Raw(name) as byte[];

        /// <summary>
        /// Lists the keys and values of the extras, where Android's Intent.ToString only shows that
        /// extras are present.
        /// </summary>
        public override string ToString() => "Intent {" + (Action != null ? " act=" + Action : "") + (Data != null ? " dat=" + Data : "")
            + (Type != null ? " typ=" + Type : "") + (Component != null ? " cmp=" + Component.FullName : "")
            + (Extras != null ? " extras=" + Extras : "") + " }";
    }

    // Thrown where no activity handles an intent; the device stand-in opens every intent, so nothing throws it.
    public class ActivityNotFoundException : Java.Lang.Throwable
    {
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        internal void Put(string key, object value) => map[key] = value;

        internal void Remove(string key) => map.Remove(key);

        internal object Raw(string key) => map.TryGetValue(key, out var v) ? v : null;

        public void PutString(string key, string value) => Put(key, value);

        public string GetString(string key) => Raw(key) as string;

        public void PutByteArray(string key, byte[] value) => Put(key, value);

        public byte[] GetByteArray(string key) => Raw(key) as byte[];

        public ICollection<string> KeySet() => map.Keys.ToList();

        public bool ContainsKey(string key) => map.ContainsKey(key);

        /// <summary>The value as a Java object (null when absent).</summary>
        public Java.Lang.Object Get(string key) => Raw(key) is object v ? v as Java.Lang.Object ?? new Java.Lang.String(v) : null;

        public override string ToString() => "{" + string.Join(", ", map.Select(p => p.Key + "=" + (p.Value is Array a ? "[" + a.Length + "]" : p.Value))) + "}";
    }
}
