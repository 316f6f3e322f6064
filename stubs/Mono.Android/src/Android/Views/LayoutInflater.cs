// Stand-in for Android.Views.LayoutInflater and MenuInflater (Mono.Android): views and menus built from the app's XML files.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// An element name is a class of Android.Widget / Android.Views / Android.Webkit, or a full class name: a .NET
    /// name (case ignored), a Java name of AndroidX or Material ("androidx.drawerlayout.widget.DrawerLayout"), or
    /// a [Register] name. The view is made through its (Context, IAttributeSet) constructor; "include" and
    /// "merge" work as on Android. Factory2, when set, may make a view first (it gets the attributes, MvxBind
    /// included).
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();

        LayoutInflater(Context context) { Context = context; }

        /// <summary>
        /// Android returns the context's own inflater from its system service, so a Factory2 set on
        /// it persists; this stub makes a new inflater with no factory on each call.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public Context Context { get; }

        public IFactory2 Factory2 { get; set; }

        public LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory2 = Factory2 };

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceTable.Xml(resource);
            // Android throws InflateException for a merge root unless a root is given and
            // attachToRoot is true; this stub adds the children to root whatever attachToRoot is.
            if (xml.Name.LocalName == "merge")
            {
                Children(xml, root);
                return root;
            }
            var view = Make(xml, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Make(XElement element, ViewGroup parent)
        {
            var name = element.Name.LocalName == "view" ? element.Attribute("class")?.Value : element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? CreateView(name, null, attrs);
            // Android has the parent build layout params from the attributes and gives a rootless
            // top view none; this stub gives every view MarginLayoutParams with only width and
            // height.
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(attrs.Size("layout_width"), attrs.Size("layout_height"));
            if (view is ViewGroup group)
                Children(element, group);
            view.FinishInflate();
            return view;
        }

        void Children(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "include")
                {
                    var layout = child.Attribute("layout").Value;
                    var included = Inflate(ResourceTable.Id("layout", layout.Substring(layout.IndexOf('/') + 1)), parent, false);
                    // Android also applies layout attributes set on the include tag; this stub
                    // copies only its id.
                    if (new XmlAttributeSet(child).IdValue("id") is int id)
                        included.Id = id;
                    if (included != parent)
                        parent.AddView(included);
                }
                else if (child.Name.LocalName != "requestFocus")
                    parent.AddView(Make(child, parent));
            }
        }

        /// <summary>Makes the view of a class name (a prefix, if given, goes before it) with its (Context, IAttributeSet) constructor.</summary>
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = types.GetOrAdd(prefix + name, Find) ?? throw new InflateException("Binary XML file: Error inflating class " + prefix + name);
            try
            {
                return (View)Activator.CreateInstance(type, Context, attrs);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static Type Find(string name)
        {
            if (!name.Contains('.'))
                return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
                    .Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
            var dotted = name.StartsWith("com.") ? name.Substring(4) : name;
            for (var pass = 0; pass < 2; pass++)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                var type = assemblies.SelectMany(Types).FirstOrDefault(t => typeof(View).IsAssignableFrom(t)
                    && (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(t.FullName, dotted, StringComparison.OrdinalIgnoreCase)
                        || t.GetCustomAttribute<RegisterAttribute>(false)?.Name.Replace('/', '.') == name));
                if (type != null)
                    return type;
                // Parts not loaded yet: load what the loaded ones reference, and look again.
                foreach (var reference in assemblies.SelectMany(a => a.GetReferencedAssemblies()).Select(r => r.Name).Distinct())
                    try { Assembly.Load(reference); } catch (System.IO.IOException) { }
            }
            return null;
        }

        static Type[] Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        public interface IFactory2 : IJavaObject
        {
            /// <summary>The view to use for this element, or null to let the inflater make it.</summary>
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }

    public class InflateException : Java.Lang.Throwable
    {
        public InflateException(string message) : base(message) { }
    }

    /// <summary>The attributes of one element of a layout file.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly XAttribute[] attributes;

        public XmlAttributeSet(XElement element) { attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray(); }

        public int AttributeCount => attributes.Length;

        public string GetAttributeName(int index) => attributes[index].Name.LocalName;

        public string GetAttributeValue(int index) => attributes[index].Value;

        public string GetAttributeValue(string namespaceURI, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceURI == null || a.Name.NamespaceName == namespaceURI))?.Value;

        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceURI, attribute);
            var slash = value?.IndexOf('/') ?? -1;
            return value == null || !value.StartsWith("@") || slash < 0 ? defaultValue
                : ResourceTable.Id(value.Substring(1, slash - 1).TrimStart('+'), value.Substring(slash + 1));
        }

        internal string Android(string name) => GetAttributeValue(AndroidNs, name);

        /// <summary>A text attribute, "@string/x" read from the app's values.</summary>
        internal string Text(string name) => ResourceTable.Resolve(Android(name));

        internal int? IdValue(string name) => Android(name) is string v && v.Contains('/') ? GetAttributeResourceValue(AndroidNs, name, -1) : (int?)null;

        /// <summary>layout_width/height: match_parent -1, wrap_content -2, or dp as pixels.</summary>
        internal int Size(string name) => Android(name) switch
        {
            null or "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            var v => v.StartsWith("@") ? Resources.Shared.GetDimensionPixelSize(GetAttributeResourceValue(AndroidNs, name, 0))
                : (int)(float.Parse(v.TrimEnd('d', 'i', 'p', 's', 'x'), System.Globalization.CultureInfo.InvariantCulture) * (v.EndsWith("px") ? 1 : 3)),
        };
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater() { }

        /// <summary>Adds the items of a menu file (android:id, android:title).</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            // Android also reads groups, submenus and item attributes such as icon and order; this
            // stub adds only top-level items with id and title.
            foreach (var item in ResourceTable.Xml(menuRes).Elements().Where(e => e.Name.LocalName == "item"))
            {
                var attrs = new XmlAttributeSet(item);
                menu.Add(0, attrs.IdValue("id") ?? 0, 0, attrs.Text("title"));
            }
        }
    }
}
