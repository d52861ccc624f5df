// Stand-in for Android's resource system and layout inflater (no aapt here): ids and names come from the
// app's Resource class by reflection; layouts are the app's embedded layout/<Name>.axml files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static class Res
    {
        static readonly Dictionary<string, Dictionary<string, int>> classes = new();
        public static Assembly App { get; private set; }

        internal static void Use(Assembly app)
        {
            App = app;
            classes.Clear();
        }

        // The name of a resource id of a kind ("Id", "Layout", "Drawable", ...), or its number when unknown.
        public static string Name(string kind, int id) => Fields(kind).FirstOrDefault(kv => kv.Value == id).Key ?? id.ToString();

        // The id of a named resource, or -1 when the app has none by that name.
        public static int Id(string kind, string name) => name != null && Fields(kind).TryGetValue(name, out var id) ? id : -1;

        static Dictionary<string, int> Fields(string kind)
        {
            if (!classes.TryGetValue(kind, out var map))
            {
                var type = App?.GetTypes().FirstOrDefault(t => t.Name == kind && t.DeclaringType?.Name == "Resource" && t.DeclaringType.DeclaringType == null);
                map = type == null ? new() : type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int))
                    .GroupBy(f => f.Name).ToDictionary(g => g.Key, g => (int)g.First().GetValue(null));
                classes[kind] = map;
            }
            return map;
        }
    }

    class AttributeSet : IAttributeSet
    {
        readonly List<XAttribute> attrs;

        public AttributeSet(XElement e)
        {
            attrs = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }
        public string GetAttributeValue(string namespaceUri, string name) => attrs.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }

    public static class Layouts
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] plainNamespaces = { "Android.Widget", "Android.Views", "Android.Support.V4.View", "Android.Support.V4.Widget" };
        static readonly Dictionary<string, Type> types = new();

        internal static bool IsFramework(int res) => res >> 24 == 1;

        public static View Inflate(Context context, int layoutId)
        {
            var name = Res.Name("Layout", layoutId);
            using var stream = Res.App?.GetManifestResourceStream($"layout/{name}.axml") ?? throw new InvalidOperationException($"Resources$NotFoundException: layout {name} is not in the app");
            return Build(context, XDocument.Load(stream).Root);
        }

        static View Build(Context context, XElement e)
        {
            string A(string n) => e.Attribute(XName.Get(n, AndroidNs))?.Value;
            if (e.Name.LocalName == "include")
            {
                var inc = Inflate(context, Res.Id("Layout", Ref(e.Attribute("layout")?.Value)));
                if (A("id") != null)
                {
                    inc.Id = Res.Id("Id", Ref(A("id")));
                }
                return inc;
            }
            var type = TypeOf(e.Name.LocalName);
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null)
                ?? throw new InvalidOperationException($"InflateException: {type.FullName} has no (Context, IAttributeSet) constructor");
            View view;
            try
            {
                view = (View)ctor.Invoke(new object[] { context, new AttributeSet(e) });
            }
            catch (TargetInvocationException x)
            {
                // Android wraps a failing view constructor in an InflateException; here the
                // constructor's own exception is rethrown unwrapped.
                throw x.InnerException;
            }
            if (A("id") != null)
            {
                view.Id = Res.Id("Id", Ref(A("id")));
            }
            if (A("visibility") != null)
            {
                view.Visibility = Enum.Parse<ViewStates>(A("visibility"), true);
            }
            if (A("enabled") != null)
            {
                view.Enabled = bool.Parse(A("enabled"));
            }
            if (A("tag") != null)
            {
                view.Tag = A("tag");
            }
            if (view is TextView t)
            {
                // Text and hint are set literally, so a resource reference such as @string/...
                // shows as written, where Android would resolve it.
                t.Text = A("text") ?? t.Text;
                t.Hint = A("hint");
            }
            if (view is CompoundButton cb && A("checked") != null)
            {
                cb.Checked = bool.Parse(A("checked"));
            }
            if (view is RatingBar rb)
            {
                rb.NumStars = int.Parse(A("numStars") ?? "5");
                rb.Rating = float.Parse(A("rating") ?? "0", System.Globalization.CultureInfo.InvariantCulture);
            }
            if (view is ImageView iv && A("src") != null)
            {
                iv.Image = Ref(A("src"));
            }
            if (A("background")?.StartsWith("@drawable/") == true)
            {
                view.BackgroundName = Ref(A("background"));
            }
            // Children of an AdapterView in the XML are skipped silently; Android's AdapterView
            // rejects AddView, so such a layout fails to inflate there.
            if (view is ViewGroup g && !(view is AdapterView))
            {
                foreach (var child in e.Elements())
                {
                    g.AddView(Build(context, child));
                }
            }
            return view;
        }

        // "@+id/name" → "name"
        static string Ref(string v) => v?.Substring(v.IndexOf('/') + 1);

        // A plain name is a stand-in widget; a dotted name is the type with that full name (case-insensitive),
        // else the app type with that simple name.
        static Type TypeOf(string name)
        {
            if (types.TryGetValue(name, out var t))
            {
                return t;
            }
            var own = typeof(View).Assembly.GetTypes();
            if (!name.Contains('.'))
            {
                // Unqualified tags also resolve to support-library widgets here, while Android
                // looks them up only in its framework packages; dotted names below match
                // case-insensitively and fall back to an app type by simple name, where Android
                // needs the exact class name.
                t = own.FirstOrDefault(x => x.Name == name && plainNamespaces.Contains(x.Namespace));
            }
            else
            {
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException x)
                    {
                        return x.Types.Where(y => y != null).ToArray();
                    }
                }).Where(x => typeof(View).IsAssignableFrom(x)).ToList();
                var simple = name.Substring(name.LastIndexOf('.') + 1);
                t = all.FirstOrDefault(x => string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase))
                    ?? Res.App?.GetTypes().FirstOrDefault(x => typeof(View).IsAssignableFrom(x) && string.Equals(x.Name, simple, StringComparison.OrdinalIgnoreCase));
            }
            return types[name] = t ?? throw new InvalidOperationException($"InflateException: Error inflating class {name}");
        }
    }
}
