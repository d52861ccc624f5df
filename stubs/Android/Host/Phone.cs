// Stand-in for the phone itself (no Android device can be had here): the phone's settings that system
// services answer from, and the records of what the app handed to other apps. The UI loop, the activity
// stack and the screen live beside this file; stubs/Phone and the tests drive the app through them.
using System;
using System.Collections.Generic;

namespace Android.Host
{
    public class PhoneContact
    {
        public string Name { get; set; }
        public List<string> Emails { get; set; } = new List<string>();
        public List<string> Phones { get; set; } = new List<string>();
    }

    public class FacebookAccount
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
    }

    public class PhoneSettings
    {
        public string DeviceId { get; set; } = "000000000000000";
        public bool Network { get; set; } = true;
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public List<PhoneContact> Contacts { get; set; } = new List<PhoneContact>();
        public FacebookAccount Facebook { get; set; }
        // Folder for the app's private files (IsolatedStorage); outside the checkout or git-ignored.
        public string DataFolder { get; set; } = "phone-data";
        // JSON file the backend stand-in is seeded from.
        public string BackendData { get; set; }
    }

    public static partial class Phone
    {
        public static PhoneSettings Settings { get; set; } = new PhoneSettings();

        // Intents for other apps (WhatsApp, mail, SMS app, browser, Wi-Fi settings) and sent SMS, as text lines.
        public static List<string> Intents { get; } = new List<string>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<string> Log { get; } = new List<string>();

        // Set by the Gcm.Client stand-in: hands a push message (key/values) to the app's push handler.
        public static Action<IDictionary<string, string>> PushReceiver { get; set; }
    }
}
