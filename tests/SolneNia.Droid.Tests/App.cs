// Starts the app on the phone stand-in as a fresh process on a phone would, with the tests' own backend data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Host;
using Geocoder;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolneNia.Droid.Tests
{
    public static class App
    {
        // A phone no user has registered from; the data's users Asha, Ravi and Meera have their own.
        public const string NewPhone = "359881030000042";
        public const string AshasPhone = "359881030000101";

        static readonly Assembly app = typeof(SplashActivity).Assembly;
        /// <summary>
        /// Filled by ReadStatics before any test runs; ResetStatics restores from it.
        /// </summary>
        static List<(FieldInfo field, object value)> initial;

        // Starts the app's launcher. storedUser: the id the app stored on an earlier start (then it signs in by itself).
        public static PhoneSettings Start(string deviceId = NewPhone, string storedUser = null, bool network = true, string facebookName = "Anita Desai")
        {
            // Statics go back first so the start sees them as a new process would; the backend
            // data and the geocoder URL are set after that.
            ResetStatics();
            Backend.Load(Path.Combine(AppContext.BaseDirectory, "data.json"));
            CustomDeclaration.GeoCodeBaseUrl = GeocodeServer.Start();
            var settings = new PhoneSettings
            {
                DeviceId = deviceId,
                Network = network,
                Latitude = 12.9361,
                Longitude = 77.6230,
                DataFolder = Path.Combine(Path.GetTempPath(), "solnenia-tests", Guid.NewGuid().ToString("N")),
                Contacts =
                {
                    new PhoneContact { Name = "Priya Sharma", Emails = { "priya@example.com" }, Phones = { "+919800000001" } },
                    new PhoneContact { Name = "Karan Mehta", Phones = { "+919800000002" } },
                    new PhoneContact { Name = "Neha Gupta", Emails = { "neha@example.com" } },
                },
                Facebook = facebookName == null ? null : new FacebookAccount { Id = "100000000000042", Name = facebookName, Gender = "female" },
            };
            // storedUser must be an id in data.json, else Single throws.
            if (storedUser != null)
            {
                var user = Backend.Rows<SolneNia.Droid.Classes.DataObject.UserItem>().Single(u => u.id == storedUser);
                Directory.CreateDirectory(settings.DataFolder);
                // Written before Phone.Start so the app finds a stored sign-in on launch.
                File.WriteAllText(Path.Combine(settings.DataFolder, "settings.json"), JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    ["UserID"] = user.id, ["BaseLocation"] = user.BaseLocation, ["DeviceKey"] = deviceId, ["FbToken"] = "",
                }));
            }
            Phone.Start(app, settings);
            return settings;
        }

        // The app started again on the same phone, as a new process.
        public static void Restart(PhoneSettings settings)
        {
            ResetStatics();
            Phone.Start(app, settings);
        }

        // Signed in as Asha, on her landing page.
        public static void StartAsAsha() => Start(AshasPhone, "u-asha");

        // The backend holds the test data and one more row of the table, which the app cannot read (as a server
        // answers after a change of its schema).
        public static void LoadWithRow(string table, string row)
        {
            // Start loads data.json again, so call this after Start; the table must be an array in
            // data.json, else the cast throws.
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            ((JArray)data[table]).Add(JObject.Parse(row));
            var file = Path.Combine(Path.GetTempPath(), "solnenia-tests", Guid.NewGuid().ToString("N") + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, data.ToString());
            Backend.Load(file);
        }

        public static T Screen<T>() where T : class
        {
            Assert.Empty(Phone.Exceptions);
            return Assert.IsType<T>(Phone.Current);
        }

        public static string Text(string id) => ((Android.Widget.TextView)Phone.Find(id)).Text;

        // The app's static fields as a new process has them, read before any test runs.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ReadStatics()
        {
            // Open generic types are skipped, since reading their static fields throws.
            initial = app.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && f.Name != nameof(CustomDeclaration.GeoCodeBaseUrl))
                .Select(f => (f, f.GetValue(null))).ToList();
        }

        // Each start is a new process for the app: its static fields go back to their first values.
        static void ResetStatics()
        {
            foreach (var (field, value) in initial)
            {
                // Only the reference is restored: an object mutated during a test, such as a list,
                // keeps its changes.
                field.SetValue(null, value);
            }
        }
    }
}
