// Stand-in for IsolatedStorageSettings (Windows Phone's key/value store, not on this platform): kept in
// settings.json of the phone's data folder, read again whenever the phone's data folder changes.
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        string file;
        Dictionary<string, object> values;

        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();

        Dictionary<string, object> Values
        {
            get
            {
                var path = Path.Combine(Phone.Settings.DataFolder, "settings.json");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path)
                        ? JObject.Parse(File.ReadAllText(path)).Properties().ToDictionary(p => p.Name, p => ((JValue)p.Value).Value)
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        // Throws KeyNotFoundException for a missing key.
        public object this[string key]
        {
            get => Values[key];
            set => Values[key] = value;
        }

        public int Count => Values.Count;

        // Throws ArgumentException for a key that exists.
        public void Add(string key, object value) => Values.Add(key, value);

        public void Save()
        {
            var all = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonConvert.SerializeObject(all, Formatting.Indented));
        }
    }
}
