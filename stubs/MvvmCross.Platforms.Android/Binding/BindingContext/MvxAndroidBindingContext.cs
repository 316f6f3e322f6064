// Replacement of MvvmCross's Android binding context: the bindings of the layouts a view inflated, and their data context.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    /// <summary>
    /// A view's MvxBind attribute holds "Target Path" pairs separated by ';' (anything after a ','
    /// in a pair is ignored). See MvxViewBinding for what each target does.
    /// </summary>
    public class MvxAndroidBindingContext
    {
        readonly Func<Context> context;
        readonly List<MvxViewBinding> bindings = new List<MvxViewBinding>();
        object dataContext;

        internal MvxAndroidBindingContext(Func<Context> context)
        {
            this.context = context;
        }

        /// <summary>The object the bindings read and write; setting it updates every bound view.</summary>
        internal object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                foreach (var binding in bindings.ToArray())
                    binding.SetSource(value);
            }
        }

        internal View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            var inflater = LayoutInflater.From(context());
            inflater.Factory2 = new Factory(this);
            return inflater.Inflate(resourceId, viewGroup, viewGroup != null);
        }

        internal void ClearAllBindings()
        {
            foreach (var binding in bindings)
                binding.Dispose();
            bindings.Clear();
        }

        void Bind(View view, string description)
        {
            foreach (var part in description.Split(';'))
            {
                var pair = part.Split(',')[0].Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length == 0)
                    continue;
                var binding = new MvxViewBinding(view, pair[0], pair.Length > 1 ? pair[1].Trim() : "");
                bindings.Add(binding);
                binding.SetSource(dataContext);
            }
        }

        /// <summary>Makes each view of the layout as the inflater would, and binds the ones with MvxBind.</summary>
        sealed class Factory : Java.Lang.Object, LayoutInflater.IFactory2
        {
            readonly MvxAndroidBindingContext owner;

            public Factory(MvxAndroidBindingContext owner)
            {
                this.owner = owner;
            }

            public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
            {
                var view = LayoutInflater.From(context).CreateView(name, null, attrs);
                var description = attrs.GetAttributeValue(null, "MvxBind");
                if (!string.IsNullOrWhiteSpace(description))
                    owner.Bind(view, description);
                return view;
            }
        }
    }
}
