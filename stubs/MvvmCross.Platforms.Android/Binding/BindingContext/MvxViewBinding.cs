// Replacement of MvvmCross's target bindings: one "Target Path" pair of a view's MvxBind attribute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Core;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    /// <summary>
    /// Path: property names separated by '.', read from the data context ("" or "." is the data
    /// context itself). Targets:
    /// - Click: a click executes the command at Path (with a null parameter) when it can execute;
    /// - Text of an EditText: two-way, what is typed is written back to Path;
    /// - Visibility / Visible: a bool shows (Visible) or hides (Gone) the view; Hidden the other way;
    /// - any other public settable property of the view, by name: one-way.
    /// One-way targets follow PropertyChanged of each object along Path; an update raised off the
    /// UI thread is applied on it.
    /// </summary>
    internal sealed class MvxViewBinding : IDisposable
    {
        readonly View view;
        readonly string target;
        readonly string[] path;
        readonly List<INotifyPropertyChanged> watched = new List<INotifyPropertyChanged>();
        object source;
        bool updatingView;

        public MvxViewBinding(View view, string target, string path)
        {
            this.view = view;
            this.target = target;
            this.path = path == "" || path == "." ? new string[0] : path.Split('.');
            if (target == "Click")
                view.Click += OnClick;
            else if (target == "Text" && view is EditText edit)
                edit.TextChanged += OnTextChanged;
        }

        public void SetSource(object newSource)
        {
            source = newSource;
            Watch();
            UpdateView();
        }

        public void Dispose()
        {
            SetSource(null);
            view.Click -= OnClick;
            if (view is EditText edit)
                edit.TextChanged -= OnTextChanged;
        }

        /// <summary>Listens to each object of the path whose property is read (the data context first).</summary>
        void Watch()
        {
            lock (watched)
            {
                foreach (var notifier in watched.Where(n => n != null))
                    notifier.PropertyChanged -= OnPropertyChanged;
                watched.Clear();
                var value = source;
                for (var i = 0; i < path.Length && value != null; i++)
                {
                    if (value is INotifyPropertyChanged notifier)
                    {
                        notifier.PropertyChanged += OnPropertyChanged;
                        watched.Add(notifier);
                    }
                    else
                        watched.Add(null);
                    value = PropertyOf(value, path[i])?.GetValue(value);
                }
            }
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (watched)
            {
                var index = watched.IndexOf((INotifyPropertyChanged)sender);
                if (index < 0 || (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != path[index]))
                    return;
            }
            if (MvxAndroidMainThreadDispatcher.IsUiThread)
                Refresh();
            else
                new Handler(Looper.MainLooper).Post(Refresh);
        }

        void Refresh()
        {
            Watch();
            UpdateView();
        }

        void OnClick(object sender, EventArgs e)
        {
            if (Read() is ICommand command && command.CanExecute(null))
                command.Execute(null);
        }

        void OnTextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            if (updatingView || source == null || path.Length == 0)
                return;
            var owner = Read(path.Length - 1);
            var property = owner == null ? null : PropertyOf(owner, path[path.Length - 1]);
            if (property != null && property.CanWrite)
                property.SetValue(owner, Convert(((TextView)view).Text, property.PropertyType));
        }

        void UpdateView()
        {
            if (target == "Click" || source == null)
                return;
            var value = Read();
            var name = target == "Visible" || target == "Hidden" ? "Visibility" : target;
            var property = PropertyOf(view, name);
            if (property == null || !property.CanWrite)
                return;
            if (property.PropertyType == typeof(ViewStates) && !(value is ViewStates))
                value = System.Convert.ToBoolean(value ?? false) != (target == "Hidden") ? ViewStates.Visible : ViewStates.Gone;
            var converted = Convert(value, property.PropertyType);
            if (Equals(property.GetValue(view), converted))
                return;
            updatingView = true;
            try
            {
                property.SetValue(view, converted);
            }
            finally
            {
                updatingView = false;
            }
        }

        object Read() => Read(path.Length);

        /// <summary>The value of the first count names of the path (null when one is missing).</summary>
        object Read(int count)
        {
            var value = source;
            for (var i = 0; i < count && value != null; i++)
                value = PropertyOf(value, path[i])?.GetValue(value);
            return value;
        }

        /// <summary>The public property of this name; a property hidden with 'new' gives the most derived one.</summary>
        static PropertyInfo PropertyOf(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null)
                    return property;
            }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            return value is string text && text.Length == 0 && underlying != type
                ? null
                : System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
        }
    }
}
