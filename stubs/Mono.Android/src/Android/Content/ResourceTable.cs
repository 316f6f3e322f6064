// Stand-in for Android.Content.Res, its resource table: the app's resources, read from the generated Resource classes and the XML files embedded beside them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
    /// <summary>
    /// Ids come from every loaded assembly that references Mono.Android and has a top-level class named
    /// Resource (nested Layout, Id, String, Color...). Constant ids (the app head, the framework's
    /// Android.Resource) are kept; non-constant static ids (library parts) are set, as Xamarin's
    /// UpdateIdValues does, to the constant id of the same name, or else to a fresh unique id.
    /// Files are embedded resources of those assemblies (<EmbeddedResource Include="Resources/**/*.xml" />),
    /// found by the end of their manifest name: ".layout.NAME.xml", ".menu.NAME.xml", ".values.*.xml";
    /// assets by ".Assets.PATH".
    /// </summary>
    internal static class ResourceTable
    {
        sealed class Entry
        {
            public Assembly Assembly;
            public string Kind;
            public string Name;
        }

        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["Attribute"] = "attr", ["Dimension"] = "dimen", ["Animation"] = "anim", ["Boolean"] = "bool",
        };
        static readonly Dictionary<int, Entry> byId = new Dictionary<int, Entry>();
        static readonly Dictionary<string, int> byName = new Dictionary<string, int>();
        static readonly List<Assembly> owners = new List<Assembly>();
        static readonly object gate = new object();
        static Dictionary<string, string> values;
        static bool loaded;
        static int nextId = 0x7e000001;

        internal static void Load()
        {
            lock (gate)
            {
                if (loaded)
                    return;
                loaded = true;
                AppDomain.CurrentDomain.AssemblyLoad += (s, e) => { lock (gate) Scan(new[] { e.LoadedAssembly }); };
                Scan(AppDomain.CurrentDomain.GetAssemblies());
            }
        }

        static void Scan(Assembly[] assemblies)
        {
            var mine = typeof(ResourceTable).Assembly;
            var tables = assemblies
                .Where(a => a == mine || a.GetReferencedAssemblies().Any(r => r.Name == mine.GetName().Name))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => t.Name == "Resource" && !t.IsNested)
                .ToList();
            var fields = tables.SelectMany(t => t.GetNestedTypes().Where(k => k.Name != "Styleable").SelectMany(k => k.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(int)).Select(f => (kind: KindOf(k.Name), field: f)))).ToList();
            foreach (var (kind, f) in fields.Where(x => x.field.IsLiteral))
                Register((int)f.GetRawConstantValue(), kind, f.Name, f.DeclaringType.Assembly);
            foreach (var (kind, f) in fields.Where(x => !x.field.IsLiteral && !x.field.IsInitOnly))
                f.SetValue(null, Id(kind, f.Name, f.DeclaringType.Assembly));
            foreach (var a in tables.Select(t => t.Assembly).Distinct())
                if (!owners.Contains(a))
                    owners.Add(a);
            values = null;
        }

        static string KindOf(string nested) => kinds.TryGetValue(nested, out var k) ? k : nested.ToLowerInvariant();

        static void Register(int id, string kind, string name, Assembly assembly)
        {
            byId.TryAdd(id, new Entry { Assembly = assembly, Kind = kind, Name = name });
            byName.TryAdd(kind + "/" + name, id);
        }

        /// <summary>The id of a resource by kind ("id", "layout"...) and name; an unknown name gets a new id, as "@+id/" does.</summary>
        internal static int Id(string kind, string name, Assembly assembly = null)
        {
            lock (gate)
            {
                Load();
                if (!byName.TryGetValue(kind + "/" + name, out var id))
                    Register(id = nextId++, kind, name, assembly);
                return id;
            }
        }

        internal static int Find(string kind, string name)
        {
            lock (gate)
            {
                Load();
                return byName.TryGetValue(kind + "/" + name, out var id) ? id : 0;
            }
        }

        internal static string Name(int id) => Get(id)?.Name;

        internal static string Kind(int id) => Get(id)?.Kind;

        static Entry Get(int id)
        {
            lock (gate)
            {
                Load();
                return byId.TryGetValue(id, out var e) ? e : null;
            }
        }

        /// <summary>The root element of the layout or menu file of this id.</summary>
        internal static XElement Xml(int id)
        {
            var e = Get(id) ?? throw new Resources.NotFoundException($"Resource ID #0x{id:x}");
            using var stream = Open($".{e.Kind}.{e.Name}.xml", e.Assembly) ?? throw new Resources.NotFoundException($"{e.Kind}/{e.Name}.xml");
            return XDocument.Load(stream).Root;
        }

        internal static Stream Open(string suffix, Assembly first = null)
        {
            lock (gate)
                Load();
            foreach (var a in new[] { first }.Concat(owners).Where(a => a != null))
            {
                var name = a.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
                if (name != null)
                    return a.GetManifestResourceStream(name);
            }
            return null;
        }

        /// <summary>The text of a values resource (string, color, dimen...) of this id, references followed.</summary>
        internal static string Value(int id)
        {
            var e = Get(id);
            return e == null ? null : Value(e.Kind, e.Name);
        }

        internal static string Value(string kind, string name)
        {
            lock (gate)
            {
                Load();
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    foreach (var a in owners)
                        foreach (var n in a.GetManifestResourceNames().Where(n => n.Contains(".values.", StringComparison.OrdinalIgnoreCase) && n.EndsWith(".xml")))
                            using (var s = a.GetManifestResourceStream(n))
                                foreach (var item in XDocument.Load(s).Root.Elements().Where(x => x.Attribute("name") != null))
                                    values.TryAdd((item.Attribute("type")?.Value ?? item.Name.LocalName) + "/" + item.Attribute("name").Value,
                                        item.Value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n"));
                }
                return values.TryGetValue(kind + "/" + name, out var v) ? Resolve(v) : null;
            }
        }

        /// <summary>Follows "@string/x", "@color/y" references to their text; other text is returned as it is.</summary>
        internal static string Resolve(string text)
        {
            if (text == null || !text.StartsWith("@") || text.StartsWith("@+") || text.StartsWith("@android:"))
                return text;
            var slash = text.IndexOf('/');
            return slash < 0 ? text : Value(text.Substring(1, slash - 1), text.Substring(slash + 1)) ?? text;
        }
    }
}
